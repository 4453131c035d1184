using UnityEngine;

public class lookAtCamera : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // Camera.current is null outside rendering, so the main camera is used.
        if(null != this.transform && Camera.main != null) {
           this.transform.LookAt(Camera.main.transform);
        }
    }
}
