/*
 * Drives the in-game HUD: each frame it shows coins and elapsed level time, and on request it
 * switches the active gun or item. A gun switch changes PlayerShooting's static active index, then
 * the static UpdateActiveGun renames the label, redraws the ammo strip and enables only that gun.
 * An item switch moves activeItem through the profile's availableItems list and UpdateActiveItem
 * shows the matching slot. useItem spawns or applies the item, lowers its count and removes spent
 * entries. Awake must run before UpdateActiveGun, since it fills the static references.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class InGameUIController : MonoBehaviour
{
    /// <summary>
    /// These are static so the static UpdateActiveGun can reach them; Awake must run before it is
    /// called.
    /// </summary>
    static Text gunName;
    [HideInInspector]
    public static Text gameTime;
    static Text coinsCounter;
    static Image[] gunAvailableAmmoList;
    static Transform ammoGroup;

    GameObject player;
    /// <summary>
    /// Starts at -1 so the nextPlayerItem call in Start lands on index 0.
    /// </summary>
    int activeItem = -1;

    void Awake()
    {
        gunName = transform.Search("GunName").GetComponent<Text>();
        ammoGroup = transform.Search("ammoGroup");

        gunAvailableAmmoList = transform.Search("GunAmmo").GetComponentsInChildren<Image>();
        gameTime = transform.Search("gameTime").GetComponent<Text>();
        coinsCounter = transform.Search("coinsCounter").GetComponent<Text>();
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        nextPlayerItem();
    }

    void Update()
    {
        float t = Time.timeSinceLevelLoad;
        coinsCounter.text = Persistence.currentProfiles.user.coins.ToString();
        float minutes = Mathf.Floor(t / 60f);
        float seconds = Mathf.Floor(t % 60f);
        // Trace for t = 75.456: minutes 1, seconds 15, fraction floor(7545.6 % 100) = 45, shown as
        // 01:15:45.
        float fraction = Mathf.Floor((t * 100) % 100);

        gameTime.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
    }

    public static void UpdateActiveGun()
    {
        // The label text also serves as the gun-type test below.
        gunName.text = PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].gunName;
        ammoGroup.gameObject.SetActive(false);

        // Only these two guns show an ammo strip; for any other gun the group stays hidden.
        if (gunName.text == "RocketGun" || gunName.text == "DiskGun")
        {
            ammoGroup.gameObject.SetActive(true);
            int ammoleft = PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].m_ammoDataPool.ammoLeft;
            int maxammo = PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].m_ammoDataPool.availableAmmo;

            for (int i = 0; i < gunAvailableAmmoList.Length; i++)
            {
                gunAvailableAmmoList[i].gameObject.SetActive(false);
            }

            // Icons below ammoLeft are shown and the rest up to availableAmmo are hidden: 5 max
            // and 3 left show icons 0–2. availableAmmo must not exceed the number of icon Images
            // found in Awake.
            for (int i = 0; i < maxammo; i++)
            {



                if (i < ammoleft)
                {
                    gunAvailableAmmoList[i].gameObject.SetActive(true);

                    if(gunName.text == "DiskGun")
                    {
                        LayoutElement ammoLayout = gunAvailableAmmoList[i].GetComponent<LayoutElement>();
                        // Icon width depends on the gun: 13 for DiskGun, 23 for RocketGun.
                        ammoLayout.minWidth = 13f;
                        ammoLayout.preferredWidth = 13f;
                    }
                     if (gunName.text == "RocketGun")
                    {
                        LayoutElement ammoLayout = gunAvailableAmmoList[i].GetComponent<LayoutElement>();
                        ammoLayout.minWidth = 23f;
                        ammoLayout.preferredWidth = 23f;
                    }
                }
                else
                {
                    gunAvailableAmmoList[i].gameObject.SetActive(false);
                }
            }
        }


        // The chosen gun is activated first, then every other attached gun is deactivated, so one
        // gun is active.
        PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].ActivateGun();

        for (int i = 0; i < PlayerShooting.m_attachedGuns.Count; i++)
        {
            if (i != PlayerShooting.m_activeWeaponIndex)
            {
                PlayerShooting.m_attachedGuns[i].DeactivateGun();

            }

        }

    }

    public void nextPlayerWeapon()
    {
        // Wraps at the end: with 3 guns, index 2 goes to 0.
        if (PlayerShooting.m_activeWeaponIndex < PlayerShooting.m_attachedGuns.Count - 1)
        {
            PlayerShooting.m_activeWeaponIndex++;
        }
        else { PlayerShooting.m_activeWeaponIndex = 0; }

        UpdateActiveGun();
    }

    public void prevPlayerWeapon()
    {
        // Wraps at the start: index 0 goes to the last gun.
        if (PlayerShooting.m_activeWeaponIndex > 0)
        {
            PlayerShooting.m_activeWeaponIndex--;
        }
        else { PlayerShooting.m_activeWeaponIndex = PlayerShooting.m_attachedGuns.Count - 1; }
        UpdateActiveGun();
    }

    public void nextPlayerItem()
    {
        activeItem++;
        // With an empty list activeItem becomes 0; UpdateActiveItem checks Count before indexing.
        if (activeItem >= Persistence.currentProfiles.user.availableItems.Count)
        {
            activeItem = 0;
        }
        UpdateActiveItem();
    }

    public void prevPlayerItem()
    {
        activeItem--;
        // With an empty list this gives -1, which UpdateActiveItem never indexes because Count is
        // 0.
        if (activeItem < 0)
        {
            activeItem = Persistence.currentProfiles.user.availableItems.Count - 1;
        }
        UpdateActiveItem();
    }

    public void UpdateActiveItem()
    {

        Transform ActiveItemGroup = transform.Search("ActiveItem");
        Button[] buttons = ActiveItemGroup.gameObject.GetComponentsInChildren<Button>();

        // Child 0 is left as it is; every other slot is hidden before the matching one is shown.
        for (int i = 1; i < ActiveItemGroup.childCount; i++)
        {
            ActiveItemGroup.GetChild(i).gameObject.SetActive(false);
        }

        if (Persistence.currentProfiles.user.availableItems.Count > 0)
        {
            // Other item ids show no slot.
            if (Persistence.currentProfiles.user.availableItems[activeItem].Key == (int)ITEMTYPE.MINE_ITEM)
            {

                var minePrefab = ActiveItemGroup.Search("mine").gameObject;
                minePrefab.SetActive(true);
                minePrefab.transform.Search("ItemNumber").GetComponent<Text>().text = Persistence.currentProfiles.user.availableItems[activeItem].Value.ToString();
            }
            if (Persistence.currentProfiles.user.availableItems[activeItem].Key == (int)ITEMTYPE.SPEED_ITEM)
            {
                var speedPrefab = ActiveItemGroup.Search("speed").gameObject;
                speedPrefab.SetActive(true);
                speedPrefab.transform.Search("ItemNumber").GetComponent<Text>().text = Persistence.currentProfiles.user.availableItems[activeItem].Value.ToString();
            }
            if (Persistence.currentProfiles.user.availableItems[activeItem].Key == (int)ITEMTYPE.PULSE_ITEM)
            {
                var pulsePrefab = ActiveItemGroup.Search("pulse").gameObject;
                pulsePrefab.SetActive(true);
                pulsePrefab.transform.Search("ItemNumber").GetComponent<Text>().text = Persistence.currentProfiles.user.availableItems[activeItem].Value.ToString();
            }
        }
        else
        {
            // With no items the empty slot is shown instead.
            var emptyPrefab = ActiveItemGroup.Search("empty").gameObject;
            emptyPrefab.SetActive(true);

        }
    }

    public void useItem()
    {
        // Nothing happens for a dead player or an empty list; with an empty list activeItem would
        // be out of range.
        if (!player.transform.GetComponent<PlayerHealth>().isDead && Persistence.currentProfiles.user.availableItems.Count > 0)
        {
            switch (Persistence.currentProfiles.user.availableItems[activeItem].Key)
            {
                case (int)ITEMTYPE.MINE_ITEM:
                    // The mine is placed one unit ahead of the player, at height 1.5 whatever the
                    // player's height.
                    Vector3 startMinePostion = player.transform.position + player.transform.forward * 1f;
                    startMinePostion = new Vector3(startMinePostion.x, 1.5f, startMinePostion.z);
                    Instantiate(Resources.Load("Prefabs/playerItems/playerMineItem"), startMinePostion, player.transform.rotation);

                    // KeyValuePair is immutable, so the entry is replaced with a new pair holding
                    // Value − 1.
                    Persistence.currentProfiles.user.availableItems[activeItem] = new KeyValuePair<int, int>(Persistence.currentProfiles.user.availableItems[activeItem].Key,
                                      Persistence.currentProfiles.user.availableItems[activeItem].Value - 1);


                    if (Persistence.currentProfiles.user.availableItems[activeItem].Value <= 0)
                    {
                        // A spent item is removed and the selection lands on the item that slid into
                        // its slot; the index wraps if it runs past the end.
                        Persistence.currentProfiles.user.availableItems.RemoveAt(activeItem--);
                        nextPlayerItem();

                    }
                    break;
                case (int)ITEMTYPE.SPEED_ITEM:

                    Persistence.currentProfiles.user.availableItems[activeItem] = new KeyValuePair<int, int>(Persistence.currentProfiles.user.availableItems[activeItem].Key,
                                     Persistence.currentProfiles.user.availableItems[activeItem].Value - 1);
                    if (Persistence.currentProfiles.user.availableItems[activeItem].Value <= 0)
                    {
                        // Trace with [A, B, C]: spending B at index 1 removes it, activeItem drops
                        // to 0 and nextPlayerItem moves it to 1, now C; spending C at index 2
                        // leaves activeItem at 1, and nextPlayerItem makes it 2, which wraps to 0.
                        Persistence.currentProfiles.user.availableItems.RemoveAt(activeItem--);
                        nextPlayerItem();
                    }
                    // The boost comes after the removal, so it still applies when this use spent
                    // the last speed item.
                    player.transform.GetComponent<PlayerMovement>().boostTimer = 30;


                    break;
                case (int)ITEMTYPE.PULSE_ITEM:

                    Vector3 startPulsePostion = player.transform.position;
                    // The pulse spawns at the player's own position and rotation.
                    Instantiate(Resources.Load("Prefabs/playerItems/pulseItem"), startPulsePostion, player.transform.rotation);

                    Persistence.currentProfiles.user.availableItems[activeItem] = new KeyValuePair<int, int>(Persistence.currentProfiles.user.availableItems[activeItem].Key,
                                      Persistence.currentProfiles.user.availableItems[activeItem].Value - 1);


                    if (Persistence.currentProfiles.user.availableItems[activeItem].Value <= 0)
                    {
                        Persistence.currentProfiles.user.availableItems.RemoveAt(activeItem--);
                        nextPlayerItem();

                    }
                    break;
                default:
                    break;
            }

            // Refreshes the shown slot and count after any use.
            UpdateActiveItem();
        }
    }
}
