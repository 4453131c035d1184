/*
 * Shows a tutorial message once, when the player enters this trigger. It opens the tagged message
 * box with this object's text, destroys the trigger and pauses the game.
 */
using UnityEngine;

public class messageTrigger : MonoBehaviour {

	public string text;
	GameObject mesageBox; 
	InGameMenu mesageBoxInGameMenu;
	
	void Awake () {
		mesageBox = GameObject.FindGameObjectWithTag("TutorialMessageMenu");
		mesageBoxInGameMenu = mesageBox.GetComponent<InGameMenu> ();	
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			mesageBox.SetActive(true);
			mesageBoxInGameMenu.openMenu = true;
			mesageBox.GetComponentInChildren<messageMenuText>().messageMenuString = text; //set text to appear			
			Destroy(this.gameObject); //destroy that trigger
			Time.timeScale = 0f; //stop the game
		}
	}
}
