using UnityEngine;

public class lookAtCamera : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // Camera.current can be null outside rendering, so the check avoids an exception.
        if(null != this.transform && Camera.current != null) {
           this.transform.LookAt(Camera.current.transform);
        }
    }
}
