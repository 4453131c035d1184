/*
 * Drives the game menu scene through a host that steps frames, checking that profile creation, the
 * coin counter, the buy panel, shop pages, level locks, options, menu switching, quitting, high
 * scores and social login change the user profile and the UI as expected. Tests reach widgets by
 * name through Search from the Canvas root, call the menu components' public methods, then step
 * frames so per-frame updates run before asserting. State is shared through the profile read from
 * Persistence and through static flags, and most tests end by requiring that the host logged no
 * errors.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobsTests : GameTest
{
    /// <summary>
    /// Reads the profile on every access instead of caching it, so it follows whatever profile
    /// Persistence holds after each scene load.
    /// </summary>
    static Character User { get { return Persistence.currentProfiles.user; } }

    static Transform LoadMenu()
    {
        // One Step after loading runs a frame of the new scene before lookups, and the returned
        // Canvas transform is the root that every later Search starts from.
        Application.LoadLevel("GameMenu");
        EngineHost.Step();
        return GameObject.Find("Canvas").transform;
    }

    static Text TextOf(Transform ui, string name)
    {
        // Passing true includes inactive children, so labels on hidden widgets can still be read;
        // the first Text found under the named node is returned.
        return ui.Search(name).GetComponentInChildren<Text>(true);
    }

    static int Locks(Transform level)
    {
        // Counts only direct children named "lock(Clone)", the name Unity gives instantiated
        // copies; one overlay gives 1, and a lock added twice would give 2, which is how the level
        // tests catch duplicates.
        return Enumerable.Range(0, level.childCount).Count(i => level.GetChild(i).name == "lock(Clone)");
    }

    [Fact]
    public void NewPlayerEntersANameAndSeesTheProfile()
    {
        Transform ui = LoadMenu();
        Transform profile = ui.Search("Profile");
        GameObject tips = ui.Search("StartGameTips").gameObject;
        // Before any name is stored, child 1 of Profile is the visible panel; the test later
        // expects child 0 to take over once a name is saved.
        Assert.False(profile.GetChild(0).gameObject.activeSelf);
        Assert.True(profile.GetChild(1).gameObject.activeSelf);
        // The start tips become active only after this extra frame, not right after the load.
        EngineHost.Step();
        Assert.True(tips.activeSelf);
        tips.GetComponent<StartGameTips>().CloseTipsMenu();
        EngineHost.Step();
        Assert.False(tips.activeSelf);

        NewProfileActivation form = Object.FindObjectOfType<NewProfileActivation>();
        // Storing with an empty input keeps the name empty, turns the placeholder red and leaves
        // the entry panel up.
        form.StoreProfileDetails();
        Assert.Equal(string.Empty, User.name);
        Assert.Equal(Color.red, TextOf(ui, "Placeholder").color);
        Assert.True(profile.GetChild(1).gameObject.activeSelf);

        ui.Search("NameInput").GetComponent<InputField>().text = "Ana";
        form.StoreProfileDetails();
        Assert.Equal("Ana", User.name);
        Assert.True(profile.GetChild(0).gameObject.activeSelf);
        Assert.False(profile.GetChild(1).gameObject.activeSelf);
        // Five frames let the info label catch up; a new profile is expected to show 500 coins,
        // giving the name, a newline, then " coins: 500".
        EngineHost.Step(5);
        Assert.Equal("Ana\n coins: 500", TextOf(ui, "PlayerInfo").text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ShownCoinsCountToTheRealValueFromBelowAndAbove()
    {
        Transform ui = LoadMenu();
        ui.Search("NameInput").GetComponent<InputField>().text = "Ana";
        Object.FindObjectOfType<NewProfileActivation>().StoreProfileDetails();
        Text info = TextOf(ui, "PlayerInfo");
        User.coins = 620;
        EngineHost.Step(8);
        // The last space-separated token is the shown count; after 8 frames it must lie strictly
        // between 500 and 620, so the label counts toward the new value rather than jumping to it.
        int shown = int.Parse(info.text.Split(' ').Last());
        Assert.InRange(shown, 501, 619);
        // After 300 frames the label has reached 620 exactly, and dropping the real value to 7
        // must count back down just as far.
        EngineHost.Step(300);
        Assert.Equal("Ana\n coins: 620", info.text);
        User.coins = 7;
        EngineHost.Step(300);
        Assert.Equal("Ana\n coins: 7", info.text);
    }

    [Fact]
    public void ShopSellsAGunAndRefusesTheNextForWantOfCoins()
    {
        Transform ui = LoadMenu();
        Assert.Equal("available", TextOf(ui, "LaserGun").text);
        Assert.False(ui.Search("ButtonWeapon1").GetComponent<Button>().interactable);
        BuyPannel panel = Object.FindObjectOfType<BuyPannel>();
        panel.LoadGunName("RocketGun");
        panel.LoadGunDamage("30");
        panel.LoadGunPrice(300);
        // The rocket gun is not owned yet, so the panel reads "Not purchased"; the price label is
        // built as "Price: " plus the price plus "C".
        panel.CheckIfAvailable((int)GUNTYPE.ROKET_GUN);
        Assert.Equal("Price: 300C", TextOf(ui, "Price").text);
        Assert.Equal("Not purchased", TextOf(ui, "Available").text);

        // Paying 300 out of the starting 500 leaves 200, records the gun, hides the panel, and
        // marks the rocket gun's shop entry available with its coin icon hidden.
        panel.BuyGun();
        Assert.Equal(200, User.coins);
        Assert.Contains((int)GUNTYPE.ROKET_GUN, User.availableGuns);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal("available", TextOf(ui, "RocketGun").text);
        Assert.False(ui.Search("RocketGun").Search("CoinImg").gameObject.activeSelf);

        // BuyGun hid the panel, so it is shown again; 400 is more than the 200 left, so the
        // purchase is refused and coins stay unchanged.
        panel.gameObject.SetActive(true);
        panel.LoadGunName("Flamethrower");
        panel.LoadGunPrice(400);
        panel.BuyGun();
        Assert.Equal(200, User.coins);
        Assert.Equal("Not enough coins", TextOf(ui, "BuyBt").text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BuyingNeedsCoinsCoveringThePriceAndStacksItems()
    {
        LoadMenu();
        BuyPannel panel = Object.FindObjectOfType<BuyPannel>();
        Text buyText = panel.transform.Search("BuyBt").GetComponentInChildren<Text>();
        Selectable buyBt = panel.transform.Search("BuyBt").GetComponent<Selectable>();
        // With 299 against a price of 300 the buy is refused, the button disabled and its text
        // red; at exactly 300 it succeeds and leaves 0, so the rule is coins at least equal to the
        // price.
        User.coins = 299;
        panel.LoadGunName("RocketGun");
        panel.LoadGunPrice(300);
        panel.BuyGun();
        Assert.Equal(299, User.coins);
        Assert.DoesNotContain((int)GUNTYPE.ROKET_GUN, User.availableGuns);
        Assert.False(buyBt.interactable);
        Assert.Equal(Color.red, buyText.color);
        User.coins = 300;
        panel.BuyGun();
        Assert.Equal(0, User.coins);
        Assert.Contains((int)GUNTYPE.ROKET_GUN, User.availableGuns);

        panel.gameObject.SetActive(true);
        panel.LoadGunName("Mine");
        panel.LoadGunPrice(100);
        User.coins = 99;
        // The label is reset first so the refusal message seen next can only come from this
        // BuyItem call.
        buyText.text = "Buy?";
        panel.BuyItem();
        Assert.Equal(99, User.coins);
        Assert.Empty(User.availableItems);
        Assert.Equal("Not enough coins", buyText.text);
        User.coins = 100;
        panel.BuyItem();
        Assert.Equal(0, User.coins);
        // A second mine bought at 100 coins raises the one existing entry's count to 2 instead of
        // adding a second pair for the same item type.
        panel.gameObject.SetActive(true);
        User.coins = 100;
        panel.BuyItem();
        Assert.Equal(new KeyValuePair<int, int>((int)ITEMTYPE.MINE_ITEM, 2), Assert.Single(User.availableItems));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CheckIfAvailableMarksOwnedGunsContinuesAndItems()
    {
        Transform ui = LoadMenu();
        BuyPannel panel = Object.FindObjectOfType<BuyPannel>();
        Selectable buyBt = ui.Search("BuyBt").GetComponent<Selectable>();
        Text available = TextOf(ui, "Available");
        // Seeds three mines so the item branch of CheckIfAvailable has a count to show.
        User.availableItems.Add(new KeyValuePair<int, int>((int)ITEMTYPE.MINE_ITEM, 3));

        // An owned gun reads a green "Available" and disables buying, since it cannot be bought
        // twice.
        panel.CheckIfAvailable((int)GUNTYPE.LASER_GUN);
        Assert.Equal("Available", available.text);
        Assert.Equal(Color.green, available.color);
        Assert.False(buyBt.interactable);

        // With continueItems at 0, id 66 reads a red "Not purchased"; once continueItems is 2 the
        // same id reads "Available:2", and buying stays enabled in both cases.
        panel.CheckIfAvailable(66);
        Assert.Equal("Not purchased", available.text);
        Assert.Equal(Color.red, available.color);
        Assert.True(buyBt.interactable);
        User.continueItems = 2;
        panel.CheckIfAvailable(66);
        Assert.Equal("Available:2", available.text);
        Assert.True(buyBt.interactable);

        // Items report their stored count and stay buyable, so the seeded three mines read
        // "Available:3".
        panel.CheckIfAvailable((int)ITEMTYPE.MINE_ITEM);
        Assert.Equal("Available:3", available.text);
        Assert.True(buyBt.interactable);

        // The owned-gun call first disables the button; the unowned pulse item that follows must
        // restore buying, the "Buy?" label and black text, so no state carries over between calls.
        panel.CheckIfAvailable((int)GUNTYPE.LASER_GUN);
        panel.CheckIfAvailable((int)ITEMTYPE.PULSE_ITEM);
        Assert.Equal("Not purchased", available.text);
        Assert.True(buyBt.interactable);
        Assert.Equal("Buy?", TextOf(ui, "BuyBt").text);
        Assert.Equal(Color.black, TextOf(ui, "BuyBt").color);
    }

    [Fact]
    public void ShopPagesMarkOwnedGunsAndItemCounts()
    {
        Transform ui = LoadMenu();
        MainMenuAvailableItems shop = Object.FindObjectOfType<MainMenuAvailableItems>();
        // Three owned guns, four pulses and one continue are seeded so each shop page has both
        // owned and unowned entries.
        User.availableGuns.AddRange(new[] { (int)GUNTYPE.GATLING_GUN, (int)GUNTYPE.PLASMA_GUN, (int)GUNTYPE.DISK_GUN });
        User.availableItems.Add(new KeyValuePair<int, int>((int)ITEMTYPE.PULSE_ITEM, 4));
        User.continueItems = 1;

        shop.selectGunPage(0);
        // Page 0 shows four guns: owned ones read "available" and unowned ones stay empty; the
        // owned gatling gun's background is tinted (0, 0.2, 0, 0.2), while the unowned rocket gun
        // keeps its coin icon.
        Assert.Equal(new[] { "available", "", "", "available" }, new[] { "LaserGun", "RocketGun", "Flamethrower", "GatlingGun" }.Select(n => TextOf(ui, n).text));
        Assert.Equal(new Color(0f, 0.2f, 0f, 0.2f), ui.Search("GatlingGun").Search("background").GetComponent<Image>().color);
        Assert.True(ui.Search("RocketGun").Search("CoinImg").gameObject.activeSelf);

        // Page 1 hides the first gun row and disables the second weapon button, showing the
        // remaining three guns with the same owned marking.
        shop.selectGunPage(1);
        Assert.False(ui.Search("gunline1").gameObject.activeSelf);
        Assert.False(ui.Search("ButtonWeapon2").GetComponent<Button>().interactable);
        Assert.Equal(new[] { "available", "", "available" }, new[] { "PlasmaGun", "ShootGun", "DiskGun" }.Select(n => TextOf(ui, n).text));

        shop.selectGunPage(2);
        // The item page uses lowercase "available:" plus the count; Respawn shows the
        // continueItems value of 1, and unowned Mine and SpeedBoost are empty.
        Assert.Equal(new[] { "available:1", "", "", "available:4" }, new[] { "Respawn", "Mine", "SpeedBoost", "Pulse" }.Select(n => TextOf(ui, n).text));
        shop.BuyItem("Mine");
        Assert.Equal("available:1", TextOf(ui, "Mine").text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LevelListOpensAtTheTopAndLoadsTheChosenLevel()
    {
        Transform ui = LoadMenu();
        // A value of 1 is what this test takes as the top of the level list when the menu opens.
        Assert.Equal(1f, ui.Search("Scrollbar").GetComponent<Scrollbar>().value);
        Object.FindObjectOfType<MainMenuAvailableItems>().LoadAvailableLevels();
        // A fresh profile makes only Level1 selectable.
        Assert.True(ui.Search("Level1").GetComponent<Button>().interactable);
        Assert.False(ui.Search("Level2").GetComponent<Button>().interactable);

        // Loading "Level3" must make scene index 4 current and resuming "tutorial" index 1, tying
        // these names to the build order.
        ui.GetComponent<UiControler>().loadLevel("Level3");
        Assert.Equal(4, Application.loadedLevel);
        // The static loader returns to the menu, so the next UiControler is fetched again from the
        // reloaded scene.
        UiControler.uiControlerLoadLevel("GameMenu");
        Assert.NotNull(GameObject.Find("Canvas"));
        Object.FindObjectOfType<UiControler>().resumeLevel("tutorial");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LevelsPastTheUnlockedCountAreLockedOnce()
    {
        Transform ui = LoadMenu();
        MainMenuAvailableItems shop = Object.FindObjectOfType<MainMenuAvailableItems>();
        // Level1 to Level10 land at array positions 0 to 9.
        Transform[] levels = Enumerable.Range(1, 10).Select(i => ui.Search("Level" + i)).ToArray();
        User.levelUnloked = 3;
        shop.LoadAvailableLevels();
        EngineHost.Step();
        // With 3 levels unlocked, levels 1 to 3 are selectable and 4 is not, and each of levels 4
        // to 10 carries exactly one lock.
        Assert.Equal(new[] { true, true, true, false }, levels.Take(4).Select(l => l.GetComponent<Button>().interactable));
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1 }, levels.Select(Locks));

        // Raising the count to 5 and reloading clears locks from levels 4 and 5 and leaves exactly
        // one on levels 6 to 10, so a repeated load does not stack locks.
        User.levelUnloked = 5;
        shop.LoadAvailableLevels();
        EngineHost.Step();
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1 }, levels.Select(Locks));
        Assert.True(levels[4].GetComponent<Button>().interactable);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OptionsSetControlsAndDifficulty()
    {
        Transform ui = LoadMenu();
        UiControler controler = ui.GetComponent<UiControler>();
        controler.selectOptionConfiguration(1);
        // Controls option 1 is the TumbShoot button, and the hard setting is checked on the button
        // labelled Insane; it sets the stormtrooper speed to 7.
        controler.selectOptionDifficulty((int)DIFFICULTY_LEVEL.hard);
        Assert.Equal(1, User.optionsConfiguration);
        Assert.Equal("√ TumbShoot", TextOf(ui, "TumbShoot").text);
        Assert.Equal("√ Insane", TextOf(ui, "Insane").text);
        Assert.Equal(7f, gameConfigFile.meleEnemyStormtrooperSpeed);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OptionButtonsCheckOnlyTheChosenOption()
    {
        Transform ui = LoadMenu();
        UiControler controler = ui.GetComponent<UiControler>();
        // By default WheelShoot and Medium are checked; a checked option is black with the "√ "
        // prefix, the others grey without it.
        Text wheel = TextOf(ui, "WheelShoot"), thumb = TextOf(ui, "TumbShoot");
        Assert.Equal("√ WheelShoot", wheel.text);
        Assert.Equal("√ Medium", TextOf(ui, "Medium").text);
        controler.selectOptionConfiguration(1);
        Assert.Equal(new[] { "WheelShoot", "√ TumbShoot" }, new[] { wheel.text, thumb.text });
        Assert.Equal(new[] { Color.grey, Color.black }, new[] { wheel.color, thumb.color });
        // updateOptionButtons redraws from the profile value, so writing the field directly and
        // calling it must move the check back to WheelShoot.
        User.optionsConfiguration = 0;
        controler.updateOptionButtons();
        Assert.Equal(new[] { "√ WheelShoot", "TumbShoot" }, new[] { wheel.text, thumb.text });
        Assert.Equal(new[] { Color.black, Color.grey }, new[] { wheel.color, thumb.color });

        // Choosing the same difficulty twice must still leave a single checkmark, with no doubled
        // prefix; index 1 is the button labelled Hard.
        controler.selectOptionDifficulty(1);
        controler.selectOptionDifficulty(1);
        Text[] levels = { TextOf(ui, "Medium"), TextOf(ui, "Hard"), TextOf(ui, "Insane") };
        Assert.Equal(new[] { "Medium", "√ Hard", "Insane" }, levels.Select(t => t.text));
        Assert.Equal(new[] { Color.grey, Color.black, Color.grey }, levels.Select(t => t.color));
    }

    [Fact]
    public void EachDifficultySelectsItsEnemySettings()
    {
        UiControler controler = LoadMenu().GetComponent<UiControler>();
        // Rows are indexed by the enum's int value; hard reads the row starting 7f at index 2,
        // matching the other options test, and the loop order means each row is checked after a
        // different previous setting.
        float[][] expected = { new[] { 2f, 140, 100, 200, 1000, 4000, 8000, 0.5f }, new[] { 5f, 200, 150, 400, 1500, 5500, 12000, 1 }, new[] { 7f, 300, 200, 500, 2000, 8000, 16000, 2 } };
        foreach (DIFFICULTY_LEVEL level in new[] { DIFFICULTY_LEVEL.hard, DIFFICULTY_LEVEL.easy, DIFFICULTY_LEVEL.medium })
        {
            controler.selectOptionDifficulty((int)level);
            // The fields must stay in the same order as the columns of each expected row.
            Assert.Equal(expected[(int)level], new[]
            {
                gameConfigFile.meleEnemyStormtrooperSpeed, gameConfigFile.meleEnemyBugLife, gameConfigFile.rangeEnemyTiv_fighterLife,
                gameConfigFile.shipEnemyLife, gameConfigFile.BosLevel2EnemyLife, gameConfigFile.BosLevel6EnemyLife,
                gameConfigFile.BosLevel10EnemyLife, gameConfigFile.movingLaserSpeed,
            });
        }
    }

    [Fact]
    public void MenuManagerKeepsOneMenuOpenAndTheBackKeyReturnsToMain()
    {
        Transform ui = LoadMenu();
        MenuManager manager = ui.GetComponent<MenuManager>();
        Menu main = ui.Search("MainMenu").GetComponent<Menu>(), options = ui.Search("OptionsMenu").GetComponent<Menu>();
        Assert.True(main.IsOpen);
        manager.ShowMenu(options);
        Assert.False(main.IsOpen);
        Assert.True(options.IsOpen);
        // Playing "Open" and stepping lets the opened menu's CanvasGroup become interactable while
        // the closed main menu stops blocking raycasts.
        options.GetComponent<Animator>().Play("Open");
        EngineHost.Step();
        Assert.True(options.GetComponent<CanvasGroup>().interactable);
        Assert.False(main.GetComponent<CanvasGroup>().blocksRaycasts);

        // On the host's default platform Escape changes nothing; only after the platform is set to
        // Android does the next frame return to the main menu.
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Step();
        Assert.True(options.IsOpen);
        Application.platform = RuntimePlatform.Android;
        EngineHost.Step();
        Assert.True(main.IsOpen);
        Assert.False(options.IsOpen);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MenuQuitsSavingTestUnlocksAndShowsHelpAndATip()
    {
        Transform ui = LoadMenu();
        UiControler controler = ui.GetComponent<UiControler>();
        // The test unlock sets coins to 5000 and the unlocked level count to 10, and quitting both
        // requests an exit and writes savedGames.gd to SaveDir.
        controler.testActivateItems();
        Assert.Equal(5000, User.coins);
        Assert.Equal(10, User.levelUnloked);
        controler.quit();
        Assert.True(Application.quitRequested);
        Assert.True(File.Exists(Path.Combine(SaveDir, "savedGames.gd")));

        // Exactly one of the first three LoadingHelp children is active, so a single tip is shown.
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => ui.Search("LoadingHelp").GetChild(i).gameObject.activeSelf));
        Transform help = ui.Search("Help");
        help.gameObject.SetActive(true);
        // Within 12 frames the help panel scales up to at least full size and shows the
        // two-joystick picture for the profile's current controls.
        EngineHost.Step(12);
        Assert.True(help.localScale.x >= 1);
        Assert.True(help.Search("2Joysticks").gameObject.activeSelf);
        Assert.False(help.Search("1Joystick").gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HighScoreListShowsOneRowPerStoredScore()
    {
        Application.LoadLevel("GameMenu");
        // Scores are added after LoadLevel but before the first Step, so they are in the profile
        // when the list builds; the second stored score fills the second row.
        User.highScores.Add(new KeyValuePair<string, KeyValuePair<int, int>>("Ana", new KeyValuePair<int, int>(1, 900)));
        User.highScores.Add(new KeyValuePair<string, KeyValuePair<int, int>>("Bo", new KeyValuePair<int, int>(3, 1200)));
        EngineHost.Step();
        Transform grid = GameObject.Find("GridWithOurElements").transform;
        Assert.Equal(2, grid.childCount);
        Assert.Equal("Player: Bo  Level 3 score: 1200", grid.GetChild(1).GetComponentInChildren<Text>().text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SocialLoginFillsTheProfileThenTheTimerSwapsThePanels()
    {
        // The account name is set before the menu loads so the login call finds an account.
        FB.AccountFirstName = "Ana";
        Transform ui = LoadMenu();
        Transform profile = ui.Search("Profile");
        FBScript fb = ui.GetComponent<FBScript>();
        fb.FBlogin();
        Assert.True(fb.DialogLoggedIn.activeSelf);
        Assert.False(fb.DialogLoggedOut.activeSelf);
        Assert.Equal("Ana", fb.DialogUsername.GetComponent<Text>().text);
        Assert.Equal("Ana", User.name);
        Assert.NotNull(fb.DialogProfilePic.GetComponent<Image>().sprite);
        Image picture = fb.PlayerMainMenuProfilePic.GetComponent<Image>();
        Assert.NotNull(picture.sprite);
        Assert.True(picture.enabled);
        Assert.True(FacebookLoginPopup.popupTimerStart);
        fb.ShareWithFriends();
        Assert.Equal("WarBot", FB.LastShareTitle);

        // After 100 frames the entry panel is still up and Level2 has no lock; within 110 more the
        // panels swap and Level2 gains its single lock.
        EngineHost.Step(100);
        Assert.True(profile.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, Locks(ui.Search("Level2")));
        EngineHost.Step(110);
        Assert.True(profile.GetChild(0).gameObject.activeSelf);
        Assert.False(profile.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, Locks(ui.Search("Level2")));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WithoutAnAccountLoginFailsButShareAndInviteAreSent()
    {
        // With no account the profile picture starts disabled, login leaves the logged-out dialog
        // up, and the name stays empty.
        Transform ui = LoadMenu();
        FBScript fb = ui.GetComponent<FBScript>();
        Assert.False(fb.PlayerMainMenuProfilePic.GetComponent<Image>().enabled);
        fb.FBlogin();
        Assert.False(fb.DialogLoggedIn.activeSelf);
        Assert.True(fb.DialogLoggedOut.activeSelf);
        Assert.Equal(string.Empty, User.name);
        // Share and invite still record their messages without a login, and the popup timer never
        // starts.
        fb.ShareWithFriends();
        fb.InviteFriends();
        Assert.Equal("Check out this game", FB.LastShareDescription);
        Assert.Equal("This game is great, join me", FB.LastAppRequestMessage);
        Assert.Equal("Invite your friends to join you", FB.LastAppRequestTitle);
        Assert.False(FacebookLoginPopup.popupTimerStart);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NameFieldShowsTheTailOfALongName()
    {
        Transform ui = LoadMenu();
        InputField field = ui.Search("NameInput").GetComponent<InputField>();
        // The shown text is set to only the head of the name; one frame later it must show the
        // whole name with the caret placed at its end.
        field.text = "Alexandru Constantinescu";
        field.textComponent.text = "Alexandru";
        EngineHost.Step();
        Assert.Equal("Alexandru Constantinescu", field.textComponent.text);
        Assert.Equal(field.text.Length, field.caretPosition);
    }
}
