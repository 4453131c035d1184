/*
 * Keeps one Menu open at a time: showing a menu closes the current one first, and Start opens the
 * one assigned in the Inspector.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public Menu CurrentMenu;
	// Use this for initialization
	public void Start () {
		ShowMenu(CurrentMenu);
	}

	public void ShowMenu(Menu menu)
	{
		if (CurrentMenu != null)
		{
			CurrentMenu.IsOpen = false;
		}

		CurrentMenu = menu;
		CurrentMenu.IsOpen =true;
	}

}
