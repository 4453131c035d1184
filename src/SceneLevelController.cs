/*
 * Sets up each level scene and handles the Android back key. Awake restores normal time, replaces
 * the static LevelStats with zeroed counters, finds the pause menu and the optional start, death
 * and end menus, and pauses on the start menu if the scene has one. Update opens the pause menu
 * and freezes time on a back press, unless another overlay is showing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-level counters, replaced on every SceneLevelController.Awake.
/// </summary>
public class LevelStats {
	public int level_collectedCoins;
	public int enemyKilled;

	public LevelStats () {
		level_collectedCoins = 0;
		enemyKilled = 0;
	}
}

public class SceneLevelController : MonoBehaviour {

	[HideInInspector]
	public static LevelStats mLevelStats;
	private InGameMenu pauseMenu;
	private InGameMenu StartLevelMenu;
	private InGameMenu DieMenu;
	private InGameMenu EndLevelMenu;

	public void Awake () {
		// timeScale is global and these menus set it to 0, so it is reset before the level runs.
		Time.timeScale = 1;
		mLevelStats = new LevelStats ();
		pauseMenu = transform.Search ("PauseMenu").GetComponent<InGameMenu> ();
		Transform StartLevelMenuTransform = transform.Search ("StartLevelMenu");
		if (StartLevelMenuTransform != null) {
			StartLevelMenu = StartLevelMenuTransform.GetComponent<InGameMenu> ();
			DisplayStartMenu();
		}
		Transform DieMenuTransform = transform.Search ("DieMenu");
		if (DieMenuTransform != null) {
			DieMenu = DieMenuTransform.GetComponent<InGameMenu> ();
		}
		Transform EndLevelMenuTransform = transform.Search ("EndLevelMenu");
		if (EndLevelMenuTransform != null) {
			EndLevelMenu = EndLevelMenuTransform.GetComponent<InGameMenu> ();
		}
	}

	public void DisplayStartMenu() {
		StartLevelMenu.gameObject.SetActive (true);
		StartLevelMenu.openMenu = true;
		Time.timeScale = 0;
	}
	
	public void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			// GetKeyDown is true only on the frame the key goes down, so a held key pauses once; the
			// back key is only handled on Android.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// The tutorial checks only EndLevelMenu. Other scenes skip GameMenu and null-check
				// each optional overlay before reading it.
				if (Application.loadedLevelName == "tutorial") {
					if (!EndLevelMenu.gameObject.activeSelf) {
						pauseMenu.gameObject.SetActive (true);
						pauseMenu.openMenu = true;
						Time.timeScale = 0;
					}
				} else {
					if (Application.loadedLevelName != "GameMenu") {
						if ((DieMenu == null || !DieMenu.gameObject.activeSelf) && (EndLevelMenu == null || !EndLevelMenu.gameObject.activeSelf) && (StartLevelMenu == null || !StartLevelMenu.gameObject.activeSelf)) {
							pauseMenu.gameObject.SetActive (true);
							pauseMenu.openMenu = true;
							Time.timeScale = 0;
						}
					}
				}
			}
		}
	}
}
