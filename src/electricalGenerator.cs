using UnityEngine;

public class electricalGenerator : MonoBehaviour {
    Transform plane1;
    Transform plane2;
    public Transform door;
        
    // Use this for initialization
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {
        // The lookups run every frame. The door unlocks once both explosion children are gone.
        plane1 = transform.Search("explosion1");
        plane2 = transform.Search("explosion2");

        if( null == plane1 && null == plane2) {
            door.GetComponent<Door>().isLoked = false;
        }
    }
}
