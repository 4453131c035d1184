/*
 * Fills the main menu's level list and its three-page shop from the static profile in Persistence,
 * and records purchases into that profile. Start caches six gun rows and three page buttons, then
 * selectGunPage shows the chosen page's two rows and calls LoadAvailableGuns, which relabels owned
 * entries on the visible page. BuyGun and BuyItem edit the profile lists and refresh the shop the
 * same way. LoadAvailableLevels locks every level past the unlocked count. Nothing here writes to
 * disk; the edits stay in the static profile that Persistence.Save serializes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuAvailableItems : MonoBehaviour {

	/// <summary>
	/// Current shop page, 0 to 2, which LoadAvailableGuns reads to map types to slots; any other
	/// value changes no rows and marks nothing.
	/// </summary>
	private int gunPageNumber;
	/// <summary>
	/// Two rows per page: rows 1-2 are page 0, rows 3-4 page 1, rows 5-6 page 2.
	/// </summary>
	private Transform gunline1;
	private Transform gunline2;
	private Transform gunline3;
	private Transform gunline4;
	private Transform gunline5;
	private Transform gunline6;

	private Button ButtonWeapon1;
	private Button ButtonWeapon2;
	private Button ButtonWeapon3;

	/// <summary>
	/// Icons spawned by LoadAvailableLevels, kept so the next call can destroy them first.
	/// </summary>
	List<GameObject> lockIcons = new List<GameObject>();

	// Use this for initialization
	void Start () {

		gunline1 = gameObject.transform.Search("gunline1");
		gunline2 = gameObject.transform.Search("gunline2");
		gunline3 = gameObject.transform.Search("gunline3");
		gunline4 = gameObject.transform.Search("gunline4");
		gunline5 = gameObject.transform.Search("gunline5");
		gunline6 = gameObject.transform.Search("gunline6");

		ButtonWeapon1 = gameObject.transform.Search("ButtonWeapon1").GetComponent<Button>();
		ButtonWeapon2 = gameObject.transform.Search("ButtonWeapon2").GetComponent<Button>();
		ButtonWeapon3 = gameObject.transform.Search("ButtonWeapon3").GetComponent<Button>();
		ButtonWeapon1.interactable = false;
		ButtonWeapon2.interactable = true;
		ButtonWeapon3.interactable = true;

		// Must follow the lookups above, because selectGunPage dereferences every cached row and
		// button.
		selectGunPage (0);
	}

	public void LoadAvailableLevels() {
		//"available" or "locked", disable locked levels
		Selectable[] levels = gameObject.transform.Search("Levels").GetComponentsInChildren<Selectable>();
		// Clearing the previous call's icons first stops each refresh from stacking another lock
		// on every locked level.
		while (lockIcons.Count > 0) {
			Destroy(lockIcons[0].gameObject);
			lockIcons.RemoveAt(0);
		}
		// Levels are ranked by the order GetComponentsInChildren returns active selectables. With
		// levelUnloked = 3, indices 0-2 stay playable and index 3 onward is disabled and gets a
		// lock.
		for (int i = 0; i < levels.Length; i++) {
			if (i < Persistence.currentProfiles.user.levelUnloked) {
				levels [i].interactable = true;
			} else {
				levels [i].interactable = false;
				GameObject img = (GameObject)Instantiate (Resources.Load ("Prefabs/Art/other/lock"));
				// Assigning parent keeps the world position, so localPosition is reset afterwards
				// to put the icon on the level button's origin.
				img.transform.parent = levels [i].gameObject.transform;
				lockIcons.Add (img);
				img.transform.localPosition = Vector3.zero;
			}
		}
	}

	public void LoadAvailableGuns() {
		Transform GunShopPage = gameObject.transform.Search("GunShop");
		// GetComponentsInChildren without includeInactive skips inactive rows, so slot 0 is the
		// first entry of whichever page is shown; that is why the same indices serve all pages.
		// Text slot i and Selectable slot i must belong to the same entry.
		Text[] gunValues = GunShopPage.GetComponentsInChildren<Text>();
		Selectable[] guns = GunShopPage.GetComponentsInChildren<Selectable>();
		// Ids that belong to another page fall to default and change nothing. Entries that are not
		// owned are left as they are.
		foreach (int index in Persistence.currentProfiles.user.availableGuns) {
			if (gunPageNumber == 0) {
				switch ((GUNTYPE)index) {
				case GUNTYPE.LASER_GUN:
					gunValues [0].text = "available";
					// Owned look: a translucent dark green background with the coin price icon
					// hidden.
					guns [0].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [0].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case GUNTYPE.ROKET_GUN:
					gunValues [1].text = "available";
					guns [1].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [1].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case GUNTYPE.FLAMETHROWER_GUN:
					gunValues [2].text = "available";
					guns [2].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [2].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case GUNTYPE.GATLING_GUN:
					gunValues [3].text = "available";
					guns [3].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [3].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				default:
					break;
				}
			}
			if (gunPageNumber == 1) {
				switch ((GUNTYPE)index) {
				case GUNTYPE.PLASMA_GUN:
					gunValues [0].text = "available";
					guns [0].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [0].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case GUNTYPE.SHOOT_GUN:
					gunValues [1].text = "available";
					guns [1].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [1].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case GUNTYPE.DISK_GUN:
					gunValues [2].text = "available";
					guns [2].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [2].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				default:
					break;
				}
			}

		}

		// Slot 0 always shows the continue count, even when it is zero, and always gets the owned
		// look.
		if (gunPageNumber == 2) {
			gunValues [0].text = "available:" + Persistence.currentProfiles.user.continueItems.ToString (); //continue
			guns [0].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
			guns [0].transform.Search ("CoinImg").gameObject.SetActive (false);

			// Each pair is (item type, count); a stored (MINE_ITEM, 2) shows as available:2 in
			// slot 1.
			foreach (KeyValuePair<int,int> index in Persistence.currentProfiles.user.availableItems) {
				switch ((ITEMTYPE)index.Key) {
				case ITEMTYPE.MINE_ITEM:
					gunValues [1].text = "available:" + index.Value.ToString ();
					guns [1].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [1].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case ITEMTYPE.SPEED_ITEM:
					gunValues [2].text = "available:" + index.Value.ToString ();
					guns [2].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [2].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				case ITEMTYPE.PULSE_ITEM:
					gunValues [3].text = "available:" + index.Value.ToString ();
					guns [3].transform.Search ("background").GetComponent<Image> ().color = new Color (0f, 0.2f, 0f, 0.2f);
					guns [3].transform.Search ("CoinImg").gameObject.SetActive (false);
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Maps the button's string to a gun id and appends it. An unrecognised string adds nothing but
	/// still refreshes the page.
	/// </summary>
	public void BuyGun (string gun) {
		switch (gun) {
		case "LaserGun":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.LASER_GUN);
			break;
		case "RocketGun":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.ROKET_GUN);
			break;
		case "Flamethrower":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.FLAMETHROWER_GUN);
			break;
		case "GatlingGun":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.GATLING_GUN);
			break;
		case "PlasmaGun":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.PLASMA_GUN);
			break;
		case "ShootGun":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.SHOOT_GUN);
			break;
		case "DiskGun":
			Persistence.currentProfiles.user.availableGuns.Add ((int)GUNTYPE.DISK_GUN);
			break;
		default:
			break;
		}
		LoadAvailableGuns ();
	}

	public void BuyItem (string item) {
		switch (item) {
		case "Respawn":
			Persistence.currentProfiles.user.continueItems += 1;
			break;
		case "Mine":
			// KeyValuePair is immutable, so the count is raised by taking the stored pair out and
			// appending a new one. For example, (MINE_ITEM, 2) is removed and (MINE_ITEM, 3) is
			// added at the end of the list. With no stored pair, the count goes from 0 to 1.
			KeyValuePair<int, int> mineItem = new KeyValuePair<int, int> ((int)ITEMTYPE.MINE_ITEM, 0);
			for (int n = 0; n < Persistence.currentProfiles.user.availableItems.Count; n++) {
				if (Persistence.currentProfiles.user.availableItems [n].Key == (int)ITEMTYPE.MINE_ITEM) {
					mineItem = Persistence.currentProfiles.user.availableItems [n];
					Persistence.currentProfiles.user.availableItems.RemoveAt (n);
				}
			}
			mineItem = new KeyValuePair<int, int> ((int)ITEMTYPE.MINE_ITEM, (mineItem.Value + 1));
			Persistence.currentProfiles.user.availableItems.Add(mineItem);
			break;
		case "SpeedBoost":
			KeyValuePair<int, int> speedItem = new KeyValuePair<int, int> ((int)ITEMTYPE.SPEED_ITEM, 0);
			for (int n = 0; n < Persistence.currentProfiles.user.availableItems.Count; n++) {
				if (Persistence.currentProfiles.user.availableItems [n].Key == (int)ITEMTYPE.SPEED_ITEM) {
					speedItem = Persistence.currentProfiles.user.availableItems [n];
					Persistence.currentProfiles.user.availableItems.RemoveAt (n);
				}
			}
			speedItem = new KeyValuePair<int, int> ((int)ITEMTYPE.SPEED_ITEM, (speedItem.Value + 1));
			Persistence.currentProfiles.user.availableItems.Add(speedItem);
			break;
		case "Pulse":
			KeyValuePair<int, int> pulseItem = new KeyValuePair<int, int> ((int)ITEMTYPE.PULSE_ITEM, 0);
			for (int n = 0; n < Persistence.currentProfiles.user.availableItems.Count; n++) {
				if (Persistence.currentProfiles.user.availableItems [n].Key == (int)ITEMTYPE.PULSE_ITEM) {
					pulseItem = Persistence.currentProfiles.user.availableItems [n];
					Persistence.currentProfiles.user.availableItems.RemoveAt (n);
				}
			}
			pulseItem = new KeyValuePair<int, int> ((int)ITEMTYPE.PULSE_ITEM, (pulseItem.Value + 1));
			Persistence.currentProfiles.user.availableItems.Add(pulseItem);
			break;
		default:
			break;
		}
		LoadAvailableGuns ();
	}

	/// <summary>
	/// The rows must be switched before LoadAvailableGuns runs, since it only sees active rows. The
	/// current page's tab button is disabled and the other two are enabled.
	/// </summary>
	public void selectGunPage (int pageNumber) {
		gunPageNumber = pageNumber;
		if (gunPageNumber == 0) {
			gunline1.gameObject.SetActive (true);
			gunline2.gameObject.SetActive (true);
			gunline3.gameObject.SetActive (false);
			gunline4.gameObject.SetActive (false);
			gunline5.gameObject.SetActive (false);
			gunline6.gameObject.SetActive (false);
			ButtonWeapon1.interactable = false;
			ButtonWeapon2.interactable = true;
			ButtonWeapon3.interactable = true;
		}
		if (gunPageNumber == 1) {
			gunline1.gameObject.SetActive (false);
			gunline2.gameObject.SetActive (false);
			gunline3.gameObject.SetActive (true);
			gunline4.gameObject.SetActive (true);
			gunline5.gameObject.SetActive (false);
			gunline6.gameObject.SetActive (false);
			ButtonWeapon1.interactable = true;
			ButtonWeapon2.interactable = false;
			ButtonWeapon3.interactable = true;
		}
		if (gunPageNumber == 2) {
			gunline1.gameObject.SetActive (false);
			gunline2.gameObject.SetActive (false);
			gunline3.gameObject.SetActive (false);
			gunline4.gameObject.SetActive (false);
			gunline5.gameObject.SetActive (true);
			gunline6.gameObject.SetActive (true);
			ButtonWeapon1.interactable = true;
			ButtonWeapon2.interactable = true;
			ButtonWeapon3.interactable = false;
		}
		LoadAvailableGuns();
	}
}
