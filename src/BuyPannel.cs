/*
 * Drives a shop detail panel for one gun or item. The Load methods fill the name, damage and price
 * labels and keep the name and price. BuyGun or BuyItem then spends that price from the current
 * profile's coins and passes the name to the parent MainMenuAvailableItems. CheckIfAvailable sets
 * the ownership label and the buy button for one item id. A successful purchase hides the panel; a
 * failed one locks the button until CheckIfAvailable resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPannel : MonoBehaviour
{
    /// <summary>
    /// These labels are static, so every BuyPannel shares them and the instance whose Awake ran
    /// last owns them.
    /// </summary>
    public static Text itemName;
    public static Text damage;
    public static Text price;
    public Text available;

    Selectable BuyBt;

    /// <summary>
    /// m_itemName is static too, while m_price belongs to each instance; the Load methods fill both
    /// and the buy methods read them, and m_price stays 0 until LoadGunPrice runs.
    /// </summary>
    static string m_itemName;
    int m_price;

    MainMenuAvailableItems l_MainMenuAvailableItems;

    void Awake()
    {
        itemName = transform.Search("GunName").GetComponent<Text>();
        damage = transform.Search("Damage").GetComponent<Text>();
        price = transform.Search("Price").GetComponent<Text>();
        available = transform.Search("Available").GetComponent<Text>();
        BuyBt = transform.Search("BuyBt").GetComponent<Selectable>();

        l_MainMenuAvailableItems = GetComponentInParent<MainMenuAvailableItems>();
        available.text = string.Empty;
    }

    public void LoadGunName(string l_gunName)
    {
        m_itemName = l_gunName;
        itemName.text = l_gunName;
    }

    public void LoadGunDamage(string l_damage)
    {
        damage.text = "Damage: " + l_damage;
    }

    public void LoadGunPrice(int l_price)
    {
        m_price = l_price;
        price.text = "Price: " + l_price.ToString() + "C";
    }

    public void BuyGun()
    {
        // Coins must cover the whole price: 50 coins against a price of 80 fail, while 80 against
        // 80 succeed and leave 0.
        if (Persistence.currentProfiles.user.coins >= m_price)
        {
            Persistence.currentProfiles.user.coins -= m_price;
            // The coins are taken before the name is handed to MainMenuAvailableItems, and the
            // panel then hides itself.
            l_MainMenuAvailableItems.BuyGun(m_itemName);

            gameObject.SetActive(false);
        }
        else
        {
            // On failure the button is locked and shows a small red notice; only CheckIfAvailable
            // turns it back on.
            BuyBt.interactable = false;
            BuyBt.GetComponentInChildren<Text>().color = Color.red;
            BuyBt.GetComponentInChildren<Text>().text = "Not enough coins";
            BuyBt.GetComponentInChildren<Text>().fontSize = 10;
        }
    }

    /// <summary>
    /// Same flow as BuyGun, but the name goes to BuyItem of MainMenuAvailableItems.
    /// </summary>
    public void BuyItem()
    {
        if (Persistence.currentProfiles.user.coins >= m_price)
        {
            Persistence.currentProfiles.user.coins -= m_price;
            l_MainMenuAvailableItems.BuyItem(m_itemName);

            gameObject.SetActive(false);
        }
        else
        {
            BuyBt.interactable = false;
            BuyBt.GetComponentInChildren<Text>().color = Color.red;
            BuyBt.GetComponentInChildren<Text>().text = "Not enough coins";
            BuyBt.GetComponentInChildren<Text>().fontSize = 10;
        }
    }

    /// <summary>
    /// Rebuilds the state for one id from scratch: the button and label are reset first, then three
    /// checks can each overwrite the label, and a label still empty at the end means nothing
    /// matched.
    /// </summary>
    public void CheckIfAvailable(int type)
    {
        BuyBt.interactable = true;
        var text = BuyBt.GetComponentInChildren<Text>();
        if (text != null)
            text.color = Color.black;
        available.text = string.Empty;

        //Gun
        foreach (var gun in Persistence.currentProfiles.user.availableGuns)
        {
            // An owned gun leaves the button disabled and grey, so it cannot be bought twice.
            if (gun == type)
            {
                available.text = "Available";
                available.color = Color.green;

                BuyBt.interactable = false;
                BuyBt.GetComponentInChildren<Text>().color = Color.gray;
                BuyBt.GetComponentInChildren<Text>().text = "Buy?";
                BuyBt.GetComponentInChildren<Text>().fontSize = 15;
            }

        }

        //continue
        if (type == 66)
        {
            // For the continue entry both branches set the label, so the final empty-label check
            // never fires for it.
            if (Persistence.currentProfiles.user.continueItems > 0)
            {
                available.text = "Available:" + Persistence.currentProfiles.user.continueItems.ToString();
                available.color = Color.green;
                BuyBt.GetComponentInChildren<Text>().text = "Buy?";
                BuyBt.GetComponentInChildren<Text>().fontSize = 15;
            }
            else
            {
                available.text = "Not purchased";
                available.color = Color.red;
                BuyBt.interactable = true;
                BuyBt.GetComponentInChildren<Text>().color = Color.black;
                BuyBt.GetComponentInChildren<Text>().text = "Buy?";
                BuyBt.GetComponentInChildren<Text>().fontSize = 15;
            }
        }

        //items
        foreach (var item in Persistence.currentProfiles.user.availableItems)
        {
            // A matching consumable shows its count but keeps the button as it was reset, so it
            // can be bought again.
            if (item.Key == type)
            {
                available.text = "Available:" + item.Value.ToString();
                available.color = Color.green;
              
                BuyBt.GetComponentInChildren<Text>().text = "Buy?";
                BuyBt.GetComponentInChildren<Text>().fontSize = 15;
            }
        }

        if (available.text == string.Empty)
        {
            available.text = "Not purchased";
            available.color = Color.red;
            BuyBt.interactable = true;
            BuyBt.GetComponentInChildren<Text>().color = Color.black;
            BuyBt.GetComponentInChildren<Text>().text = "Buy?";
            BuyBt.GetComponentInChildren<Text>().fontSize = 15;
        }
    }
}
