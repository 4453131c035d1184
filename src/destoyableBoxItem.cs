using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pickup that grows in and spins, then on touch grants its reward and shows a floating text.
/// </summary>
public class destoyableBoxItem : MonoBehaviour {
    public ITEM_TYPE type;
    Transform mesh;
    Transform itemText;
    private InGameUIController inGameUIController;

    void Awake() {
        mesh = transform.Search("mesh");
        // The text lives under the parent so it outlives this object, which is deactivated on
        // pickup.
        itemText = transform.parent.Search("ItemText");
        inGameUIController = GameObject.FindGameObjectWithTag("SceneContainer").transform.Search("HUDCanvas").GetComponent<InGameUIController>();
    }

    void Update() {
        increaseSize();
        mesh.RotateAround(mesh.position, mesh.up, 200 * Time.deltaTime);
    }

    void increaseSize() {
        // The mesh grows by 0.01 per frame until its y scale passes 1, so it takes about 100
        // frames from zero.
        if(mesh.localScale.y <= 1) {
            mesh.localScale += new Vector3(0.01f, 0.01f, 0.01f);
        }
    }

    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "Player") {
            // Deactivating first stops any further collision events, so the item is granted once.
            this.transform.gameObject.SetActive(false);
            collectItem();
            DestroyObject(mesh.gameObject);
		}
	}

    void collectItem() {
        if(type == ITEM_TYPE.life) {
            itemText.gameObject.SetActive(true);
            itemText.GetComponent<TextMesh>().text = "+ 1 life";
            Persistence.currentProfiles.user.continueItems ++;
        } else if(type == ITEM_TYPE.coin) {
            itemText.gameObject.SetActive(true);
            itemText.GetComponent<TextMesh>().text = "+ 50 coins";
            Persistence.currentProfiles.user.coins = Persistence.currentProfiles.user.coins + 50;
        } else if(type == ITEM_TYPE.pulse) {
            itemText.gameObject.SetActive(true);
            itemText.GetComponent<TextMesh>().text = "+ 1 pulse";
            KeyValuePair<int,int> pair = new KeyValuePair<int, int>((int)ITEMTYPE.PULSE_ITEM,0);

            // Any pulse entry is taken out and its count carried into one new entry. The
            // loop does not step back after RemoveAt, so a second entry right after a removed one
            // is skipped.
            for(int i=0; i<Persistence.currentProfiles.user.availableItems.Count; i++) {
                if(Persistence.currentProfiles.user.availableItems[i].Key == (int)ITEMTYPE.PULSE_ITEM) {
                    pair = Persistence.currentProfiles.user.availableItems[i];
                    Persistence.currentProfiles.user.availableItems.RemoveAt(i);
                }
            }

            // KeyValuePair is immutable, so the count is raised by adding a fresh pair.
            pair = new KeyValuePair<int, int>((int)ITEMTYPE.PULSE_ITEM,pair.Value+1);
            Persistence.currentProfiles.user.availableItems.Add(pair);
            inGameUIController.nextPlayerItem();
        } else if(type == ITEM_TYPE.speed) {
            itemText.gameObject.SetActive(true);
            itemText.GetComponent<TextMesh>().text = "+ 1 speed";

            // Same merge as for pulse, using the speed id.
            KeyValuePair<int,int> pair = new KeyValuePair<int, int>((int)ITEMTYPE.SPEED_ITEM,0);

            for(int i=0; i<Persistence.currentProfiles.user.availableItems.Count; i++) {
                if(Persistence.currentProfiles.user.availableItems[i].Key == (int)ITEMTYPE.SPEED_ITEM) {
                    pair = Persistence.currentProfiles.user.availableItems[i];
                    Persistence.currentProfiles.user.availableItems.RemoveAt(i);
                }
            }

            pair = new KeyValuePair<int, int>((int)ITEMTYPE.SPEED_ITEM,pair.Value+1);
            Persistence.currentProfiles.user.availableItems.Add(pair);
            inGameUIController.nextPlayerItem();
        } else if(type == ITEM_TYPE.plasmaGun) {
            itemText.gameObject.SetActive(true);
            itemText.GetComponent<TextMesh>().text = "plasma gun";

            // If the plasma gun is already owned, the method returns early and nothing is added or
            // refreshed.
            foreach(int item in Persistence.currentProfiles.user.availableGuns){
                if(item == (int)GUNTYPE.PLASMA_GUN) {
                    return;
                }
            }

            Persistence.currentProfiles.user.availableGuns.Add((int)GUNTYPE.PLASMA_GUN);
            // The guns held until now are put away, then Awake is called again so the shooting
            // script builds the new gun list.
            foreach(GunBase gun in PlayerShooting.m_attachedGuns) {
                gun.DeactivateGun();
            }
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerShooting>().Awake();
            InGameUIController.UpdateActiveGun();
        }
    }
}
