/*
 * Builds the main menu scene as a bare object tree. Root objects hold Persistence and
 * gameConfigFile, and a Canvas carries UiControler, MenuManager, MainMenuAvailableItems and
 * FBScript. Under the Canvas sit a loading label, panels for the main menu, options, shop, levels
 * and high scores, and three hidden loading tips. Small local helpers create each RectTransform
 * object under its parent and add components to it. FBScript's dialog fields and
 * MenuManager.CurrentMenu are assigned here.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The main menu: only the objects, names and references that the menu scripts look up. The
    /// scripts find everything by name under "Canvas"; buttons are not wired, the host calls the
    /// handlers that they would call.
    /// </summary>
    public static void GameMenu()
    {
        GameObject Ui(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            // With worldPositionStays false, the new object keeps its default local position,
            // rotation and scale under the parent instead of keeping its world placement.
            go.transform.SetParent(parent, false);
            return go;
        }
        T Add<T>(string name, Transform parent) where T : Component
        {
            return Ui(name, parent).AddComponent<T>();
        }
        Text Label(string name, Transform parent, string text)
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }
        // Every top-level panel gets Animator, CanvasGroup and Menu, so any of them can be handed
        // to MenuManager.CurrentMenu as MainMenu is.
        Transform Panel(string name, Transform parent)
        {
            GameObject go = Ui(name, parent);
            go.AddComponent<Animator>();
            go.AddComponent<CanvasGroup>();
            go.AddComponent<Menu>();
            return go.transform;
        }
        // Each button object is named after its label and gets a child Text named "Text";
        // Buttons(x, "Hard") gives Hard/Text reading "Hard".
        void Buttons(Transform parent, params string[] labels)
        {
            foreach (string label in labels)
            {
                Label("Text", Add<Button>(label, parent).transform, label);
            }
        }

        new GameObject("Persistence").AddComponent<Persistence>();
        new GameObject("gameConfigFile").AddComponent<gameConfigFile>();
        // All five controller components share the Canvas object, so GetComponent on it finds any
        // of them; Program fetches UiControler and MainMenuAvailableItems this way.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(UiControler), typeof(MenuManager),
            typeof(MainMenuAvailableItems), typeof(FBScript));
        Transform c = canvas.transform;
        Label("loadingText", c, "Loading...");

        Transform main = Panel("MainMenu", c);
        // MainMenu is the only panel set as current here.
        canvas.GetComponent<MenuManager>().CurrentMenu = main.GetComponent<Menu>();
        Transform profile = Ui("Profile", main).transform;
        Transform existing = Ui("ExistingProfile", profile).transform;
        Add<Text>("PlayerInfo", existing).gameObject.AddComponent<PlayerPersistanceInfo>();
        GameObject picture = Add<Image>("PlayerProfilePic", existing).gameObject;
        picture.AddComponent<PlayerFBImage>();
        Transform form = Add<NewProfileActivation>("NewProfile", profile).transform;
        InputField field = Add<InputField>("NameInput", form);
        field.gameObject.AddComponent<inputFieldHelper>();
        // The typed name appears in PlayerNameText; the Placeholder label is only a child and is
        // never assigned as the field's placeholder.
        field.textComponent = Add<Text>("PlayerNameText", field.transform);
        Label("Placeholder", field.transform, "Enter your name");
        // Active from the load on: its Start clears the timer flag, so it must not first wake after a login.
        Transform login = Add<FacebookLoginPopup>("FacebookLogin", form).transform;
        // Both dialogs are children of the login popup, and the username and picture sit under the
        // logged-in one.
        GameObject loggedIn = Ui("DialogLoggedIn", login);
        FBScript fb = canvas.GetComponent<FBScript>();
        fb.DialogLoggedIn = loggedIn;
        fb.DialogLoggedOut = Ui("DialogLoggedOut", login);
        fb.DialogUsername = Add<Text>("DialogUsername", loggedIn.transform).gameObject;
        fb.DialogProfilePic = Add<Image>("DialogProfilePic", loggedIn.transform).gameObject;
        // The main menu picture FBScript updates is the same object as PlayerProfilePic under
        // ExistingProfile.
        fb.PlayerMainMenuProfilePic = picture;
        Label("Tip", Add<StartGameTips>("StartGameTips", main).transform, "Enter a name to start");
        Transform help = Add<HelpMenuScript>("Help", main).transform;
        help.gameObject.AddComponent<InGameMenu>();
        Ui("2Joysticks", help);
        Ui("1Joystick", help);
        // Help and its two joystick children are built first and then deactivated, so the help
        // screen starts hidden.
        help.gameObject.SetActive(false);

        Transform options = Panel("OptionsMenu", c);
        Buttons(Add<optionConfBt>("optionConfBtGroup", options).transform, "WheelShoot", "TumbShoot");
        // The three difficulty buttons take indexes 0 to 2, matching DIFFICULTY_LEVEL's values,
        // although their labels are Medium, Hard and Insane.
        Buttons(Add<optionDificultyBt>("optionDifficultyBtGroup", options).transform, "Medium", "Hard", "Insane");

        // Each slot holds one Text and is one Selectable, in page order, as LoadAvailableGuns indexes them.
        Transform shop = Panel("ShopMenu", c);
        Buttons(shop, "ButtonWeapon1", "ButtonWeapon2", "ButtonWeapon3");
        Transform gunShop = Ui("GunShop", shop).transform;
        string[][] lines =
        {
            new[] { "LaserGun", "RocketGun" }, new[] { "Flamethrower", "GatlingGun" },
            new[] { "PlasmaGun", "ShootGun" }, new[] { "DiskGun" },
            new[] { "Respawn", "Mine" }, new[] { "SpeedBoost", "Pulse" },
        };
        // Builds six rows named gunline1 to gunline6 with eleven slots in all; gunline4 holds
        // DiskGun alone.
        for (int i = 0; i < lines.Length; i++)
        {
            Transform line = Ui("gunline" + (i + 1), gunShop).transform;
            foreach (string slotName in lines[i])
            {
                Transform slot = Add<Button>(slotName, line).transform;
                Add<Image>("background", slot);
                Add<Image>("CoinImg", slot);
                Add<Text>("Value", slot);
            }
        }
        // Program reads the Price, Available and BuyBt texts from here through their names.
        Transform buy = Ui("BuyPannel", shop).transform;
        foreach (string text in new[] { "GunName", "Damage", "Price", "Available" })
        {
            Add<Text>(text, buy);
        }
        Buttons(buy, "BuyBt");
        // The BuyPannel component is added only after all its children exist.
        buy.gameObject.AddComponent<BuyPannel>();

        Transform levelMenu = Panel("LevelsMenu", c);
        Transform levels = Ui("Levels", levelMenu).transform;
        // Level1 to Level10 become children 0 to 9 of Levels, in that order; Program reads each
        // one's Selectable.interactable to report locks.
        for (int i = 1; i <= 10; i++)
        {
            Buttons(levels, "Level" + i);
        }
        Add<Scrollbar>("Scrollbar", Add<levelScrollbar>("LevelScroll", levelMenu).transform);

        Transform scores = Panel("HighScoresMenu", c);
        scores.gameObject.AddComponent<HighScoreList>();
        Ui("GridWithOurElements", scores);

        Transform tips = Add<loadinHelpRand>("LoadingHelp", c).transform;
        for (int i = 1; i <= 3; i++)
        {
            // All three tips start inactive.
            Label("LoadingTip" + i, tips, "Tip " + i).gameObject.SetActive(false);
        }
    }
}
