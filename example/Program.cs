/*
 * Drives one scripted session with no player input. It sets the save folder, registers and loads
 * the menu scene, and creates or reuses a profile. It then sets options, tries three shop
 * purchases, lists the level locks and loads Level1. There it walks, aims at the enemy until it
 * dies, chases spawned coins, switches weapon, uses an item and walks to the exit. Input goes
 * through virtualJoystick pointer events and direct Button.onClick calls. Results are read back
 * from UI Text components and the saved profile, then printed. Script errors gathered by
 * EngineHost are printed at the end.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: points the save folder at the first argument, registers the scene list,
/// loads the menu and plays one session in the player's place, printing what the player would read.
/// </summary>
public static class Program
{
    /// <summary>
    /// Only the first gun in this list that the profile does not own is bought; with RocketGun
    /// owned, GatlingGun is bought for 100.
    /// </summary>
    static readonly (string name, GUNTYPE type, int price)[] GunsForSale = { ("RocketGun", GUNTYPE.ROKET_GUN, 250), ("GatlingGun", GUNTYPE.GATLING_GUN, 100), ("DiskGun", GUNTYPE.DISK_GUN, 100) };

    /// <summary>
    /// The profile is read afresh from Persistence on every access, so values printed after a
    /// purchase or level reflect the latest state.
    /// </summary>
    static Character User { get { return Persistence.currentProfiles.user; } }

    public static void Main(string[] args)
    {
        // With no argument, saves go to a "robot-shooter-save" folder under the system temp path.
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "robot-shooter-save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        Application.LoadLevel("GameMenu");
        EngineHost.Step();
        PlayMenu(GameObject.Find("Canvas").transform);
        PlayLevel1();
        foreach (Exception e in EngineHost.Errors)
        {
            Console.WriteLine("Script error: " + e.Message);
        }
    }

    static void PlayMenu(Transform ui)
    {
        // An empty name marks a new profile: "Robo" is typed into NameInput and stored before
        // anything else runs.
        if (User.name == string.Empty)
        {
            Console.WriteLine("New player. " + TextOf(ui, "StartGameTips"));
            ui.Search("NameInput").GetComponent<InputField>().text = "Robo";
            UnityEngine.Object.FindObjectOfType<NewProfileActivation>().StoreProfileDetails();
        }
        EngineHost.Step(60);
        Console.WriteLine("Profile: " + TextOf(ui, "PlayerInfo").Replace("\n", ",") + ", guns: " + string.Join(", ", User.availableGuns.Select(g => (GUNTYPE)g)));

        UiControler menu = ui.GetComponent<UiControler>();
        // Difficulty index 0 is DIFFICULTY_LEVEL.easy.
        menu.selectOptionDifficulty((int)DIFFICULTY_LEVEL.easy);
        menu.selectOptionConfiguration(0);
        // Selected options are recognised by Text entries starting with "√".
        Console.WriteLine("Options: " + string.Join(", ", ui.Search("OptionsMenu").GetComponentsInChildren<Text>().Where(t => t.text.StartsWith("√")).Select(t => t.text)));

        BuyPannel panel = ui.Search("BuyPannel").GetComponent<BuyPannel>();
        // Take(1) limits this loop to at most one purchase; it buys nothing when every listed gun
        // is owned.
        foreach ((string name, GUNTYPE type, int price) gun in GunsForSale.Where(g => !User.availableGuns.Contains((int)g.type)).Take(1))
        {
            Offer(ui, panel, gun.name, (int)gun.type, gun.price);
            panel.BuyGun();
            Report(ui, panel);
        }
        Offer(ui, panel, "Mine", (int)ITEMTYPE.MINE_ITEM, 30);
        panel.BuyItem();
        Report(ui, panel);
        // PlasmaGun is offered at 2000, and Report shows the result either way.
        Offer(ui, panel, "PlasmaGun", (int)GUNTYPE.PLASMA_GUN, 2000);
        panel.BuyGun();
        Report(ui, panel);

        ui.GetComponent<MainMenuAvailableItems>().LoadAvailableLevels();
        Transform levels = ui.Search("Levels");
        Console.WriteLine("Levels: " + string.Join(" ", Enumerable.Range(0, levels.childCount).Select(i => levels.GetChild(i)).Select(l => l.name + (l.GetComponent<Selectable>().interactable ? "" : "(locked)"))));
        menu.loadLevel("Level1");
    }

    static void Offer(Transform ui, BuyPannel panel, string name, int type, int price)
    {
        // The panel is reactivated before each offer because Report takes an inactive panel to
        // mean the purchase went through.
        panel.gameObject.SetActive(true);
        panel.LoadGunName(name);
        panel.LoadGunPrice(price);
        panel.CheckIfAvailable(type);
        Console.WriteLine("Shop: " + name + ", " + TextOf(ui, "Price") + ", " + TextOf(ui, "Available"));
    }

    static void Report(Transform ui, BuyPannel panel)
    {
        // A panel still active after a purchase prints the buy button's text; an inactive one
        // counts as bought and prints the coins left.
        Console.WriteLine(panel.gameObject.activeSelf ? "  " + TextOf(ui, "BuyBt") : "  Bought, coins left: " + User.coins);
    }

    static void PlayLevel1()
    {
        EngineHost.Step();
        Transform menus = GameObject.FindGameObjectWithTag("InGameMenu").transform;
        Console.WriteLine("Level " + Application.loadedLevelName + ": " + TextOf(menus, "StoryText").Split('\n')[0]);
        Click(menus, "StartBt");
        Transform hud = GameObject.FindGameObjectWithTag("SceneContainer").transform;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        virtualJoystick move = hud.Search("MoovingJoystick").GetComponent<virtualJoystick>();
        virtualJoystick aim = hud.Search("ShootingJoystick").GetComponent<virtualJoystick>();
        EngineHost.Step();

        Walk(move, player, new Vector3(1, 0, 1), 10);
        Console.WriteLine("Robot moved to " + player.transform.position);
        EnemyBase enemy = UnityEngine.Object.FindObjectOfType<EnemyBase>();
        // Aims the shooting stick at the enemy each frame, giving up after 500 frames if it is
        // still alive.
        for (int frame = 0; frame < 500 && !enemy.m_isDead; frame++)
        {
            Vector3 d = enemy.transform.position - player.transform.position;
            Push(aim, d.x, d.z);
            EngineHost.Step();
        }
        // Releasing the stick ends the aim; the same release follows each stretch of walking.
        aim.OnPointerUp(new PointerEventData());
        Console.WriteLine("Enemy " + (enemy.m_isDead ? "destroyed" : "still standing") + ", health " + player.GetComponent<PlayerHealth>().currentHealth);
        EngineHost.Step(60);
        foreach (Coin coin in GameObject.FindGameObjectWithTag("runtime_generated").GetComponentsInChildren<Coin>())
        {
            // Each coin is chased for at most 200 frames, or until it deactivates when picked up.
            for (int frame = 0; frame < 200 && coin.gameObject.activeSelf; frame++)
            {
                Vector3 d = coin.transform.position - player.transform.position;
                Push(move, d.x, d.z);
                EngineHost.Step();
            }
        }
        move.OnPointerUp(new PointerEventData());
        Console.WriteLine("Coins picked up: " + SceneLevelController.mLevelStats.level_collectedCoins + ", HUD coins " + TextOf(hud, "coinsCounter"));

        Click(hud, "nextWeaponBt");
        Console.WriteLine("Weapon: " + TextOf(hud, "GunName"));
        Click(hud, "useItemBt");
        // Reports the mine count from availableItems, or 0 when there is no mine entry.
        Console.WriteLine("Item used, mines left: " + User.availableItems.Where(i => i.Key == (int)ITEMTYPE.MINE_ITEM).Select(i => i.Value).DefaultIfEmpty(0).First());

        Transform end = menus.Search("EndLevelMenu");
        // Steers toward the exit at (12, 0, 12) for at most 400 frames, stopping once EndLevelMenu
        // is active.
        for (int frame = 0; frame < 400 && !end.gameObject.activeSelf; frame++)
        {
            Vector3 d = new Vector3(12, 0, 12) - player.transform.position;
            Push(move, d.x, d.z);
            EngineHost.Step();
        }
        move.OnPointerUp(new PointerEventData());
        EngineHost.Step(300);
        // Stars are counted as the active ones among Star1 to Star3.
        Console.WriteLine("Level end: " + TextOf(end, "enemyKilledText") + ", " + TextOf(end, "coinsColectedText") + ", " + TextOf(end, "score")
            + ", stars " + Enumerable.Range(1, 3).Count(i => end.Search("Star" + i).gameObject.activeSelf) + ", bonus " + TextOf(menus, "bonusCoins"));
        Click(menus, "NextLevelBt");
        Console.WriteLine("Loaded " + Application.loadedLevelName + "; saved " + User.name + " with " + User.coins + " coins, guns: "
            + string.Join(", ", User.availableGuns.Select(g => (GUNTYPE)g)));
    }

    static void Walk(virtualJoystick stick, GameObject player, Vector3 direction, int frames)
    {
        Push(stick, direction.x, direction.z);
        EngineHost.Step(frames);
        stick.OnPointerUp(new PointerEventData());
    }

    /// <summary>Drags the stick's knob toward (x, z), as a finger on the screen would.</summary>
    static void Push(virtualJoystick stick, float x, float z)
    {
        Vector3 p = stick.transform.position;
        Vector2 dir = new Vector2(x, z);
        // Normalises the direction, with a floor of 0.001 on the length so a zero vector stays
        // zero instead of dividing by zero; (3, 4) becomes (0.6, 0.8).
        dir = dir / Math.Max(dir.magnitude, 0.001f);
        // The stick's position is its right-bottom pivot (x + 80, 40). Direction (0, 0) gives (x,
        // 120), the centre; (1, 0) gives (x + 80, 120), the right edge; so the knob is pushed by
        // up to 80 pixels.
        stick.OnDrag(new PointerEventData { position = new Vector2(p.x + (dir.x - 1) * 80, p.y + (dir.y + 1) * 80) });
    }

    static void Click(Transform root, string button)
    {
        // Invokes the button's listeners directly, without any pointer event.
        root.Search(button).GetComponent<Button>().onClick.Invoke();
    }

    static string TextOf(Transform root, string name)
    {
        // With true, inactive objects are searched too, and the object itself is checked before
        // its children, so a button yields its child "Text".
        return root.Search(name).GetComponentInChildren<Text>(true).text;
    }
}
