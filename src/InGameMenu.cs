/*
 * Animates a menu panel by scaling it up while openMenu is set and down to zero otherwise, then
 * deactivates itself once fully shrunk. InGameMenuManager sets openMenu and the active state. If
 * the panel has a Continue child, each frame that button is enabled and labelled with the
 * remaining continue items.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour
{
    [HideInInspector]
    public bool openMenu;

    RectTransform menuRectangle;

    Button continueBt;
    Transform continueBtTransform;
    Text continueBtText;
    private void Awake()
    {
        menuRectangle = GetComponent<RectTransform>();
        // Starting at zero scale keeps the menu invisible until openMenu grows it.
        menuRectangle.localScale = Vector3.zero;

        //continue
        continueBtTransform = transform.Search("Continue");

        
        if(continueBtTransform != null)
        {
            continueBt = continueBtTransform.GetComponent<Button>();
        continueBtText = continueBtTransform.Search("ContinueTextBt")
            .GetComponent<Text>();
        }
            
       
    }

    private void Update()
    {
        if (continueBtTransform != null)
        {
            // This runs every frame so the label follows continueLevel spending items; disabling
            // the Button stops clicks, and the text is faded.
            if (Persistence.currentProfiles.user.continueItems > 0)
            {
                continueBtTransform.GetComponentInChildren<Text>().text = "Continue? " + Persistence.currentProfiles.user.continueItems.ToString();
                continueBt.enabled = true;
                continueBtText.color = Color.black;
            }
            else
            {
                continueBt.enabled = false;
                continueBtText.color = new Color(0, 0.2f, 0, 0.2f);
            }
        }
        if (openMenu)
        {
            // The scale changes by 0.1 per frame, not per second, so the animation still runs
            // after OpenMenu sets timeScale to 0; about ten frames take it from 0 to 1.
            if (transform.localScale.x < 1)
            {
                transform.localScale = new Vector3(transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, 1);
            }
        }
        if (!openMenu)
        {
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector3(transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, 1);
            }
        }

        if (!openMenu)
        {
            // The shrink ends by deactivating the object at zero scale; CloseMenu and
            // continueLevel deactivate it at once, so the shrink does not play there.
            if (transform.localScale.x <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
