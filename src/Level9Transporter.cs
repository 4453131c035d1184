/*
 * Gates a transporter's PathFollower by stop point. It waits at point 0 until the wall drops below
 * y -10, then at point 1 until a Player child appears under it. At that point the platform script
 * is disabled and the stop point moves to 12.
 */
using UnityEngine;

public class Level9Transporter : MonoBehaviour {
    public Transform wall;
    PathFollower transporterPathFollower;

    // Use this for initialization
    void Start () {
        
        transporterPathFollower = transform.GetComponentInChildren<PathFollower>();
        transporterPathFollower.stopAtPoint = 0;
    }
    
    // Update is called once per frame
    void Update () {
        if(wall.transform.position.y < -10f && transporterPathFollower.stopAtPoint == 0) {
            transporterPathFollower.stopAtPoint = 1;
        }
        
        if(transporterPathFollower.stopAtPoint == 1 && transform.Search("Player") != null) {
            GetComponent<movingPlatform>().enabled = false;
            transporterPathFollower.stopAtPoint = 12;
        }
    }
}
