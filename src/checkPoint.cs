/*
 * Keeps, in one static field shared by all instances, the last checkpoint the player entered.
 */
using UnityEngine;

public class checkPoint : MonoBehaviour {
    [HideInInspector]
    public static Transform lastCheckPoint = null;
    void OnTriggerEnter(Collider col) {
        if(col.gameObject.tag == "Player") {
            lastCheckPoint = transform;
        }
    }
}
