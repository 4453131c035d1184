/*
 * Removes this object as soon as the Player-tagged object touches it, either through a trigger or
 * a physics collision.
 */
using UnityEngine;

public class onPlayerTuchDestroyObj : MonoBehaviour {
    void OnTriggerEnter (Collider col) {
        if(col.gameObject.tag == "Player") {
            Destroy(this.gameObject);
        }
    }

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "Player") {
            Destroy(this.gameObject);
        }
    }
}
