using UnityEngine;

public class movingPlatform : MonoBehaviour {
    Transform collisionInfoParrent;
    GameObject player;

    void Awake() {
        player = GameObject.FindGameObjectWithTag("Player");
        collisionInfoParrent = player.transform.parent;
    }

    /// <summary>
    /// The player is parented to the platform so it rides along with it.
    /// </summary>
    void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "Player") {
          col.transform.parent = transform;
        }
    }

    void OnCollisionExit(Collision col) {
        // The player leaving restores the original parent, but only if the player is still under
        // this platform.
        if(col.gameObject.tag == "Player" && player.transform.parent == transform) {
           player.transform.parent = collisionInfoParrent;
        }
    }
}
