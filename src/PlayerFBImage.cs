/*
 * When a Facebook session exists, asks the Graph API for the player's 128-pixel square picture and
 * shows it on this Image; otherwise the Image is hidden.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;

public class PlayerFBImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (FB.IsLoggedIn)
			FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic);
		else 
			transform.GetComponent<Image>().enabled = false;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DisplayProfilePic(IGraphResult result) {
		if(result.Texture != null) {
			Image profilePic = transform.GetComponent<Image>();
			// The pivot is the zero vector, which is the sprite's bottom-left corner.
			profilePic.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
			profilePic.enabled = true;
		}
	}
}
