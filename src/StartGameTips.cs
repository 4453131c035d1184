/*
 * Shows the tips while the profile has no name and OK has not been pressed. Once hidden, its
 * Update stops running, so it never shows itself again.
 */
using UnityEngine;

public class StartGameTips : MonoBehaviour {
	private bool tipsClosedByOKbutton;


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Persistence.currentProfiles.user.name == string.Empty && !tipsClosedByOKbutton) {
			transform.gameObject.SetActive(true);
		} else {
			transform.gameObject.SetActive(false);
		}
	}

	public void CloseTipsMenu () {
		tipsClosedByOKbutton = true;
	}
}
