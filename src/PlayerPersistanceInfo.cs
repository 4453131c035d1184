/*
 * Shows the profile name and a coin count that eases toward the real balance instead of jumping.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPersistanceInfo : MonoBehaviour {

	Text info;
	float timer;
	int tmpCoins;
	int delta;

	// Use this for initialization
	void Awake () {
		info = this.transform.GetComponent<Text> ();
		timer = 0;
		tmpCoins = Persistence.currentProfiles.user.coins;
	}
	
	// Update is called once per frame
	void Update () {
		delta = tmpCoins - Persistence.currentProfiles.user.coins;
		// Grows per frame, not per second, so calculateScore runs every fourth frame (0.3, 0.6,
		// 0.9, 1.2).
		timer += 0.3f; //human eye estimate 
		if (timer >= 1) {
			calculateScore ();
			timer = 0;
		}
	}

	private void calculateScore() {
		if (Persistence.currentProfiles.user.coins != tmpCoins) {
			// Closes 30% of the gap while that is more than one coin, and otherwise steps by one;
			// a display of 100 against a balance of 200 becomes 130.
			if (Mathf.Abs(delta) * 0.3 > 1) 
				tmpCoins = (int)(tmpCoins - delta*0.3);
			else 
				tmpCoins = Persistence.currentProfiles.user.coins > tmpCoins ? tmpCoins + 1 : tmpCoins - 1;

			delta = (int)(delta - delta*0.3);
		}
		info.text = Persistence.currentProfiles.user.name + "\n coins: " + tmpCoins.ToString();
	}
}
