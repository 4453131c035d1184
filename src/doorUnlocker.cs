/*
 * When the player enters, this unlocks the parent Door if it is still locked and shows a message.
 * From then on it turns the handle at 100 degrees per second until its z angle reaches 340.
 */
using UnityEngine;

public class doorUnlocker : MonoBehaviour {
    Transform handle;
    bool openDoor;
    void Awake() {
        handle = transform.Search("handle");
        openDoor = false;
    }
    
    void OnTriggerEnter (Collider col) {
        // The isLoked check makes the unlock and the message happen only once.
        if(col.gameObject.tag == "Player" && col.gameObject.tag != "TouchMaskTag" &&  transform.parent.GetComponent<Door>().isLoked) {
            transform.parent.GetComponent<Door>().isLoked = false;
            messageBox.setText("A door is unlocked!");
            openDoor = true;
        }
    }

    void Update() {
        if(openDoor) {
            if(handle.localRotation.eulerAngles.z < 340) {
                handle.RotateAround(handle.position, handle.forward, 100 * Time.deltaTime);
            }
        }
    }
}
