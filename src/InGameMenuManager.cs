/*
 * Handles the in-game menus and level flow. Opening a menu pauses time and tells its InGameMenu to
 * grow; closing one restores time and hides it at once. loadLevel records progress, saves and
 * loads the next scene by build index, and restartLevel reloads the current scene. continueLevel
 * spends a continue item to revive the player at the last checkpoint and closes the DieMenu. Awake
 * hides the loading text and binds the next-level button if it exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InGameMenuManager : MonoBehaviour
{

    Transform loadingText;
    Button nextLevel;

    RectTransform menuRectangle;
    private void Awake()
    {
        transform.position = Vector3.zero;
        menuRectangle = GetComponent<RectTransform>();
        menuRectangle.localPosition = Vector3.zero;

        loadingText = transform.Search("loadingText");
        loadingText.gameObject.SetActive(false);

        Transform nextLevelBt = transform.Search("NextLevelBt");

        if (null != nextLevelBt)
        {
            nextLevel = nextLevelBt.GetComponent<Button>();
            // The listener is added in code, so the next-level button works without an inspector
            // binding.
            nextLevel.onClick.AddListener(() =>
            {
                loadLevel();
            });
        }
    }

    public void OpenMenu(Transform menu)
    {
        // Freezing time pauses gameplay; InGameMenu still animates because it steps per frame.
        Time.timeScale = 0;
        InGameMenu componentMenu = menu.GetComponent<InGameMenu>();
        componentMenu.openMenu = true;
        componentMenu.gameObject.SetActive(true);
    }

    public void loadLevel()
    {
        loadingText.gameObject.SetActive(true);
        // In scene 3 with 2 stored, 2 < 4, so 3 is written; a stored 5 is left alone.
        if (Persistence.currentProfiles.user.levelUnloked < Application.loadedLevel + 1)
        {
            Persistence.currentProfiles.user.levelUnloked = Application.loadedLevel;
        }

        // Progress is saved before the next scene (current build index + 1) loads.
        Persistence.Save();
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void restartLevel()
    {
        loadingText.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);

    }

    public void continueLevel()
    {
        // Spends one continue item; the DieMenu must be a child that Search can reach.
        Persistence.currentProfiles.user.continueItems--;
        InGameMenu componentMenu = transform.Search("DieMenu").GetComponent<InGameMenu>();
        Time.timeScale = 1;
        GameObject Player = GameObject.FindGameObjectWithTag("Player");

        // Health is refilled to 100 with a 300 invincibility timer, and the death flags are
        // cleared so PlayerHealth treats the robot as alive again.
        Player.GetComponent<PlayerHealth>().currentHealth = 100;
        Player.GetComponent<PlayerHealth>().invincibleTimer = 300f;
        
        Player.GetComponent<PlayerHealth>().isDead = false;
        Player.GetComponent<PlayerHealth>().DieCoroutineStarted = false;

        // With no recorded checkpoint, the robot respawns where it died.
        if (checkPoint.lastCheckPoint != null)
        {
            Player.transform.position = checkPoint.lastCheckPoint.position;
        }


        Animator robotHeadAnimator = Player.transform.Search("roboteka_head")
            .GetComponent<Animator>();
        robotHeadAnimator.SetTrigger("respawn");

        Animator robotBodyAnimator = Player.transform.Search("roboteka_body")
            .GetComponent<Animator>();
        robotBodyAnimator.SetTrigger("respawn");

        Player.GetComponent<PlayerHealth>().Respawn();
        Player.transform.Search("Quad").gameObject.SetActive(true);


        componentMenu.openMenu = false;
        componentMenu.gameObject.SetActive(false);
    }

    public void CloseMenu(Transform menu)
    {
        InGameMenu componentMenu = menu.GetComponent<InGameMenu>();
        Time.timeScale = 1;
        componentMenu.openMenu = false;
        componentMenu.gameObject.SetActive(false);
    }

    public void ExitToMainMenu()
    {
        // timeScale carries over across scene loads, so it is reset before leaving a level that
        // may be paused.
        Time.timeScale = 1;
        Application.LoadLevel("GameMenu");
    }

    public void ResumeTime()
    {
        Time.timeScale = 1;
    }
}
