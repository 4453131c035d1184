/*
 * Makes a text mesh pop up. Starting from zero, its character size grows 0.08 per frame while it
 * rises 0.05, reaching 0.4 in about five frames. After that, removal of the parent 0.7 seconds
 * later is requested on every frame.
 */
using UnityEngine;

public class ingameText : MonoBehaviour {
    TextMesh itemTextMesh;

    void Start() {
        itemTextMesh = transform.GetComponent<TextMesh>();
        itemTextMesh.characterSize = 0;
    }

    void Update() {
        if(itemTextMesh.characterSize < 0.4f) {
            itemTextMesh.characterSize += 0.08f;
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 0.05f, this.transform.localPosition.z);
        } else {
            DestroyObject(transform.parent.gameObject, 0.7f);
        }
    }
}
