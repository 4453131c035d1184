using UnityEngine;
using UnityEngine.UI;

public class messageMenuText : MonoBehaviour {
	[HideInInspector] public string messageMenuString;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Copies the string every frame so text set while the menu is open shows at once.
		transform.GetComponent<Text> ().text = messageMenuString;
	}
}
