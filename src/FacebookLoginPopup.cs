/*
 * Once FBScript has received a Facebook name and set popupTimerStart, this counts up, then turns
 * on the grandparent's first child, reloads the available levels and hides the second child.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookLoginPopup : MonoBehaviour
{
    private float timer;
    public static bool popupTimerStart;

    MainMenuAvailableItems s_MainMenuAvailableItems;

    private void Start()
    {
        s_MainMenuAvailableItems = FindObjectOfType<MainMenuAvailableItems>();
        timer = 0;
        popupTimerStart = false;
    }

    private void Update()
    {

        if (popupTimerStart)
        {
            // The step is taken per frame, not per second, so the switch comes after about 200
            // frames at any frame rate.
            timer += 0.1f;
        }

        if (timer > 20)
        {
            popupTimerStart = false;
            timer = 0;
            transform.parent.parent.GetChild(0).gameObject.SetActive(true);

            s_MainMenuAvailableItems.LoadAvailableLevels();
            transform.parent.parent.GetChild(1).gameObject.SetActive(false);
        }
    }
}
