/*
 * Opens the help menu as soon as it starts and shows the control diagram that matches the saved
 * control scheme.
 */
using UnityEngine;

public class HelpMenuScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.gameObject.SetActive (true);
		this.transform.GetComponent<InGameMenu> ().openMenu = true;
		// Scheme 0 is the two-joystick layout that PlayerShooting also checks; any other value
		// shows the single-joystick panel.
		if (Persistence.currentProfiles.user.optionsConfiguration == 0) {
						this.transform.Search("2Joysticks").gameObject.SetActive(true);
						this.transform.Search("1Joystick").gameObject.SetActive(false);
				} else {
						this.transform.Search("2Joysticks").gameObject.SetActive(false);
						this.transform.Search("1Joystick").gameObject.SetActive(true);
				}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
