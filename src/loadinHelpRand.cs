using UnityEngine;

public class loadinHelpRand : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int childerens = transform.childCount;
		// Picks a random tip from the children, with the upper bound exclusive. With no children
		// GetChild throws.
		int rand = Random.Range (0, childerens);
		transform.GetChild (rand).gameObject.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
