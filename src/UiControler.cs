/*
 * Handles menu actions: loading scenes, quitting, the Android back key, and the option settings
 * stored in the current profile. Each option selector writes the new value to the profile and then
 * repaints the matching button group, so its check mark moves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiControler : MonoBehaviour {
    
    private Transform loadingText;
    private Menu mainMenu;

	void Awake(){

        loadingText=transform.Search("loadingText");
        loadingText.gameObject.SetActive(false);
        mainMenu=transform.Search("MainMenu").GetComponent<Menu>();
        transform.Search("StartGameTips").gameObject.SetActive(true);
    }


    /// <summary>
    /// Static, so callers need no instance; unlike loadLevel it shows no loading text.
    /// </summary>
    public static void uiControlerLoadLevel(string levelName){

        SceneManager.LoadScene(levelName);
    }


    public void resumeLevel(string levelName) {
        
        SceneManager.LoadScene(levelName);
    }


    public  void loadLevel(string levelName) {

        loadingText.gameObject.SetActive(true);
        SceneManager.LoadScene(levelName);
    }
    

    public void quit(){

        // Saving comes first because Application.Quit ends the application.
        Persistence.Save();
        Application.Quit();
    }            


    public void Update(){ // pentru meniul in device

        // GetKey is true on every frame the key is held, so ShowMenu repeats until release. It
        // acts only in the scene named GameMenu.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape) && Application.loadedLevelName == "GameMenu") {

            transform.GetComponent<MenuManager> ().ShowMenu (mainMenu); 
        }
    }
    

    public void selectOptionConfiguration(int configuration){

        Persistence.currentProfiles.user.optionsConfiguration=configuration;
        transform.Search("optionConfBtGroup").GetComponent<optionConfBt>().UpdateOptionConfBt();
    }


    public void selectOptionDifficulty(int difficulty){

        Persistence.currentProfiles.user.optionsDifficulty=difficulty;
        transform.Search("optionDifficultyBtGroup").GetComponent<optionDificultyBt>().UpdateOptionDificultyBt();
        // Unlike the configuration selector, this also passes the change on to gameConfigFile.
        gameConfigFile.UpdateDifficultyLevel();
    }


    public void updateOptionButtons(){

        transform.Search("optionDifficultyBtGroup").GetComponent<optionDificultyBt>().UpdateOptionDificultyBt();
 		transform.Search("optionConfBtGroup").GetComponent<optionConfBt>().UpdateOptionConfBt();
    }

    
    public void testActivateItems(){// testele pentru reset activat

        // Overwrites the profile with 5000 coins and all ten levels unlocked.
        Persistence.currentProfiles.user.coins=5000;
        Persistence.currentProfiles.user.levelUnloked=10;   
    }
}
