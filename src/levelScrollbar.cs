using UnityEngine;
using UnityEngine.UI;

public class levelScrollbar : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // A value of 1 scrolls a vertical bar to the top, so the level list opens at its start.
        GetComponentInChildren<Scrollbar>().value=1;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
