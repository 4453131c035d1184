/*
 * Picks between the parent's first two children: child 0 when the profile has a name, and child 1,
 * the name entry, when the name is empty. StoreProfileDetails saves the typed name and swaps to
 * child 0, or turns the placeholder red if nothing was typed.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewProfileActivation : MonoBehaviour {

	private Text username;
	private Text Placeholder;

	// Use this for initialization
	void Start () {
	
		username = transform.Search ("PlayerNameText").GetComponent<Text> ();
		Placeholder = transform.Search ("Placeholder").GetComponent<Text> ();
		if (Persistence.currentProfiles.user.name != string.Empty) {
			// Relies on sibling order, so swapping those two children reverses the switch.
			transform.parent.GetChild(0).gameObject.SetActive(true);
			transform.parent.GetChild(1).gameObject.SetActive(false);
		} else {
			transform.parent.GetChild(0).gameObject.SetActive(false);
			transform.parent.GetChild(1).gameObject.SetActive(true);
		}
	}

	void Update() {
		if (Persistence.currentProfiles.user.name != string.Empty) {
			username.text = Persistence.currentProfiles.user.name;
			username.enabled = false;
			username.enabled = true;
		}
	}

	public void StoreProfileDetails() {
		if (username.text != string.Empty) {
			Persistence.currentProfiles.user.name = username.text;
			transform.parent.GetChild(0).gameObject.SetActive(true);
			transform.parent.GetChild(1).gameObject.SetActive(false);
		} else {
			Placeholder.color = Color.red;
		}
	}
}
