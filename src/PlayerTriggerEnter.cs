/*
 * Tells other scripts whether the Player-tagged collider is inside this trigger; the flag is set
 * on enter and cleared on exit.
 */
using UnityEngine;

public class PlayerTriggerEnter : MonoBehaviour {
    [HideInInspector]
    public bool triggerEntered;

    void OnTriggerEnter (Collider col) {
        if(col.gameObject.tag == "Player") {
            triggerEntered = true;
        }
    }

    void OnTriggerExit (Collider col) {
        if(col.gameObject.tag == "Player") {
            triggerEntered = false;
        }
    }
}
