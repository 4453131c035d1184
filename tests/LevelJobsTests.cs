/*
 * Plays Level1 and hand-built scenes frame by frame and checks what the game does with them. The
 * profile, control layout and guns are set before the level loads, and the level is started by
 * invoking the StartBt click. Input arrives as simulated touches, pointer events on the virtual
 * sticks, key states and axis values, each applied before an EngineHost.Step. Helpers look up HUD
 * and menu objects by tag and name on every call, so they see the current scene, and they build
 * enemies, doors and paths that no prefab supplies. Static game state is read directly, such as
 * the joystick finger, PlayerShooting's touch id and gun list, and
 * SceneLevelController.mLevelStats. Most tests end by requiring EngineHost.Errors to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelJobsTests : GameTest
{
    public LevelJobsTests()
    {
        // Joystick.fingerID is static and survives from one test to the next, and the base
        // constructor does not reset it; -1 means no finger owns the old-style joystick, which is
        // also what the finger test sets before ending its touch.
        Joystick.fingerID = -1;
    }

    /// <summary>
    /// Read through Persistence on each access, so it follows whichever profile is current,
    /// including after Play calls Persistence.Load.
    /// </summary>
    static Character User { get { return Persistence.currentProfiles.user; } }

    /// <summary>
    /// Looked up by tag on every access, so it gives null once no tagged player is in the loaded
    /// scene.
    /// </summary>
    static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

    /// <summary>
    /// The profile must be loaded and edited before LoadLevel, because the level reads the control
    /// configuration and guns as it starts. Configuration 0 shows the shooting stick and 1 hides
    /// it, as the tap test checks. The guns are appended as ints to those the profile already
    /// holds, and the laser is present even when none are passed. One Step lets the scene start;
    /// the StartBt click then closes the story menu, which puts timeScale back to 1.
    /// </summary>
    static void Play(int configuration, params GUNTYPE[] guns)
    {
        Persistence.Load();
        User.optionsConfiguration = configuration;
        User.availableGuns.AddRange(guns.Select(g => (int)g));
        Application.LoadLevel("Level1");
        EngineHost.Step();
        Click("StartBt");
    }

    /// <summary>
    /// The in-game menu is searched first and the scene container second, so a name found in both
    /// resolves to the menu. onClick is invoked directly, so the button's enabled and interactable
    /// flags are not consulted. A name found in neither gives a NullReferenceException.
    /// </summary>
    static void Click(string name)
    {
        (Menu(name) ?? GameObject.FindGameObjectWithTag("SceneContainer").transform.Search(name)).GetComponent<Button>().onClick.Invoke();
    }

    static Transform Menu(string name)
    {
        return GameObject.FindGameObjectWithTag("InGameMenu").transform.Search(name);
    }

    static T Hud<T>(string name)
    {
        return GameObject.FindGameObjectWithTag("SceneContainer").transform.Search(name).GetComponent<T>();
    }

    /// <summary>
    /// Sends only a pointer-down, with no drag or release, at an offset of 80 pixels per unit from
    /// the stick's transform position. For example, Push(stick, 1, 0) presses at (p.x, p.y + 80)
    /// and Push(stick, 1, 1) at (p.x, p.y + 160).
    /// </summary>
    static void Push(virtualJoystick stick, float x, float z)
    {
        Vector3 p = stick.transform.position;
        stick.OnPointerDown(new PointerEventData { position = new Vector2(p.x + (x - 1) * 80, p.y + (z + 1) * 80) });
    }

    // The scene's stormtrooper, held still in front of the player with plenty of health.
    static Stormtrooper Target(float z)
    {
        // Takes whichever Stormtrooper is found first. The large health means damage is read as
        // 10000 minus the health left: 9970 after one laser hit, for instance.
        Stormtrooper s = Object.FindObjectOfType<Stormtrooper>();
        s.m_moveType = EnemyBase.MOVETYPE.static_enemy;
        s.transform.position = new Vector3(0, 0, z);
        s.m_currentHealth = 10000;
        return s;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Euclidean distance within 0.01, with both vectors printed on failure.
        Assert.True((expected - actual).magnitude < 0.01f, expected + " is not " + actual);
    }

    // Keeps the enemy at (0, 0, z) for each of the frames, so only its distance to the player counts.
    static void Hold(EnemyBase enemy, float z, int frames = 1)
    {
        // The position is set before each frame, so whatever the enemy does to itself during the
        // last frame is still visible after Hold returns.
        for (int i = 0; i < frames; i++)
        {
            enemy.transform.position = new Vector3(0, 0, z);
            EngineHost.Step();
        }
    }

    static int ActiveCoins()
    {
        Transform group = GameObject.FindGameObjectWithTag("runtime_generated").transform;
        // Only direct children that are active themselves are counted. Pooled coins that are still
        // inactive count as zero, which is how the tests tell when a death has released its three
        // coins.
        return Enumerable.Range(0, group.childCount).Count(i => group.GetChild(i).gameObject.activeSelf);
    }

    static GameObject Child(GameObject parent, string name, params System.Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // Passing false for worldPositionStays puts the child at the parent's origin, so a
        // position given later is local to the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // An enemy that no prefab holds: a shootable body at (0, 0, z) with "mesh", "HitParticle" and the named particle
    // children; setup adds the rest before it wakes.
    static T Enemy<T>(float z, System.Action<T> setup, params string[] particles) where T : EnemyBase
    {
        // Assigned inside the Build callback and returned afterwards, so the result is non-null
        // only because Build runs the action before returning.
        T enemy = null;
        EngineHost.Build(() =>
        {
            GameObject go = new GameObject(typeof(T).Name, typeof(AudioSource), typeof(CapsuleCollider));
            go.layer = 9;
            // Kinematic, so physics does not push the body, and only Hold and the enemy's own code
            // move it.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.transform.position = new Vector3(0, 0, z);
            // Added before any particle child, so "mesh" is always the first child.
            Child(go, "mesh", typeof(Animator));
            // HitParticle is appended after the named particles, so it is always the last child.
            foreach (string name in particles.Append("HitParticle"))
            {
                Child(go, name, typeof(ParticleSystem));
            }
            enemy = go.AddComponent<T>();
            // Runs after AddComponent but still inside Build, so fields such as endLevelDoor or a
            // parent are in place before the enemy starts.
            setup?.Invoke(enemy);
        });
        return enemy;
    }

    // Follows a path of eight points that are the object itself, so it never moves.
    static PathFollower Path(Component owner)
    {
        PathFollower path = owner.gameObject.AddComponent<PathFollower>();
        // Eight entries that all point at the owner's own transform, so any index the follower
        // moves to, such as 5 or 7 in the door test, lands on the owner.
        path.path = Enumerable.Repeat(owner.transform, 8).ToArray();
        return path;
    }

    static Door LockedDoor()
    {
        GameObject go = new GameObject("Door", typeof(AudioSource));
        foreach (string name in new[] { "doorMesh1", "doorMesh2" })
        {
            // Each door half gets a path pointing at itself, so opening the door moves neither
            // mesh.
            Path(Child(go, name).transform);
        }
        Door door = go.AddComponent<Door>();
        // Set after AddComponent, and the door tests read it back to see whether a boss death
        // opened it.
        door.isLoked = true;
        return door;
    }

    static bool Playing(Component enemy, string particles)
    {
        // Searches by name and throws if the child is missing, so every name passed must be one of
        // the particles given to Enemy.
        return enemy.transform.Search(particles).GetComponent<ParticleSystem>().isPlaying;
    }

    static Touch Finger(int id, float x, float y, TouchPhase phase = TouchPhase.Began)
    {
        // Touches default to Began, the phase a finger has on the frame it lands.
        return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
    }

    [Fact]
    public void LevelOpensOnTheStoryAndPausesFromTheHud()
    {
        Persistence.Load();
        Application.LoadLevel("Level1");
        // Eleven frames leave the story menu still opening, at a scale between 1 and 1.11, while
        // the game stays paused at timeScale 0.
        EngineHost.Step(11);
        Transform start = Menu("StartLevelMenu");
        Assert.True(start.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.InRange(start.localScale.x, 1f, 1.11f);
        Assert.StartsWith("Episode 1:ONE HOPE\n", start.Search("StoryText").GetComponent<Text>().text);
        Assert.NotNull(start.Search("ArtImage").GetComponent<Image>().sprite);
        // Both counters start at zero for a fresh level.
        Assert.Equal(0, SceneLevelController.mLevelStats.enemyKilled + SceneLevelController.mLevelStats.level_collectedCoins);

        Click("StartBt");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(start.gameObject.activeSelf);
        Click("PauseBt");
        Transform pause = Menu("PauseMenu");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.gameObject.activeSelf && pause.GetComponent<InGameMenu>().openMenu);
        // The pause menu grows from a small scale even though timeScale is 0, so its animation
        // keeps running while the game is paused.
        EngineHost.Step(3);
        Assert.InRange(pause.localScale.x, 0.29f, 0.31f);
        Click("ResumeBt");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StoryFollowsTheEpisode()
    {
        string[] titles = { "ONE HOPE", "FIRST ENCOUNTER", "WEEK SPOTS", "STRANGE SOUNDS", "MILITARY BASE", "LAST BARICADE", "NEW STRATEGY", "ALMOST THERE", "ENEMY HIVE", "FINAL BATTLE" };
        Persistence.Load();
        // Episodes 0 to 10 load levels 1 to 11. Episode 0 leaves the text that was set by hand and
        // gets no art; episode n shows "Episode n:" plus titles[n - 1] on its first line, together
        // with a sprite.
        for (int episode = 0; episode <= 10; episode++)
        {
            Application.LoadLevel(episode + 1);
            GameObject screen = new GameObject("Story");
            Image art = new GameObject("ArtImage", typeof(Image)).GetComponent<Image>();
            Text story = new GameObject("StoryText", typeof(Text)).GetComponent<Text>();
            story.text = "as set";
            art.transform.SetParent(screen.transform);
            story.transform.SetParent(screen.transform);
            // Added after both named children exist, since the menu looks them up when it starts
            // on the next Step.
            screen.AddComponent<StartLevelMenu>();
            Assert.Equal(0f, Time.timeScale);
            EngineHost.Step();
            Assert.Equal(episode == 0 ? "as set" : "Episode " + episode + ":" + titles[episode - 1], story.text.Split('\n')[0]);
            Assert.Equal(episode > 0, art.sprite != null);
        }
    }

    [Fact]
    public void BackKeyPausesOnlyDuringPlayAndMenusRestartOrLeave()
    {
        Persistence.Load();
        Application.platform = RuntimePlatform.Android;
        // The key is held through loading and the first two frames, and the pause menu stays
        // hidden because the level has not started yet.
        Input.SetKey(KeyCode.Escape, true);
        Application.LoadLevel("Level1");
        EngineHost.Step(2);
        // References are kept to the live menus. After RestartBt the old scene is destroyed, and
        // pause then compares equal to null through Unity's overloaded ==.
        Transform pause = Menu("PauseMenu"), die = Menu("DieMenu");
        Assert.False(pause.gameObject.activeSelf);
        Click("StartBt");
        PressBack();
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // A back key still held after Resume does not pause again.
        Click("ResumeBt");
        EngineHost.Step();
        Assert.False(pause.gameObject.activeSelf);
        InGameMenuManager manager = Object.FindObjectOfType<InGameMenuManager>();
        // The die menu shows "Continue? n" from the profile's continueItems. With 0 left, the
        // button is disabled after the next frame.
        User.continueItems = 2;
        manager.OpenMenu(die);
        PressBack();
        Assert.False(pause.gameObject.activeSelf);
        Transform next = die.Search("Continue");
        Assert.Equal("Continue? 2", next.GetComponentInChildren<Text>().text);
        Assert.True(next.GetComponent<Button>().enabled);
        User.continueItems = 0;
        EngineHost.Step();
        Assert.False(next.GetComponent<Button>().enabled);
        manager.CloseMenu(die);
        // On a desktop platform the back key does not pause, and the game stays at timeScale 1.
        Application.platform = RuntimePlatform.LinuxPlayer;
        PressBack();
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Click("RestartBt");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.True(pause == null);
        Assert.True(Menu("StartLevelMenu").gameObject.activeSelf);
        Click("ExitBt");
        Assert.Equal("GameMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        // A level whose menus hold no die menu pauses as well.
        EngineHost.RegisterScene("NoDieMenu", () => { Scenes.Level1(); Menu("DieMenu").SetParent(null); });
        Application.platform = RuntimePlatform.Android;
        Application.LoadLevel("NoDieMenu");
        Click("StartBt");
        PressBack();
        Assert.True(Menu("PauseMenu").gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    static void PressBack()
    {
        // Releasing and pressing again within one frame gives the game a fresh key-down. A key
        // held across frames does not re-trigger, as the Resume step above shows.
        Input.SetKey(KeyCode.Escape, false);
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Step();
    }

    [Fact]
    public void PlayerDrivesByStickOrKeysAndBoosts()
    {
        Play(0);
        // The scene's enemies are switched off, so nothing pushes or damages the player.
        GameObject.Find("Enemy").SetActive(false);
        Transform p = Player.transform;
        virtualJoystick stick = Hud<virtualJoystick>("MoovingJoystick");
        // The stick is centred at (100, 120): a finger there is its own and leaves the robot standing.
        Input.SetTouches(Finger(1, 100, 120));
        // Both the touch and the pointer-down sit on the stick's centre, so finger 1 is claimed
        // but the deflection is zero and the robot stays at the origin.
        stick.OnPointerDown(new PointerEventData { position = new Vector2(100, 120) });
        EngineHost.Step(10);
        Assert.Equal(1, stick.fingerID);
        Near(Vector3.zero, p.position);
        stick.OnDrag(new PointerEventData { position = new Vector2(180, 120) });
        Input.SetAxis("Horizontal", -1);
        // Fifty frames take the robot from x = 0 to x = 8, which is 0.16 per frame to the right.
        // The drag is 80 pixels right while the Horizontal axis points left.
        EngineHost.Step(50);
        Near(new Vector3(8, 0, 0), p.position);
        Assert.True(p.Search("roboteka_body").GetComponent<Animator>().GetBool("IsWalking"));
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        stick.OnPointerUp(null);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", -1);
        // With the stick released, 25 frames on the Vertical axis move z from 0 to -4, the same
        // 0.16 per frame.
        EngineHost.Step(25);
        Near(new Vector3(8, 0, -4), p.position);
        Input.SetAxis("Vertical", 0);
        EngineHost.Step();
        Assert.False(p.Search("roboteka_head").GetComponent<Animator>().GetBool("IsWalking"));
        Assert.False(Player.GetComponent<AudioSource>().isPlaying);

        Push(stick, 1, 0);
        Time.timeScale = 0;
        // While the game is paused the stick reports no deflection, even though it is pressed.
        Assert.Equal(0f, stick.Horizontal());
        Time.timeScale = 1;
        Player.GetComponent<PlayerMovement>().boostTimer = 0.35f;
        Material wheel = p.Search("Cylinder002").GetComponent<Renderer>().materials[1];
        EngineHost.Step(4);
        // Starting from x = 8, four boosted frames add 1.6 (0.4 each) and the wheel material turns
        // red. The fifth frame adds the normal 0.16, to 9.76, and the wheel is grey again.
        Assert.Equal(9.6f, p.position.x, 3);
        Assert.Equal(Color.red, wheel.color);
        EngineHost.Step();
        Assert.Equal(9.76f, p.position.x, 3);
        Assert.Equal(Color.gray, wheel.color);
        EngineHost.Build(() => new GameObject("crate", typeof(Rigidbody), typeof(BoxCollider)).transform.position = p.position);
        EngineHost.Step();
        float x = p.position.x;
        EngineHost.Step();
        // With a rigidbody crate dropped on the player, the next frame advances only 0.12 instead
        // of 0.16.
        Assert.Equal(x + 0.12f, p.position.x, 3);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EachFingerBelongsToOneOwnerUntilItLifts()
    {
        Play(0);
        virtualJoystick move = Hud<virtualJoystick>("MoovingJoystick"), shoot = Hud<virtualJoystick>("ShootingJoystick");
        // Finger 1 is on the move stick's centre and finger 2 on the shooting stick. Fingers 3 and
        // 4 claim nothing, and neither does finger 5, which lands beside the move stick after
        // finger 1 already owns it.
        Input.SetTouches(Finger(1, 100, 120), Finger(2, 700, 120), Finger(3, 400, 460), Finger(4, 400, 240), Finger(5, 110, 130));
        EngineHost.Step();
        Assert.Equal(1, move.fingerID);
        Assert.Equal(2, shoot.fingerID);
        Assert.Equal(-1, PlayerShooting.shootTuchId);
        // Ending finger 1 frees the move stick, while finger 2, which only moved, keeps the
        // shooting stick.
        Input.SetTouches(Finger(1, 100, 120, TouchPhase.Ended), Finger(2, 700, 120, TouchPhase.Moved));
        EngineHost.Step();
        Assert.Equal(-1, move.fingerID);
        Assert.Equal(2, shoot.fingerID);
        Input.SetTouches(Finger(6, 100, 120));
        Time.timeScale = 0;
        // A new finger is not claimed while timeScale is 0; the same touch is taken on the first
        // frame after unpausing.
        EngineHost.Step();
        Assert.Equal(-1, move.fingerID);
        Time.timeScale = 1;
        EngineHost.Step();
        Assert.Equal(6, move.fingerID);

        Joystick old = null;
        EngineHost.Build(() =>
        {
            old = new GameObject("Joystick", typeof(RectTransform)).AddComponent<Joystick>();
            old.backgroundImage = new GameObject("bg", typeof(Image)).transform;
            old.buttonImage = new GameObject("knob", typeof(Image)).transform;
            ((RectTransform)old.buttonImage).sizeDelta = new Vector2(40, 40);
        });
        // The old-style joystick is driven through its static finger id and phase triggers, not
        // through Input's touch phases.
        Joystick.fingerID = 6;
        Joystick.touchPhaseStartedTrigger = true;
        Input.SetTouches(Finger(6, 300, 200, TouchPhase.Moved));
        // The first frame after the start trigger places the background under the finger at (300,
        // 200). A 20-pixel move then reads as m_Joy_pos_X = 20.
        EngineHost.Step();
        Input.SetTouches(Finger(6, 320, 200, TouchPhase.Moved));
        EngineHost.Step();
        Assert.Equal(20f, Joystick.m_Joy_pos_X);
        Near(new Vector3(300, 200, 0), old.backgroundImage.localPosition);
        Input.SetTouches(Finger(6, 400, 200, TouchPhase.Moved));
        EngineHost.Step();
        // Here the finger is 100 pixels right of the background, and the background is pulled
        // along to x = 380, 20 short of the finger.
        Near(new Vector3(380, 200, 0), old.backgroundImage.localPosition);
        Joystick.fingerID = -1;
        Joystick.touchPhaseEndedTrigger = true;
        EngineHost.Step();
        Assert.Equal(0f, Joystick.m_Joy_pos_X);
        // The end trigger zeroes the reading and puts the knob at (150, 150).
        Near(new Vector3(150, 150, 0), old.buttonImage.localPosition);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ShootingStickFiresTheLaserAtItsRate()
    {
        Play(0);
        Push(Hud<virtualJoystick>("ShootingJoystick"), 1, 1);
        EngineHost.Step(20);
        Stormtrooper enemy = Object.FindObjectOfType<Stormtrooper>();
        // Twenty frames hold one laser hit of 30 damage. Each further 20 frames takes another 30
        // (50 to 20 to dead), so the kill is counted once.
        Assert.Equal(50, enemy.m_currentHealth);
        Assert.Equal(45f, Player.transform.Search("Head").eulerAngles.y, 1);
        Vector3 hit = Player.transform.Search("gun").GetComponent<LineRenderer>().GetPosition(1);
        // A (1, 1) push aims the head at 45 degrees, so the beam's end point has equal x and z, 3
        // to 4.5 units out. The (1, 0) push below turns it to 90 degrees.
        Assert.Equal(hit.x, hit.z, 2);
        Assert.InRange(hit.x, 3f, 4.5f);
        EngineHost.Step(20);
        Assert.Equal(20, enemy.m_currentHealth);
        EngineHost.Step(20);
        Assert.True(enemy.m_isDead);
        Assert.Equal(1, SceneLevelController.mLevelStats.enemyKilled);
        Assert.Equal("LaserGun", Hud<Text>("GunName").text);
        // The laser has no ammunition, so its ammo group is hidden. The coin counter shows the
        // profile's 500 coins.
        Assert.False(Hud<Transform>("ammoGroup").gameObject.activeSelf);
        Assert.StartsWith("00:01:", Hud<Text>("gameTime").text);
        Assert.Equal("500", Hud<Text>("coinsCounter").text);
        Push(Hud<virtualJoystick>("ShootingJoystick"), 1, 0);
        EngineHost.Step();
        Assert.Equal(90f, Player.transform.Search("Head").eulerAngles.y, 1);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EachGunDealsItsDamageOncePerRate()
    {
        Play(0, GUNTYPE.ROKET_GUN, GUNTYPE.FLAMETHROWER_GUN, GUNTYPE.GATLING_GUN, GUNTYPE.PLASMA_GUN, GUNTYPE.SHOOT_GUN, GUNTYPE.DISK_GUN);
        EngineHost.Step();
        Stormtrooper target = Target(4);
        Transform head = Player.transform.Search("Head");
        List<GunBase> guns = PlayerShooting.m_attachedGuns;
        int Hit(GunBase gun)
        {
            int health = target.m_currentHealth;
            head.rotation = Quaternion.identity;
            // Setting the counter to the rate makes the first Shoot ready to fire. The second
            // Shoot in the same frame must add no damage, so each value below is a single shot.
            gun.counterBetweenAttacks = gun.m_AttackRate;
            gun.Shoot();
            gun.Shoot();
            // The flamethrower and shotgun hit through particle collisions, which the test sends
            // by hand to the target. The other guns' shots get 30 frames to reach the target 4
            // units ahead.
            Transform particles = gun.m_gunMesh.Search("flame_effect") ?? gun.m_gunMesh.Search("gunHitEffect");
            if (gun is FlamethrowerGun || gun is ShootGun)
            {
                Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
                particles.SendMessage("OnParticleCollision", target.gameObject);
            }
            EngineHost.Step(30);
            return health - target.m_currentHealth;
        }
        Assert.Equal(new[] { "LaserGun", "RocketGun", "Flamethrower", "GatlingGun", "PlasmaGun", "ShootGun", "DiskGun" }, guns.Select(g => g.gunName));
        // Damage follows the order of m_attachedGuns, the laser first and then the guns as Play
        // added them: laser 30, rocket 100, flamethrower 2, gatling 10, plasma 20, shotgun 20,
        // disk 50.
        Assert.Equal(new[] { 30, 100, 2, 10, 20, 20, 50 }, guns.Select(Hit));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RocketPoolRunsDryAndRefillsWhileTheHudCountsRounds()
    {
        Play(0, GUNTYPE.ROKET_GUN, GUNTYPE.DISK_GUN);
        GameObject.Find("Enemy").SetActive(false);
        InGameUIController hud = Hud<InGameUIController>("HUDCanvas");
        Image[] icons = Hud<Transform>("GunAmmo").GetComponentsInChildren<Image>(true);
        int Shown()
        {
            return icons.Count(i => i.gameObject.activeInHierarchy);
        }
        hud.nextPlayerWeapon();
        RocketGun rocket = (RocketGun)PlayerShooting.m_attachedGuns[1];
        Assert.Equal("RocketGun", Hud<Text>("GunName").text);
        // Three rocket icons, each 23 wide, and only the selected gun's mesh is active.
        Assert.Equal(3, Shown());
        Assert.Equal(23f, icons[0].GetComponent<LayoutElement>().preferredWidth);
        Assert.True(rocket.m_gunMesh.gameObject.activeSelf);
        Assert.False(PlayerShooting.m_attachedGuns[0].m_gunMesh.gameObject.activeSelf);
        for (int i = 0; i < 4; i++)
        {
            // Resetting the counter makes every call ready to fire, but the pool holds three
            // rockets. The fourth call finds it empty, fires nothing and leaves the counter at 1.
            rocket.counterBetweenAttacks = 1;
            rocket.Shoot();
        }
        Assert.Equal(0, rocket.m_ammoDataPool.ammoLeft);
        Assert.Equal(1f, rocket.counterBetweenAttacks);
        Assert.Equal(0, Shown());
        // The empty pool shows no icons for at least 190 frames and is back to three rockets by
        // 205.
        EngineHost.Step(190);
        Assert.Equal(0, Shown());
        EngineHost.Step(15);
        Assert.Equal(3, rocket.m_ammoDataPool.ammoLeft);
        Assert.Equal(3, Shown());

        hud.nextPlayerWeapon();
        // The disk gun shows five icons, each at least 13 wide.
        Assert.Equal(5, Shown());
        Assert.Equal(13f, icons[4].GetComponent<LayoutElement>().minWidth);
        // Selection wraps both ways: next from the last gun gives the laser, with no icons, and
        // previous from the laser gives the disk gun.
        hud.nextPlayerWeapon();
        Assert.Equal("LaserGun", Hud<Text>("GunName").text);
        Assert.Equal(0, Shown());
        hud.prevPlayerWeapon();
        Assert.Equal("DiskGun", Hud<Text>("GunName").text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TapShootsWhereTheFingerTouches()
    {
        Play(1);
        Assert.False(Hud<Transform>("ShootingJoystick").gameObject.activeSelf);
        Stormtrooper target = Target(6);
        // Touches at y = 460 and y = 20 do not become the shooting touch.
        Input.SetTouches(Finger(3, 400, 460), Finger(4, 400, 20));
        EngineHost.Step();
        Assert.Equal(-1, PlayerShooting.shootTuchId);
        Input.SetTouches(Finger(7, 400, 400));
        EngineHost.Step();
        Input.SetTouches(Finger(7, 400, 400, TouchPhase.Stationary));
        // Finger 7 lands on one frame and is held for twenty. It becomes the shooting touch, its
        // ground point sits at y = 0 and z between 8 and 10, and the target at z = 6 takes one
        // laser hit, 10000 to 9970.
        EngineHost.Step(20);
        Assert.Equal(7, PlayerShooting.shootTuchId);
        Assert.Equal(0f, PlayerShooting.hitTouchPoint.y, 2);
        Assert.InRange(PlayerShooting.hitTouchPoint.z, 8f, 10f);
        Assert.Equal(9970, target.m_currentHealth);
        Input.SetTouches(Finger(7, 400, 400, TouchPhase.Ended));
        EngineHost.Step();
        Assert.Equal(-1, PlayerShooting.shootTuchId);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ItemButtonPlacesAMineThatBlowsUpAnEnemyAndAPulse()
    {
        User.availableItems.Add(new KeyValuePair<int, int>(107, 2));
        User.availableItems.Add(new KeyValuePair<int, int>(109, 1));
        Play(0);
        Stormtrooper enemy = Object.FindObjectOfType<Stormtrooper>();
        enemy.m_moveType = EnemyBase.MOVETYPE.static_enemy;
        enemy.transform.position = new Vector3(0.9f, 0, 1);
        Click("useItemBt");
        GameObject mine = GameObject.Find("playerMineItem(Clone)");
        // The mine appears 1.5 above the player's spot at z = 1, close to the enemy at (0.9, 0,
        // 1), and the HUD count drops from 2 to 1.
        Near(new Vector3(0, 1.5f, 1), mine.transform.position);
        Assert.Equal("1", Hud<Transform>("mine").Search("ItemNumber").GetComponent<Text>().text);
        EngineHost.Step(70);
        // Within 70 frames the blast takes the enemy's health to 30, and the mine object is gone
        // by frame 120.
        Assert.Equal(30, enemy.m_currentHealth);
        EngineHost.Step(50);
        Assert.True(mine == null);

        Click("nextItemBt");
        Click("useItemBt");
        GameObject pulse = GameObject.Find("pulseItem(Clone)");
        Assert.True(pulse.transform.Search("wave2").GetComponent<ParticleSystem>().isPlaying);
        // A hit by the pulse's first wave takes a further 20, from 30 to 10.
        pulse.transform.Search("wave1").SendMessage("OnParticleCollision", enemy.gameObject);
        Assert.Equal(10, enemy.m_currentHealth);
        Assert.True(Hud<Transform>("mine").gameObject.activeSelf);
        EngineHost.Step(150);
        Assert.True(pulse == null);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UsingTheLastOfAnItemRemovesItAndMovesTheSelection()
    {
        User.availableItems.Add(new KeyValuePair<int, int>(108, 1));
        User.availableItems.Add(new KeyValuePair<int, int>(109, 2));
        User.availableItems.Add(new KeyValuePair<int, int>(107, 1));
        Play(0);
        InGameUIController hud = Hud<InGameUIController>("HUDCanvas");
        string Slot()
        {
            Transform slots = Hud<Transform>("ActiveItem");
            // Child 0 of ActiveItem is skipped, and exactly one of the other slots must be active,
            // otherwise Single throws. The result is the slot's name plus its count, for example
            // "pulse 2".
            Transform shown = Enumerable.Range(1, slots.childCount - 1).Select(slots.GetChild).Single(t => t.gameObject.activeSelf);
            return shown.name + " " + shown.Search("ItemNumber").GetComponent<Text>().text;
        }
        Assert.Equal("speed 1", Slot());
        hud.prevPlayerItem();
        Assert.Equal("mine 1", Slot());
        // Items are cycled in the order they were added (speed, pulse, mine). Previous from speed
        // wrapped to the mine, next goes back to speed, and using the last speed item sets the
        // boost timer to 30 and moves the selection to the pulse.
        hud.nextPlayerItem();
        hud.useItem();
        Assert.Equal(30f, Player.GetComponent<PlayerMovement>().boostTimer);
        Assert.Equal("pulse 2", Slot());
        hud.nextPlayerItem();
        // Next selects the mine, and using its only one removes it and moves the selection back to
        // the pulse, still at 2.
        hud.useItem();
        Assert.Equal("pulse 2", Slot());
        hud.useItem();
        Assert.Equal("pulse 1", Slot());
        Player.GetComponent<PlayerHealth>().isDead = true;
        // While the player is dead, using an item does nothing.
        hud.useItem();
        Assert.Equal("pulse 1", Slot());
        Player.GetComponent<PlayerHealth>().isDead = false;
        hud.useItem();
        Assert.Equal("empty ", Slot());
        Assert.Empty(User.availableItems);
        // With no items left, using one must neither throw nor log an error.
        hud.useItem();
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EnemyChasesBitesBleedsDiesOnceAndDropsItsCoins()
    {
        Play(0);
        Stormtrooper enemy = Object.FindObjectOfType<Stormtrooper>();
        Animator body = enemy.transform.Search("mesh").GetComponent<Animator>();
        EngineHost.Step(50);
        Assert.True(body.GetBool("isMoving"));
        EngineHost.Step(150);
        // Within 200 frames the enemy walks up and bites the player from 100 down to 70, and the
        // HUD health slider follows.
        Assert.Equal(70, Player.GetComponent<PlayerHealth>().currentHealth);
        Assert.Equal(70f, Hud<Slider>("HealthSlider").value);

        enemy.TakeDamage(30, new Vector3(1, 1, 1));
        Transform hit = enemy.transform.Search("HitParticle"), bar = enemy.transform.Search("healtBar");
        Assert.True(hit.GetComponent<ParticleSystem>().isPlaying);
        // The hit particle is moved to the point passed to TakeDamage. The health bar appears on
        // the next frame at 0.6 of full width and hides again within 50 frames.
        Near(new Vector3(1, 1, 1), hit.position);
        EngineHost.Step();
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(0.6f, bar.Search("healtLeft").localScale.x, 3);
        EngineHost.Step(50);
        Assert.False(bar.gameObject.activeSelf);
        Assert.Equal(0, ActiveCoins());

        enemy.TakeDamage(60, Vector3.zero);
        EngineHost.Step();
        Assert.True(enemy.m_isDead && body.GetBool("Die"));
        Assert.True(enemy.m_die_explosion.isPlaying);
        // Dying plays a single dieExplosion particle and releases three coins from the pool.
        Assert.Single(enemy.GetComponentsInChildren<ParticleSystem>(true), p => p.name == "dieExplosion");
        Assert.Equal(3, ActiveCoins());
        // Damage after death must not count a second kill. Within two frames the three coins are
        // collected, and the profile goes from 500 to 503 coins.
        enemy.TakeDamage(60, Vector3.zero);
        EngineHost.Step(2);
        Assert.Equal(1, SceneLevelController.mLevelStats.enemyKilled);
        Assert.Equal(3, SceneLevelController.mLevelStats.level_collectedCoins);
        Assert.Equal(503, User.coins);
        EngineHost.Step(350);
        Assert.True(enemy == null);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EachEnemyTypeFightsWithinItsDistanceBands()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        PlayerHealth player = Player.GetComponent<PlayerHealth>();
        T Spawn<T>(ENEMYTYPE type, float z) where T : EnemyBase
        {
            // createEnemy returns a wrapper, and the enemy is found among its children. That is
            // why each one is later removed by destroying transform.parent.
            T enemy = SpawnEnemy.createEnemy(type).GetComponentInChildren<T>();
            Hold(enemy, z);
            return enemy;
        }
        bool Firing(EnemyBase enemy)
        {
            return enemy.transform.Search("gun1").GetComponent<ParticleSystem>().isPlaying;
        }

        droiteka droid = Spawn<droiteka>(ENEMYTYPE.DROITEKA, 3);
        ParticleSystem move = droid.transform.Search("MoveParticle").GetComponent<ParticleSystem>();
        // A droid 3 units away stands and fires. At 8.5 it follows without firing, with its move
        // particles playing, and at 10 it wanders at random.
        Assert.True(droid.m_moveType == EnemyBase.MOVETYPE.static_enemy && Firing(droid) && !move.isPlaying);
        Hold(droid, 8.5f);
        Assert.True(droid.m_moveType == EnemyBase.MOVETYPE.followPlayer && !Firing(droid) && move.isPlaying);
        Hold(droid, 10);
        Assert.Equal(EnemyBase.MOVETYPE.random, droid.m_moveType);
        droid.transform.Search("gun1").SendMessage("OnParticleCollision", Player);
        // One collision from the droid's gun takes 20 of the player's health.
        Assert.Equal(80, player.currentHealth);
        Object.Destroy(droid.transform.parent.gameObject);

        tiv_fighter fighter = Spawn<tiv_fighter>(ENEMYTYPE.TIVFIGHTER, 3);
        Transform shield = fighter.transform.Search("Forcefield");
        Assert.False(shield.gameObject.activeSelf);
        // A fighter at 3 stays static for 70 frames and costs the player 10 more health. Its beam
        // starts at height 1.
        Hold(fighter, 3, 70);
        Assert.Equal(EnemyBase.MOVETYPE.static_enemy, fighter.m_moveType);
        Assert.Equal(70, player.currentHealth);
        Assert.Equal(1f, fighter.transform.Search("gun").GetComponent<LineRenderer>().GetPosition(0).y);
        fighter.TakeDamage(1, Vector3.zero);
        Assert.True(shield.gameObject.activeSelf);
        // Any damage raises the force field, which starts at a scale of 0.02.
        Near(new Vector3(0.02f, 0.02f, 0.02f), shield.localScale);
        Hold(fighter, 5);
        Assert.Equal(EnemyBase.MOVETYPE.random, fighter.m_moveType);
        Object.Destroy(fighter.transform.parent.gameObject);

        ship1Enemy ship = Spawn<ship1Enemy>(ENEMYTYPE.SHIP, 8);
        // A ship at 8 holds fire for at least 97 frames and is firing by frame 102. At 10 it
        // wanders and stops.
        Hold(ship, 8, 97);
        Assert.False(Firing(ship));
        Hold(ship, 8, 5);
        Assert.True(ship.m_moveType == EnemyBase.MOVETYPE.static_enemy && Firing(ship));
        Hold(ship, 10);
        Assert.True(ship.m_moveType == EnemyBase.MOVETYPE.random && !Firing(ship));
        Object.Destroy(ship.transform.parent.gameObject);

        JellyEnnemyShooter jelly = Spawn<JellyEnnemyShooter>(ENEMYTYPE.JELLYENEMY, 5);
        // A jelly at 5 holds fire for at least 147 frames and is firing by frame 152. At 7 it
        // wanders and stops.
        Hold(jelly, 5, 147);
        Assert.False(Firing(jelly));
        Hold(jelly, 5, 5);
        Assert.True(jelly.m_moveType == EnemyBase.MOVETYPE.static_enemy && Firing(jelly));
        Hold(jelly, 7);
        Assert.True(jelly.m_moveType == EnemyBase.MOVETYPE.random && !Firing(jelly));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BugBitesAtArmsLengthAndDiesOnlyAtPreExplode()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        PlayerHealth player = Player.GetComponent<PlayerHealth>();
        // Loaded as the already-activated prefab, so the bug acts on the first Hold.
        bug_enemy bug = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/enemy/bugMeleEnemyActivated"))).GetComponent<bug_enemy>();
        Animator anim = bug.transform.Search("mesh").GetComponent<Animator>();
        Hold(bug, 3);
        Assert.True(bug.m_moveType == EnemyBase.MOVETYPE.followPlayer && anim.GetInteger("attack") == 0);
        Hold(bug, 0.5f);
        Assert.True(bug.m_moveType == EnemyBase.MOVETYPE.static_enemy && anim.GetInteger("attack") == 1);
        anim.Play("Fire");
        int frames = 0;
        // The bite lands between 50 and 52 frames after the Fire state starts. The loop stops at
        // the first health loss or after 60 frames.
        while (player.currentHealth == 100 && frames++ < 60)
        {
            Hold(bug, 0.5f);
        }
        Assert.InRange(frames, 50, 52);
        Assert.Equal(99, player.currentHealth);
        Assert.True(bug.m_moveType == EnemyBase.MOVETYPE.followPlayer && anim.GetInteger("attack") == 0);

        anim.Play("Walk");
        // A fatal hit only starts the death: neither the kill nor the coins count until the
        // animator reaches preExplode. Coins appear on the next frame and the kill within five
        // more.
        bug.TakeDamage(1000, Vector3.zero);
        Hold(bug, 3, 5);
        Assert.True(bug.m_isDead && anim.GetBool("StartDie"));
        Assert.Equal(0, SceneLevelController.mLevelStats.enemyKilled + ActiveCoins());
        anim.Play("preExplode");
        Hold(bug, 3);
        Assert.Equal(3, ActiveCoins());
        Hold(bug, 3, 5);
        Assert.Equal(1, SceneLevelController.mLevelStats.enemyKilled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TurretsFireOnlyAtAPlayerInSightOrWhenRaisedAndADummyDiesAtOneHit()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        // A turret takes 400 health. At 5 units it turns its head for 80 frames without firing and
        // is firing by frame 100. At 11 it stops, with its head at about 178 degrees.
        turret tower = Enemy<turret>(5, null, "turretHead", "gun1", "gun2", "gun3", "gun4");
        Assert.Equal(400, tower.m_currentHealth);
        Transform head = tower.transform.Search("turretHead");
        Hold(tower, 5, 80);
        Assert.False(Playing(tower, "gun1"));
        Assert.InRange(head.localEulerAngles.y, 150f, 170f);
        Hold(tower, 5, 20);
        Assert.True(Playing(tower, "gun4"));
        Hold(tower, 11);
        Assert.False(Playing(tower, "gun4"));
        Assert.InRange(head.localEulerAngles.y, 177.5f, 178.5f);

        GameObject hatch = new GameObject("hatch");
        hatch.transform.position = new Vector3(0, 0, 5);
        Transform door = Child(hatch, "door1").transform, lift = Child(hatch, "lift").transform;
        Child(hatch, "door2").transform.localPosition = new Vector3(-0.13f, 0, 0);
        door.localPosition = new Vector3(0.4f, 0, 0);
        groundTurret hidden = Enemy<groundTurret>(0, b => b.transform.SetParent(lift, false), "turretHead", "gun1", "gun2", "gun3", "gun4");
        // The turret rides the lift, which starts one unit down. The loop waits up to 1300 frames
        // for the turret to activate.
        Assert.Equal(-1f, lift.localPosition.y);
        for (int i = 0; i < 1300 && !hidden.isActive; i++)
        {
            EngineHost.Step();
        }
        EngineHost.Step(10);
        // Ten frames after activation the door has slid open past 0.85 but the gun is still
        // silent. Within eleven more the lift is up and firing, and 200 frames later it has
        // stopped and lowered again.
        Assert.True(door.localPosition.x > 0.85f && !Playing(hidden, "gun1"));
        EngineHost.Step(11);
        Assert.True(lift.localPosition.y >= 0 && Playing(hidden, "gun1"));
        EngineHost.Step(200);
        Assert.False(Playing(hidden, "gun1"));
        Assert.True(lift.localPosition.y < 0);

        dummyEnemy dummy = Enemy<dummyEnemy>(3, null);
        dummy.TakeDamage(1, new Vector3(0, 1, 2));
        Assert.True(Playing(dummy, "HitParticle"));
        EngineHost.Step();
        Assert.True(dummy.m_isDead);
        // One point of damage kills the dummy, and it is the only kill here, because the turrets
        // above were never destroyed.
        Assert.Equal(1, SceneLevelController.mLevelStats.enemyKilled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BossesChangePhaseWithHealthAndDistance()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        BossLevel2 ship = Enemy<BossLevel2>(10, b => Path(b), "gun1", "gun2", "gun3", "gun4", "FireLaser");
        PathFollower path = ship.GetComponent<PathFollower>();
        Hold(ship, 10);
        // Damage moves the ship through its gun phases: gun2 when untouched, gun3 after any hit,
        // and gun4 with path speed 2 after 500 more damage. At 16 units it stops firing.
        Assert.True(Playing(ship, "gun2") && !Playing(ship, "gun3"));
        ship.TakeDamage(1, Vector3.zero);
        Hold(ship, 10);
        Assert.True(Playing(ship, "gun3") && !Playing(ship, "gun4"));
        Assert.Equal(1f, path.speed);
        ship.TakeDamage(500, Vector3.zero);
        Hold(ship, 10);
        Assert.True(Playing(ship, "gun4"));
        Assert.Equal(2f, path.speed);
        Hold(ship, 16);
        Assert.False(Playing(ship, "gun1") || Playing(ship, "gun4"));

        BossLevel8 guard = Enemy<BossLevel8>(24, b => Path(b), "gun1", "gun2", "gun3", "gun4");
        Hold(guard, 24);
        Assert.True(Playing(guard, "gun4"));
        Hold(guard, 26);
        Assert.False(Playing(guard, "gun4"));
        // The guard fires gun4 at 24 units and stops at 26. A single point of damage kills it and
        // stops its path.
        guard.TakeDamage(1, Vector3.zero);
        Hold(guard, 26);
        Assert.True(guard.m_isDead);
        Assert.Equal(0f, guard.GetComponent<PathFollower>().speed);

        BossLevel6 walker = Enemy<BossLevel6>(5, b => b.endLevelDoor = LockedDoor().transform, "gun1", "gun2", "gun3", "gun4", "gun5", "gun6", "MoveParticle");
        Hold(walker, 5);
        // The walker stands and fires gun6 at 5 units, follows without firing at 9, and wanders at
        // 13.
        Assert.True(walker.m_moveType == EnemyBase.MOVETYPE.static_enemy && Playing(walker, "gun6") && !Playing(walker, "MoveParticle"));
        Hold(walker, 9);
        Assert.True(walker.m_moveType == EnemyBase.MOVETYPE.followPlayer && !Playing(walker, "gun6"));
        Hold(walker, 13);
        Assert.Equal(EnemyBase.MOVETYPE.random, walker.m_moveType);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BossDeathsUnlockTheirDoors()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        Door exit = LockedDoor();
        BossLevel4 tank = Enemy<BossLevel4>(25, b =>
        {
            Path(b);
            b.gameObject.AddComponent<zoomOutCamera>();
            b.turret = new GameObject("turret", typeof(zoomOutCamera)).transform;
            b.endLevelDoor = exit.transform;
        }, "gun1", "gun2", "gun3", "gun4");
        Hold(tank, 21);
        Assert.False(Playing(tank, "gun1"));
        // At 21 units the tank holds fire, with its path speed at either 1 or 10. At 19 it fires
        // and uses its own zoomOutCamera, while the turret's stays disabled.
        Assert.Contains(tank.GetComponent<PathFollower>().speed, new[] { 1f, 10f });
        Hold(tank, 19);
        Assert.True(Playing(tank, "gun1") && tank.GetComponent<zoomOutCamera>().enabled);
        Assert.False(tank.turret.GetComponent<zoomOutCamera>().enabled);
        tank.TakeDamage(5000, Vector3.zero);
        Hold(tank, 19);
        Assert.False(exit.isLoked);

        exit = LockedDoor();
        // A second locked door is made for the walker, and 510 frames pass before it is built.
        EngineHost.Step(510);
        string[] guns = { "gun1", "gun2", "gun3", "gun4", "gun5", "gun6" };
        BossLevel6 walker = Enemy<BossLevel6>(5, b => b.endLevelDoor = exit.transform, guns);
        Hold(walker, 5);
        walker.TakeDamage(5000, Vector3.zero);
        Hold(walker, 5, 2);
        Assert.False(exit.isLoked);
        Assert.Equal("Door opened", messageBox.messageText.text);
        // The walker's death unlocks its door, shows "Door opened" and silences all six guns.
        Assert.DoesNotContain(guns, gun => Playing(walker, gun));

        exit = LockedDoor();
        // The message is cleared so the assertion further on can only match text from the flyer's
        // death.
        messageBox.setText(string.Empty);
        User.optionsDifficulty = (int)DIFFICULTY_LEVEL.medium;
        gameConfigFile.UpdateDifficultyLevel();
        BossLevel2 flyer = Enemy<BossLevel2>(20, b =>
        {
            Path(b);
            Child(Child(b.gameObject, "healtBar"), "healtLeft");
            foreach (string part in new[] { "Box001", "wing", "wing001" })
            {
                Child(b.gameObject, part, typeof(Renderer));
            }
            b.gameObject.AddComponent<Level2Bos>().endLevelDoor = exit.transform;
        }, "gun1", "gun2", "gun3", "gun4", "FireLaser");
        Material paint = flyer.transform.Search("wing001").GetComponent<Renderer>().material;
        Transform bar = flyer.transform.Search("healtBar");
        PathFollower route = flyer.GetComponent<PathFollower>();
        // Pinning both the current and stop points to 5 holds the flyer at that path point. Its
        // health bar shows and its wing paint is red after 31 frames, then grey after 31 more.
        route.stopAtPoint = route.currentPoint = 5;
        Hold(flyer, 20, 31);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(Color.red, paint.color);
        Hold(flyer, 20, 31);
        Assert.Equal(Color.grey, paint.color);
        // At point 7 the bar hides, but the door stays locked while the flyer lives. Death unlocks
        // it and sets the path speed to 0.
        route.stopAtPoint = route.currentPoint = 7;
        Hold(flyer, 20);
        Assert.False(bar.gameObject.activeSelf);
        Assert.True(exit.isLoked);
        flyer.TakeDamage(5000, Vector3.zero);
        Hold(flyer, 20, 2);
        Assert.False(exit.isLoked);
        Assert.Equal(0f, route.speed);
        Assert.Equal("Door opened", messageBox.messageText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BugKingSpawnsThenFiresItsComboAndShowsTheExitAfterDeath()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        GameObject exit = new GameObject("EndLevel");
        Level10Bos king = Enemy<Level10Bos>(10, b => b.endLevel = exit.transform);
        Animator anim = king.transform.Search("mesh").GetComponent<Animator>();
        Hold(king, 10);
        Assert.False(exit.activeSelf);
        // The king starts with attack 3 and the exit hidden. Its spawn state produces a bug
        // between 80 and 82 frames in and resets attack to 0.
        Assert.Equal(3, anim.GetInteger("attack"));
        anim.Play("SpawnEnemyes");
        Hold(king, 10, 80);
        Assert.Null(GameObject.Find("bugMeleEnemyActivated(Clone)"));
        Hold(king, 10, 2);
        Assert.NotNull(GameObject.Find("bugMeleEnemyActivated(Clone)"));
        Assert.Equal(0, anim.GetInteger("attack"));
        anim.Play("Walk");
        // Walking keeps attack at 0 for 148 frames and sets it to 2 by frame 150. The combo state
        // then creates the combo object within 52 frames, and the king follows the player.
        Hold(king, 10, 148);
        Assert.Equal(0, anim.GetInteger("attack"));
        Hold(king, 10, 2);
        Assert.Equal(2, anim.GetInteger("attack"));
        anim.Play("FireCombo");
        Hold(king, 10, 52);
        Assert.NotNull(GameObject.Find("bossLevel10Combo(Clone)"));
        Assert.Equal(EnemyBase.MOVETYPE.followPlayer, king.m_moveType);

        king.TakeDamage(100000, Vector3.zero);
        // After the fatal hit the exit stays hidden for at least 395 frames and is shown by frame
        // 405.
        Hold(king, 10, 395);
        Assert.False(exit.activeSelf);
        Hold(king, 10, 10);
        Assert.True(exit.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SpawnPointReleasesItsEnemiesInOrderNearThePlayer()
    {
        Play(0);
        GameObject.Find("Enemy").SetActive(false);
        SpawnEnemy spawn = null;
        EngineHost.Build(() =>
        {
            GameObject go = new GameObject("Spawn", typeof(AudioSource));
            go.transform.position = new Vector3(0, 0, 30);
            Child(go, "Quad");
            spawn = go.AddComponent<SpawnEnemy>();
            // Each valid choice becomes its own activation child, after the Quad at index 0: the
            // droid at index 1 and the stormtrooper at index 2.
            spawn.validChoices = new[] { ENEMYTYPE.DROITEKA, ENEMYTYPE.STORMTROOPER };
            spawn.spawnTime = 1;
        });
        EnemyActivation first = spawn.transform.GetChild(1).GetComponent<EnemyActivation>(), second = spawn.transform.GetChild(2).GetComponent<EnemyActivation>();
        Assert.NotNull(first.GetComponentInChildren<droiteka>(true));
        Assert.NotNull(second.GetComponentInChildren<Stormtrooper>(true));
        EngineHost.Step(150);
        // Thirty units away nothing is released, both activation distances stay 0 and both enemies
        // stay inactive.
        Assert.Equal(0, first.distanceToActivate);
        Assert.False(first.transform.GetChild(0).gameObject.activeSelf || second.transform.GetChild(0).gameObject.activeSelf);
        spawn.transform.position = new Vector3(0, 0, 8);
        EngineHost.Step();
        // One frame after the spawn point is moved to 8 units, the first activation gets distance
        // 20, the Quad shows and the sound starts.
        Assert.Equal(20, first.distanceToActivate);
        Assert.Equal(0, second.distanceToActivate);
        Assert.True(spawn.transform.Search("Quad").gameObject.activeSelf && spawn.GetComponent<AudioSource>().isPlaying);
        EngineHost.Step(51);
        // The first enemy wakes within 51 frames, and the second gets its distance about 50 frames
        // after that.
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(second.transform.GetChild(0).gameObject.activeSelf);
        EngineHost.Step(50);
        Assert.Equal(20, second.distanceToActivate);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ObjectsWakeOnlyWithinTheirDistanceCheckedEachSecond()
    {
        Play(0);
        GameObject enemy = GameObject.Find("Enemy").transform.GetChild(0).gameObject;
        Assert.True(enemy.activeSelf);
        enemy.transform.position = new Vector3(0, 0, 20);
        // The scene's enemy sleeps at 20 units and wakes at 15, each change seen within 51 frames,
        // so the check runs on a cycle of about fifty frames.
        EngineHost.Step(51);
        Assert.False(enemy.activeSelf);
        enemy.transform.position = new Vector3(0, 0, 15);
        EngineHost.Step(51);
        Assert.True(enemy.activeSelf);
        Object.Destroy(enemy);
        // Destroying a watched enemy must not break the next checks.
        EngineHost.Step(51);

        GameObject far = new GameObject("Far");
        Child(far, "Shown");
        far.transform.position = new Vector3(0, 0, 30);
        // The child is hidden as soon as the component is added at 30 units. After a move to 25 it
        // stays hidden through frame 49 and is shown by frame 51.
        far.AddComponent<ActivateObj>();
        Assert.False(far.transform.GetChild(0).gameObject.activeSelf);
        far.transform.position = new Vector3(0, 0, 25);
        EngineHost.Step(49);
        Assert.False(far.transform.GetChild(0).gameObject.activeSelf);
        EngineHost.Step(2);
        Assert.True(far.transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}
