/*
 * Builds Level1 in code: a player robot at the origin with body, head and gun, a following camera
 * with zoom, a ground-sized touch trigger, and a HUD with status bar, weapon and item buttons and
 * two virtual sticks. It also adds an in-game menu root with pause, start, die and end menus, an
 * enemy instantiated from Resources, and checkpoint and exit triggers. Buttons get their listeners
 * here, bound to InGameUIController or InGameMenuManager methods. UI objects are placed by
 * absolute screen position after being parented.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Level1 (build index 2): the objects, names, tags, layers and references the level scripts look
/// up. The player starts at the origin; a stormtrooper waits at (5, 0, 5), the checkpoint is at
/// (8, 0, 8) and the exit at (12, 0, 12), all on the diagonal the sticks push along.
/// UI positions are screen positions (800 x 480).
/// </summary>
public static partial class Scenes
{
    public static void Level1()
    {
        GameObject Go(string name, Transform parent, params Type[] components)
        {
            // Objects get only the listed components, and with worldPositionStays false they keep
            // their default local placement under the parent.
            GameObject go = new GameObject(name, components);
            go.transform.SetParent(parent, false);
            return go;
        }

        //A UI element at a screen position, 100 x 40 unless sized.
        T Ui<T>(string name, Transform parent, float x, float y, float width = 100, float height = 40) where T : Component
        {
            T c = Go(name, parent, typeof(T)).GetComponent<T>();
            // The cast assumes the new object's transform is a RectTransform.
            RectTransform rect = (RectTransform)c.transform;
            // The position is set in world terms after parenting, so children sit at absolute
            // screen points, not offsets: GunName lands at (100, 460) inside a bar centred at
            // (400, 460).
            rect.position = new Vector3(x, y, 0);
            rect.sizeDelta = new Vector2(width, height);
            return c;
        }

        Button Btn(Transform parent, string name, float x, float y, UnityAction onClick)
        {
            Button b = Ui<Button>(name, parent, x, y);
            // A null handler adds no listener, which leaves NextLevelBt with none.
            if (onClick != null)
            {
                b.onClick.AddListener(onClick);
            }
            return b;
        }

        Transform Menu(Transform parent, string name, bool active)
        {
            // Each menu carries InGameMenu and starts active or inactive as the argument says.
            GameObject menu = Go(name, parent, typeof(RectTransform), typeof(InGameMenu));
            menu.SetActive(active);
            return menu.transform;
        }

        //A stick: 160 x 160 background image pivoted at its right-bottom corner (1, 0), centred at
        //(x, 120) with a 60 x 60 knob.
        void Stick(Transform parent, string tag, float x)
        {
            // Placed at (x + 80, 40) and then pivoted at the right-bottom corner, the 160 x 160
            // image spans x - 80 to x + 80 and 40 to 200, centred at (x, 120). MoovingJoystick at
            // x 100 covers 20 to 180.
            Image bg = Ui<Image>(tag, parent, x + 80, 40, 160, 160);
            bg.rectTransform.pivot = new Vector2(1, 0);
            // The tag is the same string as the name.
            bg.tag = tag;
            bg.gameObject.AddComponent<virtualJoystick>();
            Ui<Image>("knob", bg.transform, x, 120, 60, 60);
        }

        //A 2 x 4 x 2 trigger on the diagonal at (d, 0, d).
        void Trigger(string name, float d, Type script)
        {
            GameObject go = Go(name, null, typeof(BoxCollider), script);
            go.transform.position = new Vector3(d, 0, d);
            BoxCollider box = go.GetComponent<BoxCollider>();
            // The box covers d - 1 to d + 1 on x and z and -2 to 2 on y, so a player walking along
            // the diagonal passes through it.
            box.size = new Vector3(2, 4, 2);
            box.isTrigger = true;
        }

        GameObject player = Go("Player", null, typeof(Rigidbody), typeof(AudioSource));
        player.tag = "Player";
        // The player is on layer 9, and TouchMask on layer 8.
        player.layer = 9;
        player.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        Transform body = Go("roboteka_body", player.transform, typeof(Animator)).transform;
        foreach (string wheel in new[] { "Cylinder001", "Cylinder002" })
        {
            // Each wheel renderer gets two fresh materials.
            Go(wheel, body, typeof(Renderer)).GetComponent<Renderer>().materials = new[] { new Material(), new Material() };
        }
        Transform head = Go("Head", player.transform, typeof(AudioSource)).transform;
        head.localPosition = new Vector3(0, 1, 0);
        // The gun sits 0.3 ahead of Head, which is 1 above the player's origin.
        Go("gun", head, typeof(LineRenderer)).transform.localPosition = new Vector3(0, 0, 0.3f);
        Go("Guns", head);
        Go("roboteka_head", head, typeof(Animator));
        Go("Quad", player.transform);
        // PlayerMovement and PlayerShooting get the body and head transforms directly instead of
        // finding them.
        player.AddComponent<PlayerMovement>().playerBody = body;
        player.AddComponent<PlayerShooting>().playerHead = head;
        player.AddComponent<PlayerHealth>();

        GameObject cam = Go("Main Camera", null, typeof(Camera), typeof(CameraFollow));
        cam.tag = "MainCamera";
        // CameraFollow records its offset at Start; with the player at the origin, that offset is
        // (0, 12, -8).
        cam.transform.position = new Vector3(0, 12, -8);
        cam.transform.LookAt(Vector3.zero);
        zoomOutCamera zoom = cam.AddComponent<zoomOutCamera>();
        zoom.maxZoomDistance = 70;
        zoom.minZoomDistance = 60;
        zoom.distanceToZoomOut = 10;

        GameObject touchMask = Go("TouchMask", null, typeof(BoxCollider));
        touchMask.tag = "TouchMaskTag";
        touchMask.layer = 8;
        BoxCollider ground = touchMask.GetComponent<BoxCollider>();
        ground.size = new Vector3(100, 0.2f, 100);
        // Height 0.2 centred at -0.1 puts the trigger's top face exactly at y = 0, the ground the
        // player stands on.
        ground.center = new Vector3(0, -0.1f, 0);
        ground.isTrigger = true;
        // An empty root tagged runtime_generated; Program later looks for Coin components under it
        // by this tag.
        Go("runtime_generated", null).tag = "runtime_generated";

        GameObject container = Go("SceneContainer", null);
        container.tag = "SceneContainer";
        GameObject hud = Go("HUDCanvas", container.transform, typeof(RectTransform));
        InGameUIController ui = hud.AddComponent<InGameUIController>();
        // The 800 x 40 bar centred at (400, 460) spans the full width and the top 40 pixels of the
        // 800 x 480 screen.
        Transform bar = Ui<Image>("status_line_bg", hud.transform, 400, 460, 800, 40).transform;
        Ui<Text>("GunName", bar, 100, 460);
        Transform ammo = Go("GunAmmo", Go("ammoGroup", bar, typeof(RectTransform)).transform, typeof(RectTransform)).transform;
        for (int i = 1; i <= 5; i++)
        {
            // Five ammo images at x 200, 220, 240, 260 and 280, each with a LayoutElement.
            Ui<Image>("ammo" + i, ammo, 180 + i * 20, 460).gameObject.AddComponent<LayoutElement>();
        }
        Ui<Text>("gameTime", bar, 400, 460);
        Ui<Text>("coinsCounter", bar, 600, 460);
        Btn(hud.transform, "prevWeaponBt", 50, 20, ui.prevPlayerWeapon);
        Btn(hud.transform, "nextWeaponBt", 150, 20, ui.nextPlayerWeapon);
        Transform items = Go("ActiveItem", hud.transform, typeof(RectTransform)).transform;
        Btn(items, "useItemBt", 400, 20, ui.useItem);
        // The four item images share the spot (400, 20), and each holds a Text named ItemNumber.
        foreach (string item in new[] { "empty", "mine", "speed", "pulse" })
        {
            Ui<Text>("ItemNumber", Ui<Image>(item, items, 400, 20).transform, 420, 20);
        }
        Btn(hud.transform, "prevItemBt", 340, 20, ui.prevPlayerItem);
        Btn(hud.transform, "nextItemBt", 460, 20, ui.nextPlayerItem);
        Stick(hud.transform, "MoovingJoystick", 100);
        Stick(hud.transform, "ShootingJoystick", 700);
        // The health slider starts full at 100 of 100 and carries the "HealtImage" tag.
        Slider health = Ui<Slider>("HealthSlider", hud.transform, 100, 420);
        health.maxValue = 100;
        health.value = 100;
        health.tag = "HealtImage";
        // The damage image and its Oil child cover the whole 800 x 480 screen.
        Image damage = Ui<Image>("DamageImage", hud.transform, 400, 240, 800, 480);
        damage.tag = "DamageImage";
        Ui<Image>("Oil", damage.transform, 400, 240, 800, 480);
        hud.AddComponent<TouchManager>();
        Ui<Text>("messageText", Go("messageBox", container.transform, typeof(RectTransform), typeof(messageBox)).transform, 400, 300);

        GameObject menus = Go("InGameMenu", null, typeof(RectTransform));
        menus.tag = "InGameMenu";
        InGameMenuManager manager = menus.AddComponent<InGameMenuManager>();
        Ui<Text>("loadingText", menus.transform, 400, 240);
        // The lambda captures pause, so Resume closes that same menu through the manager.
        Transform pause = Menu(menus.transform, "PauseMenu", false);
        Btn(pause, "ResumeBt", 400, 300, () => manager.CloseMenu(pause));
        Btn(pause, "RestartBt", 400, 240, manager.restartLevel);
        Btn(pause, "ExitBt", 400, 180, manager.ExitToMainMenu);
        // PauseBt lives on the HUD, but it opens a menu under InGameMenu.
        Btn(hud.transform, "PauseBt", 760, 460, () => manager.OpenMenu(pause));
        Transform start = Menu(menus.transform, "StartLevelMenu", false);
        start.gameObject.AddComponent<StartLevelMenu>();
        Ui<Image>("ArtImage", start, 200, 240);
        Ui<Text>("StoryText", start, 500, 240);
        Btn(start, "StartBt", 400, 60, () => manager.CloseMenu(start));
        Transform die = Menu(menus.transform, "DieMenu", false);
        Ui<Text>("ContinueTextBt", Btn(die, "Continue", 400, 300, manager.continueLevel).transform, 400, 300);
        Btn(die, "DieRestartBt", 400, 240, manager.restartLevel);
        // EndLevelMenu is the only menu built active, and it alone carries its own tag.
        Transform end = Menu(menus.transform, "EndLevelMenu", true);
        end.tag = "EndLevelMenu";
        foreach (string text in new[] { "completedTimeText", "enemyKilledText", "coinsColectedText", "score" })
        {
            Ui<Text>(text, end, 400, 240);
        }
        for (int i = 1; i <= 3; i++)
        {
            // The three stars sit at x 350, 400 and 450.
            Ui<Image>("Star" + i, end, 300 + i * 50, 380);
        }
        Btn(end, "NextLevelBt", 400, 60, null);
        Ui<Text>("bonusCoins", menus.transform, 400, 120);
        // SceneLevelController is added last, after every menu and text it sits beside exists.
        menus.AddComponent<SceneLevelController>();

        // The enemy comes from a Resources prefab rather than being built here; the cast needs
        // Instantiate to return a GameObject.
        GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/enemy/meleEnemy1_container"));
        enemy.name = "Enemy";
        enemy.transform.position = new Vector3(5, 0, 5);
        // The checkpoint and exit are plain triggers carrying the checkPoint and endLevel scripts.
        Trigger("CheckPoint", 8, typeof(checkPoint));
        Trigger("Exit", 12, typeof(endLevel));
    }
}
