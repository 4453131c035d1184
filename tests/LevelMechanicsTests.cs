/*
 * Level mechanics are exercised end to end against a scripted engine host: every test starts with
 * Play, which loads the saved profile and a level, presses start and parks the player at Spot.
 * Extra objects are built with EngineHost.Build from the static factory helpers, which create just
 * the child names and components the game scripts look up. Frames are advanced with
 * EngineHost.Step, and the tests assert on health, profile fields, UI text, transforms and audio.
 * The player field is set by Play and read by Move, so Move only works after Play. Many tests end
 * by checking that EngineHost.Errors stayed empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMechanicsTests : GameTest
{
    // Far from Level1's enemy, which then switches itself off.
    static readonly Vector3 Spot = new Vector3(-30, 0, -30);
    /// <summary>
    /// Set by Play from the object tagged Player. It is null until Play runs, and Play replaces it
    /// whenever a new level is loaded.
    /// </summary>
    GameObject player;

    /// <summary>
    /// Read through Persistence.currentProfiles on every access, so it follows the profile object
    /// after currentProfiles is replaced and reloaded.
    /// </summary>
    static Character User { get { return Persistence.currentProfiles.user; } }

    /// <summary>
    /// Offset in the ground plane from Spot. For example, V(0, 5) is (-30, 0, -25) and V(2.5f, 0)
    /// is (-27.5, 0, -30).
    /// </summary>
    static Vector3 V(float x, float z) { return Spot + new Vector3(x, 0, z); }

    /// <summary>
    /// The profile is loaded before the level. One frame runs before StartBt is looked up by name.
    /// Every test then begins from the same Spot, and the returned PlayerHealth belongs to the
    /// freshly loaded level's player.
    /// </summary>
    PlayerHealth Play(string level = "Level1")
    {
        Persistence.Load();
        Application.LoadLevel(level);
        EngineHost.Step();
        Click("StartBt");
        player = GameObject.FindGameObjectWithTag("Player");
        Move(Spot);
        return player.GetComponent<PlayerHealth>();
    }

    /// <summary>
    /// Sets the position directly rather than walking, then runs one frame so that triggers at the
    /// new spot react. Leaving with Move(Spot) and coming back is how the tests re-enter a trigger.
    /// </summary>
    void Move(Vector3 to)
    {
        player.transform.position = to;
        EngineHost.Step();
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so the button must be showing. The click handlers
    /// run directly, with no pointer input.
    /// </summary>
    static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// SetParent is called with worldPositionStays false and the world position is assigned
    /// afterwards. As a result, at is always a world position whatever the parent. A null parent
    /// leaves the object at the scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent, Vector3 at, params System.Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        go.transform.position = at;
        return go;
    }

    /// <summary>
    /// Root-level object whose BoxCollider is a trigger of default size. MakeDoor enlarges its door
    /// trigger to 2 by 4 by 2.
    /// </summary>
    static GameObject Trigger(string name, Vector3 at, params System.Type[] types)
    {
        GameObject go = Obj(name, null, at, types);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    // A tank, a mine or the player's mine: a trigger sphere with "mesh", "head" and "explosion".
    static T Blast<T>(Vector3 at, float radius) where T : Component
    {
        // The trigger sphere's radius sets the reach for entering. The player's mine is built with
        // radius 0. The component T is added after its children and collider, so lookups of
        // "mesh", "head" and "explosion" made when it is added already find them.
        GameObject go = Obj(typeof(T).Name, null, at, typeof(AudioSource));
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = radius;
        Obj("mesh", go.transform, at, typeof(Renderer));
        Obj("head", go.transform, at, typeof(Renderer));
        Obj("explosion", go.transform, at, typeof(ParticleSystem));
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The holder sits under the box, or at the root when box is null. The item child is active
    /// only when it has no box, so an item inside a box stays hidden until the box lets it out.
    /// ItemText starts inactive and is shown when the item is taken.
    /// </summary>
    static destoyableBoxItem Item(ITEM_TYPE type, Vector3 at, Transform box)
    {
        GameObject holder = Obj("Item", box, at, typeof(AudioSource));
        GameObject item = Obj("item", holder.transform, at, typeof(BoxCollider), typeof(destoyableBoxItem));
        Obj("mesh", item.transform, at);
        item.SetActive(box == null);
        Obj("ItemText", holder.transform, at, typeof(TextMesh), typeof(ingameText)).SetActive(false);
        item.GetComponent<destoyableBoxItem>().type = type;
        return item.GetComponent<destoyableBoxItem>();
    }

    /// <summary>
    /// Builds two sliding panels, each with a closed point 0.5 units from the centre and an open
    /// point 2 units out along x. It also adds an unlocker trigger 4 units along +z and the Door
    /// script, which is added last and starts locked.
    /// </summary>
    static Door MakeDoor(Vector3 at)
    {
        GameObject door = Trigger("door", at, typeof(AudioSource));
        door.GetComponent<BoxCollider>().size = new Vector3(2, 4, 2);
        for (int side = -1; side <= 1; side += 2)
        {
            Vector3 closed = at + new Vector3(side * 0.5f, 0, 0);
            // Integer division names the panels: side -1 gives (-1 + 3) / 2 = 1, so "doorMesh1" at
            // x - 0.5; side 1 gives (1 + 3) / 2 = 2, so "doorMesh2" at x + 0.5.
            PathFollower panel = Obj("doorMesh" + (side + 3) / 2, door.transform, closed, typeof(PathFollower)).GetComponent<PathFollower>();
            panel.speed = 5;
            panel.path = new[] { Obj("closed", door.transform, closed).transform, Obj("open", door.transform, at + new Vector3(side * 2, 0, 0)).transform };
        }
        // The unlocker is created at the root and then reparented with worldPositionStays true, so
        // it keeps its place 4 units past the door.
        GameObject unlocker = Trigger("unlocker", at + new Vector3(0, 0, 4), typeof(doorUnlocker));
        unlocker.transform.SetParent(door.transform, true);
        Obj("handle", unlocker.transform, at);
        Door script = door.AddComponent<Door>();
        script.isLoked = true;
        return script;
    }

    /// <summary>
    /// The gate's "fire" child is the particle system whose startColor the teleport test reads.
    /// </summary>
    static teleportGate Gate(Vector3 at)
    {
        GameObject gate = Trigger("gate", at, typeof(AudioSource), typeof(teleportGate));
        Obj("fire", gate.transform, at, typeof(ParticleSystem));
        return gate.GetComponent<teleportGate>();
    }

    [Fact]
    public void PlayerDiesOnceAndContinuesAtTheLastCheckpoint()
    {
        // Each 60-point hit is checked against the health slider: 100 falls to 40, and the second
        // hit kills the player.
        PlayerHealth health = Play();
        User.continueItems = 1;
        Transform checkpoint = GameObject.Find("CheckPoint").transform;
        Move(checkpoint.position);
        // Entering the checkpoint trigger records it in the static lastCheckPoint. Continue later
        // respawns the player there.
        Assert.Same(checkpoint, checkPoint.lastCheckPoint);
        Move(Spot);
        Transform cam = Camera.main.transform;
        // Offset is taken with the player standing still at Spot. Any later difference from it
        // counts as camera shake.
        Vector3 offset = cam.position - player.transform.position;

        Slider bar = GameObject.FindGameObjectWithTag("HealtImage").GetComponent<Slider>();
        health.TakeDamage(60);
        Assert.Equal(40f, bar.value);
        health.TakeDamage(60);
        Assert.True(health.isDead);
        EngineHost.Step();
        // One frame after death, the camera must be displaced by a nonzero amount shorter than
        // 0.09 units.
        Vector3 shake = cam.position - player.transform.position - offset;
        Assert.True(shake != Vector3.zero && shake.magnitude < 0.09f);
        Transform die = GameObject.FindGameObjectWithTag("InGameMenu").transform.Search("DieMenu");
        // Counting the frame just stepped, the die menu is still hidden after 100 frames and
        // showing after 102. The next test waits 102 frames before pressing Continue for this
        // reason.
        EngineHost.Step(99);
        Assert.False(die.gameObject.activeSelf);
        EngineHost.Step(2);
        Assert.True(die.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // Damage taken while already dead is applied here. One frame later the camera must sit
        // exactly at the offset again, so no shake remains.
        health.TakeDamage(10);
        EngineHost.Step();
        Assert.True(cam.position == player.transform.position + offset);

        // Continue uses up the single continue item. It also restores position, health, the menu
        // and timeScale, all checked below.
        Click("Continue");
        Assert.Equal(0, User.continueItems);
        Assert.True(player.transform.position == checkpoint.position);
        Assert.False(health.isDead || die.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(100f, bar.value);
        // A 50-point hit right after continuing leaves health at 100, because the respawn starts a
        // period of invincibility.
        health.TakeDamage(50);
        Assert.Equal(100, health.currentHealth);

        // A robot that already holds a dieExplosion explodes with it.
        EngineHost.RegisterScene("OwnExplosion", () => { Scenes.Level1(); Obj("dieExplosion", GameObject.FindGameObjectWithTag("Player").transform, Spot, typeof(ParticleSystem)); });
        // The registered scene is Level1 plus a dieExplosion particle system under the player.
        // Play loads it by that name, and death must play that system.
        health = Play("OwnExplosion");
        health.TakeDamage(100);
        Assert.True(player.transform.Search("dieExplosion").GetComponent<ParticleSystem>().isPlaying);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ResetCheckpointRespawnsInPlaceAndInvincibilityEnds()
    {
        PlayerHealth health = Play();
        User.continueItems = 1;
        Move(GameObject.Find("CheckPoint").transform.position);
        // The reset trigger is built at Spot while the player stands at the checkpoint. Moving
        // back to Spot then enters it and clears lastCheckPoint.
        EngineHost.Build(() => Trigger("reset", Spot, typeof(resetCheckPoint)));
        Move(Spot);
        Assert.Null(checkPoint.lastCheckPoint);

        health.TakeDamage(100);
        EngineHost.Step(102);
        Click("Continue");
        // With no checkpoint recorded, Continue respawns the player where they are, which is Spot.
        Assert.True(player.transform.position == Spot);
        // Invincibility after Continue lasts exactly 300 frames. Damage at frame 299 is ignored,
        // and damage one frame later takes 30.
        EngineHost.Step(299);
        health.TakeDamage(30);
        Assert.Equal(100, health.currentHealth);
        EngineHost.Step();
        health.TakeDamage(30);
        Assert.Equal(70, health.currentHealth);

        // The timer is forced back to 300, yet a player placed 3 units below Spot still takes the
        // 30 points. The test expects the timer not to protect a player there.
        health.invincibleTimer = 300;
        player.transform.position = Spot - Vector3.up * 3;
        health.TakeDamage(30);
        Assert.Equal(40, health.currentHealth);
    }

    [Fact]
    public void ShotBoxGivesItsItemAndCoinsArePickedUp()
    {
        Play();
        int coins = User.coins;
        destructableBox box = null;
        GameObject pickup = null;
        EngineHost.Build(() =>
        {
            // The box carries an Animator, because its "destroyed" flag is read below, and a
            // BoxCollider, because that collider is disabled once the box breaks.
            GameObject go = Obj("box", null, V(2, 0), typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(destructableBox));
            // Built under the box, so the coin item starts inactive. It is placed at Spot, where
            // the player stands once the box releases it.
            Item(ITEM_TYPE.coin, Spot, go.transform);
            box = go.GetComponent<destructableBox>();
            pickup = Trigger("pickup", V(0, 4), typeof(onPlayerTuchDestroyObj));
        });
        EngineHost.Step();
        // Two hits of 30 are needed. After the first, "destroyed" is still false.
        box.TakeDamage(30);
        EngineHost.Step();
        Assert.False(box.GetComponent<Animator>().GetBool("destroyed"));
        box.TakeDamage(30);
        EngineHost.Step(2);
        Assert.False(box.GetComponent<BoxCollider>().enabled);
        // The coin item's reward is 50, and its ItemText shows "+ 50 coins".
        Assert.Equal(coins + 50, User.coins);
        TextMesh text = box.transform.Search("ItemText").GetComponent<TextMesh>();
        Assert.Equal("+ 50 coins", text.text);
        EngineHost.Step(10);
        // Ten frames later the floating text has shrunk to a character size between 0.4 and 0.5.
        // Forty frames after that, the whole Item holder has been removed.
        Assert.InRange(text.characterSize, 0.4f, 0.5f);
        EngineHost.Step(40);
        Assert.Null(box.transform.Search("Item"));

        // A coin prefab dropped on the player adds 1 coin to the profile and 1 to the level's
        // collected count, and then destroys itself.
        Object.Instantiate(Resources.Load("Prefabs/other/Coin"), Spot, Quaternion.identity);
        EngineHost.Step();
        Assert.Equal(coins + 51, User.coins);
        Assert.Equal(1, SceneLevelController.mLevelStats.level_collectedCoins);
        Assert.Null(GameObject.Find("Coin(Clone)"));
        Move(V(0, 4));
        // Unity's == treats a destroyed object as null, so this checks that touching the trigger
        // removed the pickup.
        Assert.True(pickup == null);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BoxItemsGiveTheirRewardAndThePlasmaGunOnlyOnce()
    {
        Play();
        // Seeds the profile with an existing (109, 2) entry, so the rewards below must update one
        // entry in place and append another.
        User.availableItems.Add(new KeyValuePair<int, int>(109, 2));
        // Builds a loose item at Spot, where the player stands, steps one frame so it is picked
        // up, and returns the text its holder displays.
        string Take(ITEM_TYPE type)
        {
            destoyableBoxItem item = null;
            EngineHost.Build(() => item = Item(type, Spot, null));
            EngineHost.Step();
            return item.transform.parent.Search("ItemText").GetComponent<TextMesh>().text;
        }

        Assert.Equal("+ 1 life", Take(ITEM_TYPE.life));
        Assert.Equal(1, User.continueItems);
        Assert.Equal("+ 1 pulse", Take(ITEM_TYPE.pulse));
        Assert.Equal("+ 1 speed", Take(ITEM_TYPE.speed));
        // Order matters here: the existing entry goes from 2 to 3, and a new (108, 1) entry is
        // appended after it.
        Assert.Equal(new[] { new KeyValuePair<int, int>(109, 3), new KeyValuePair<int, int>(108, 1) }, User.availableItems);
        Assert.Equal("plasma gun", Take(ITEM_TYPE.plasmaGun));
        // A second plasma gun must not add a duplicate. The available guns stay laser then plasma,
        // two guns are attached, and only one child of Guns is active.
        Take(ITEM_TYPE.plasmaGun);
        Assert.Equal(new[] { (int)GUNTYPE.LASER_GUN, (int)GUNTYPE.PLASMA_GUN }, User.availableGuns);
        Assert.Equal(2, PlayerShooting.m_attachedGuns.Count);
        Transform guns = player.transform.Search("Guns");
        Assert.Equal(1, Enumerable.Range(0, guns.childCount).Count(i => guns.GetChild(i).gameObject.activeSelf));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TankAndMinesHurtLessFartherAway()
    {
        PlayerHealth health = Play();
        explodingTank tank = null;
        playermineeploding blast = null;
        EnemyBase enemy = null;
        Rigidbody crate = null;
        EngineHost.Build(() =>
        {
            // The tank's trigger has radius 1 and sits 2.5 units from Spot. The crate sits 2 units
            // beyond it on +x, so the blast should push it straight along +x.
            tank = Blast<explodingTank>(V(2.5f, 0), 1);
            crate = Obj("crate", null, V(4.5f, 0), typeof(BoxCollider), typeof(Rigidbody)).GetComponent<Rigidbody>();
            // The player's mine has a zero radius. The dummy enemy stands 2.5 units from it on +x,
            // mirroring the tank and player above.
            blast = Blast<playermineeploding>(V(0, -10), 0);
            GameObject go = Obj("dummy", null, V(2.5f, -10), typeof(Rigidbody), typeof(CapsuleCollider), typeof(dummyEnemy));
            Obj("mesh", go.transform, V(2.5f, -10), typeof(Animator));
            enemy = go.GetComponent<EnemyBase>();
        });
        EngineHost.Step(5);
        // Set after the first frames so that the expected 67 is counted from 100: 100 minus the 33
        // the existing comment derives.
        enemy.m_currentHealth = 100;
        // Walking into a tank that has not gone off does nothing.
        Move(V(1.8f, 0));
        Move(Spot);
        Assert.Equal(100, health.currentHealth);
        // A hit at the blast's own centre sets each one off.
        tank.TakeDamage(10, tank.transform.position);
        blast.TakeDamage(10, blast.transform.position);
        EngineHost.Step(60);
        // The blasts reach 2 units: 100 / 2 for the tank, 100 / (2 + 1) for the player's mine.
        Assert.InRange(health.currentHealth, 50, 53);
        Assert.Equal(67, enemy.m_currentHealth);
        // Both exploding objects have destroyed themselves, and Unity's == reports them as null.
        Assert.True(tank == null && blast == null);
        // Each blast pushes its bodies away from its centre.
        Assert.True(crate.velocity.x > 0 && crate.velocity.z == 0 && enemy.transform.position.x > V(2.5f, 0).x);

        health.currentHealth = 100;
        // The player is placed 1 unit from where the first mine will be built, with no frame run.
        // The first Step then finds the player inside that mine's radius-2 trigger.
        player.transform.position = V(1, 8);
        mine left = null, stayed = null;
        EngineHost.Build(() =>
        {
            left = Blast<mine>(V(0, 8), 2);
            stayed = Blast<mine>(V(1, 0), 2);
        });
        // Spot is 1 unit from the second mine, so the player starts inside its trigger once it
        // exists.
        EngineHost.Step();
        Move(Spot);
        // Stepping off an armed mine and back on puts the player in range again.
        Move(V(-5, 0));
        Move(Spot);
        // With the player back at Spot, 8 units from the first mine and 1 from the second, 260
        // frames end with health at 50 and both mines gone.
        EngineHost.Step(260);
        Assert.Equal(50, health.currentHealth);
        Assert.True(left == null && stayed == null);
    }

    [Fact]
    public void LockedDoorOpensOnceItsUnlockerIsReached()
    {
        // The door's trigger is centred at V(0, 5). Its unlocker lies 4 units further along z, at
        // V(0, 9).
        Play();
        Door door = null;
        EngineHost.Build(() => door = MakeDoor(V(0, 5)));
        Text message = GameObject.Find("messageText").GetComponent<Text>();
        Transform panel = door.transform.Search("doorMesh1");
        Move(V(0, 5));
        // While locked, entering only shows the message. After 30 frames the panel is still at its
        // closed point, 0.5 units left of centre.
        Assert.Equal("Door is locked", message.text);
        EngineHost.Step(30);
        Assert.True(panel.position == V(-0.5f, 5));

        // Reaching the unlocker unlocks the door and replaces the message.
        Move(V(0, 9));
        Assert.False(door.isLoked);
        Assert.Equal("A door is unlocked!", message.text);
        Move(V(0, 5));
        // Once unlocked, standing in the doorway slides doorMesh1 to its open point at x - 2
        // within 60 frames and plays the door sound. Leaving slides it back within another 60.
        EngineHost.Step(60);
        Assert.InRange(Vector3.Distance(panel.position, V(-2, 5)), 0, 0.1f);
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        Move(Spot);
        EngineHost.Step(60);
        Assert.InRange(Vector3.Distance(panel.position, V(-0.5f, 5)), 0, 0.1f);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GeneratorForcefieldAndTankLaserGoWithTheirParts()
    {
        Play();
        Door door = null;
        Transform generator = null, battery = null, laser = null;
        forcefield field = null;
        explodingTank tank = null;
        EngineHost.Build(() =>
        {
            door = MakeDoor(V(0, 10));
            generator = Obj("generator", null, V(10, 0), typeof(electricalGenerator)).transform;
            Obj("explosion1", generator, V(10, 0));
            Obj("explosion2", generator, V(10, 0));
            generator.GetComponent<electricalGenerator>().door = door.transform;
            // The forcefield is handed the "batteries" parent, while the tank's
            // Level6LaserDeactivating holds the "battery" child itself.
            battery = Obj("battery", Obj("batteries", null, V(-10, 0)).transform, V(-10, 0)).transform;
            GameObject wall = Obj("forcefield", null, V(-3, 0), typeof(BoxCollider), typeof(ParticleSystem), typeof(forcefield));
            field = wall.GetComponent<forcefield>();
            field.batteryes = battery.parent;
            tank = Blast<explodingTank>(V(0, -10), 1);
            laser = Obj("laser", null, V(0, -12)).transform;
            Level6LaserDeactivating off = tank.gameObject.AddComponent<Level6LaserDeactivating>();
            off.laser = laser;
            off.battery = battery;
        });
        // After 510 frames the forcefield glows cyan, its resting colour in this test.
        EngineHost.Step(510);
        ParticleSystem glow = field.GetComponent<ParticleSystem>();
        Assert.Equal(Color.cyan, glow.startColor);
        // Object.Destroy only takes effect at the end of a frame, hence two frames before
        // checking. The door stays locked until both explosion children under the generator are
        // gone.
        Object.Destroy(generator.Search("explosion1").gameObject);
        EngineHost.Step(2);
        Assert.True(door.isLoked);
        Object.Destroy(generator.Search("explosion2").gameObject);
        EngineHost.Step(2);
        Assert.False(door.isLoked);

        // Stepping into the forcefield turns it red within 50 frames, and it is cyan again within
        // another 60.
        Move(V(-3, 0));
        EngineHost.Step(50);
        Assert.Equal(Color.red, glow.startColor);
        EngineHost.Step(60);
        Assert.Equal(Color.cyan, glow.startColor);

        // The tank's blast removes the laser within 10 frames while the forcefield still exists.
        // The battery and forcefield follow within 50 more, along with a message.
        tank.TakeDamage(10, tank.transform.position);
        EngineHost.Step(10);
        Assert.True(laser == null);
        Assert.True(field != null);
        EngineHost.Step(50);
        Assert.True(battery == null && field == null);
        Assert.Equal("Forcefield deactivated", GameObject.Find("messageText").GetComponent<Text>().text);
    }

    [Fact]
    public void TeleportGateDisarmsItsTargetFor300Frames()
    {
        Play();
        teleportGate a = null, b = null;
        EngineHost.Build(() =>
        {
            a = Gate(V(0, 5));
            b = Gate(V(0, 15));
            a.teleportTo = b.transform;
            b.teleportTo = a.transform;
        });
        // Entering gate a lands the player at gate b. Gate b shows red fire and plays its sound,
        // and does not send the player straight back.
        Move(V(0, 5));
        Assert.True(player.transform.position == V(0, 15));
        ParticleSystem fire = b.GetComponentInChildren<ParticleSystem>();
        Assert.Equal(Color.red, fire.startColor);
        Assert.True(b.GetComponent<AudioSource>().isPlaying);
        EngineHost.Step(5);
        Move(Spot);
        // Five frames after arrival, re-entering b does not teleport, because b is still disarmed.
        Move(V(0, 15));
        Assert.True(player.transform.position == V(0, 15));
        // After 305 frames b has turned cyan again, and entering it now sends the player back to a
        // at V(0, 5).
        EngineHost.Step(300);
        Assert.Equal(Color.cyan, fire.startColor);
        Move(Spot);
        Move(V(0, 15));
        Assert.True(player.transform.position == V(0, 5));
    }

    [Fact]
    public void TransporterWaitsForTheWallThenCarriesThePlayerAboard()
    {
        Play();
        Transform wall = null;
        PathFollower path = null;
        EngineHost.Build(() =>
        {
            // The wall is built at V(0, -10), which is (-30, 0, -40). It is later moved to an
            // absolute position, not one relative to Spot.
            wall = Obj("wall", null, V(0, -10)).transform;
            GameObject go = Obj("transporter", null, V(5, 0), typeof(BoxCollider), typeof(movingPlatform), typeof(PathFollower), typeof(Level9Transporter));
            go.GetComponent<BoxCollider>().size = new Vector3(2, 1, 2);
            path = go.GetComponent<PathFollower>();
            path.speed = 5;
            // The path runs from the start at V(5, 0) to V(8, 0) and then to V(8, 8).
            path.path = new[] { V(5, 0), V(8, 0), V(8, 8) }.Select(p => Obj("point", null, p).transform).ToArray();
            go.GetComponent<Level9Transporter>().wall = wall;
        });
        EngineHost.Step(30);
        // While the wall stays put, the transporter waits at its first point for 30 frames.
        Assert.True(path.transform.position == V(5, 0));
        // Once the wall is moved, the transporter travels the 3 units to the second point,
        // arriving within 0.05 units inside 80 frames.
        wall.position = new Vector3(0, -11, 0);
        EngineHost.Step(80);
        Assert.InRange(Vector3.Distance(path.transform.position, V(8, 0)), 0, 0.05f);

        Move(path.transform.position);
        // Standing on the platform makes the player a child of the transporter, so the player
        // rides along with it.
        Assert.Same(path.transform, player.transform.parent);
        // A crate touching the platform and leaving it leaves the player aboard.
        GameObject crate = null;
        // The platform's 2-unit box around x + 8 reaches x + 9. The crate's default 1-unit box
        // around x + 9.2 starts at x + 8.7, so the two overlap.
        EngineHost.Build(() => crate = Obj("crate", null, V(9.2f, 0), typeof(BoxCollider), typeof(Rigidbody)));
        EngineHost.Step();
        crate.transform.position = V(20, 0);
        EngineHost.Step();
        Assert.Same(path.transform, player.transform.parent);
        // After 23 more frames the platform script is disabled. The player has been carried 7 to 8
        // units along z toward the last point.
        EngineHost.Step(23);
        Assert.False(path.GetComponent<movingPlatform>().enabled);
        Assert.InRange(player.transform.position.z, Spot.z + 7, Spot.z + 8);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TrapsHurtThePlayer()
    {
        PlayerHealth health = Play();
        PlayerTriggerEnter zone = null;
        EngineHost.Build(() =>
        {
            // Spikes deal 10 on entry and 5 while the player stays inside. The zone trigger shares
            // the same spot and flags entry and exit.
            PlayerHitColider spikes = Trigger("spikes", V(0, 5), typeof(PlayerHitColider)).GetComponent<PlayerHitColider>();
            spikes.damage = 10;
            spikes.damageInsideColider = 5;
            zone = Trigger("zone", V(0, 5), typeof(PlayerTriggerEnter)).GetComponent<PlayerTriggerEnter>();
        });
        Move(V(0, 5));
        Assert.Equal(90, health.currentHealth);
        Assert.True(zone.triggerEntered);
        // 205 frames inside add exactly one 5-point hit. After leaving, 210 further frames add
        // none.
        EngineHost.Step(205);
        Assert.Equal(85, health.currentHealth);
        Move(Spot);
        Assert.False(zone.triggerEntered);
        EngineHost.Step(210);
        Assert.Equal(85, health.currentHealth);

        Transform plane = null;
        EngineHost.Build(() =>
        {
            // Raised one unit and turned 90 degrees about y, the laser's forward axis points along
            // +x, straight at the player 10 units away at Spot.
            GameObject laser = Obj("laser", null, V(-10, 0) + Vector3.up, typeof(LaserWall));
            laser.transform.rotation = Quaternion.Euler(0, 90, 0);
            Obj("startPoint", laser.transform, laser.transform.position);
            plane = Obj("plane1", laser.transform, laser.transform.position, typeof(Renderer)).transform;
            Obj("plane2", laser.transform, laser.transform.position, typeof(Renderer));
        });
        EngineHost.Step(2);
        Assert.True(health.isDead);
        // Two frames after being built, the beam has killed the player. Its plane and texture
        // scale are stretched to the values checked here.
        Assert.InRange(plane.localScale.x, 0.94f, 0.96f);
        Assert.InRange(plane.GetComponent<Renderer>().material.mainTextureScale.x, 9.4f, 9.6f);
    }

    [Fact]
    public void SawStopsOnAShootableBodyAndRandomForcePushesEveryFourSeconds()
    {
        Play();
        Transform saw = null;
        GameObject crate = null;
        Rigidbody pushed = null;
        EngineHost.Build(() =>
        {
            saw = Obj("saw", null, V(0, 10), typeof(AudioSource), typeof(PathFollower)).transform;
            saw.GetComponent<PathFollower>().path = new[] { Obj("a", null, V(0, 10)).transform, Obj("b", null, V(4, 10)).transform };
            Obj("fireEffect", saw, V(0, 10), typeof(ParticleSystem));
            GameObject wheel = Trigger("wheel", V(0, 10), typeof(rotateObj), typeof(sawWheelFireEffect));
            wheel.transform.SetParent(saw, true);
            Obj("burn", wheel.transform, V(0, 10), typeof(AudioSource));
            crate = Obj("crate", null, V(0, 20), typeof(Rigidbody), typeof(BoxCollider));
            pushed = Obj("ball", null, V(0, -20), typeof(Rigidbody), typeof(RandomForceToObj)).GetComponent<Rigidbody>();
        });
        // The saw's running sound is started by hand, so the test can check that stopping on a
        // body silences it.
        saw.GetComponent<AudioSource>().Play();
        EngineHost.Step(5);
        crate.transform.position = saw.Search("wheel").position;
        // A crate on its default layer touching the wheel leaves stopAtPoint at -1, so the saw
        // keeps going.
        EngineHost.Step();
        Assert.Equal(-1, saw.GetComponent<PathFollower>().stopAtPoint);
        // The crate is moved off first so that placing it back on the wheel counts as a fresh
        // touch.
        crate.transform.position = V(0, 20);
        EngineHost.Step();
        // On layer 9, the same crate stops the saw at point 1, starts the fire effect, stops the
        // wheel spinning and swaps the running sound for the burn sound.
        crate.layer = 9;
        crate.transform.position = saw.Search("wheel").position;
        EngineHost.Step();
        Assert.Equal(1, saw.GetComponent<PathFollower>().stopAtPoint);
        Assert.True(saw.Search("fireEffect").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(saw.Search("wheel").GetComponent<rotateObj>().enabled);
        Assert.False(saw.GetComponent<AudioSource>().isPlaying);
        Assert.True(saw.Search("burn").GetComponent<AudioSource>().isPlaying);

        Vector3 first = pushed.velocity;
        Assert.NotEqual(0f, first.x);
        // Counting the eight frames stepped before, the push holds through 198 frames after
        // creation and has changed by frame 213.
        EngineHost.Step(190);
        Assert.Equal(first.x, pushed.velocity.x);
        EngineHost.Step(15);
        Assert.NotEqual(first.x, pushed.velocity.x);
    }

    [Fact]
    public void TutorialTriggerShowsItsMessageAndPauses()
    {
        Play();
        GameObject menu = null, trigger = null;
        EngineHost.Build(() =>
        {
            // The menu is placed under the in-game menu and tagged so that messageTrigger can find
            // it. One frame after being built it is inactive.
            menu = Obj("TutorialMessageMenu", GameObject.FindGameObjectWithTag("InGameMenu").transform, Vector3.zero, typeof(RectTransform), typeof(InGameMenu));
            menu.tag = "TutorialMessageMenu";
            Obj("text", menu.transform, Vector3.zero, typeof(Text), typeof(messageMenuText));
            trigger = Trigger("tip", V(0, 4), typeof(messageTrigger));
            trigger.GetComponent<messageTrigger>().text = "Shoot the boxes";
        });
        EngineHost.Step();
        Assert.False(menu.activeSelf);
        // Entering the tip pauses the game with timeScale 0 and destroys the trigger within that
        // same frame.
        Move(V(0, 4));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(trigger == null);
        // Even with timeScale at zero, 11 frames later the menu is showing, scaled between 1 and
        // 1.11, and holding the tip's text.
        EngineHost.Step(11);
        Assert.True(menu.activeSelf);
        Assert.InRange(menu.transform.localScale.x, 1f, 1.11f);
        Assert.Equal("Shoot the boxes", menu.GetComponentInChildren<Text>().text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MessageClearsAfterTenSecondsOfPlay()
    {
        Play();
        Text text = GameObject.Find("messageText").GetComponent<Text>();
        messageBox.setText("first");
        // The first message's 400 frames do not count toward clearing the second, because the
        // clearing countdown restarts on each setText.
        EngineHost.Step(400);
        messageBox.setText("second");
        EngineHost.Step(250);
        // The 100 paused frames are not counted. "second" is still showing after 250 + 245 = 495
        // frames of play and is cleared by 505.
        Click("PauseBt");
        EngineHost.Step(100);
        Click("ResumeBt");
        EngineHost.Step(245);
        Assert.Equal("second", text.text);
        EngineHost.Step(10);
        Assert.Equal(string.Empty, text.text);
    }

    [Fact]
    public void ExitScoresTheLevelAndNextLevelSavesTheProfile()
    {
        Play();
        User.name = "Ana";
        int coins = User.coins;
        // Kills and collected coins are set directly. The 1250 frames that follow supply the time
        // term.
        SceneLevelController.mLevelStats.enemyKilled = 3;
        SceneLevelController.mLevelStats.level_collectedCoins = 2;
        EngineHost.Step(1250);
        Move(GameObject.Find("Exit").transform.position);
        Assert.Equal(0f, Time.timeScale);
        Transform end = GameObject.FindGameObjectWithTag("EndLevelMenu").transform;
        // Reaching the exit pauses the game, unlocks level 2 and records one high-score entry
        // under the profile name, with the value (1, 375).
        Assert.Equal(2, User.levelUnloked);
        // 3 kills x 100 + 2 coins x 50 + 25 s - 50
        KeyValuePair<string, KeyValuePair<int, int>> entry = Assert.Single(User.highScores);
        Assert.Equal("Ana", entry.Key);
        Assert.Equal(new KeyValuePair<int, int>(1, 375), entry.Value);
        // After 200 frames the end menu shows the counts and the score. A score of 375 earns one
        // star, and with it a 30-coin bonus.
        EngineHost.Step(200);
        Assert.Equal("Enemy killed:3", end.Search("enemyKilledText").GetComponent<Text>().text);
        Assert.Equal("Coins collected:2", end.Search("coinsColectedText").GetComponent<Text>().text);
        Assert.Equal("Score: 375", end.Search("score").GetComponent<Text>().text);
        Assert.Equal(new[] { true, false, false }, new[] { "Star1", "Star2", "Star3" }.Select(s => end.Search(s).gameObject.activeSelf));
        Assert.Equal(coins + 30, User.coins);
        Assert.Equal("+30Coins", GameObject.Find("bonusCoins").GetComponent<Text>().text);

        Click("NextLevelBt");
        Assert.Equal("Level2", Application.loadedLevelName);
        // A new Game object is loaded from storage, so the level and coins checked next must have
        // been saved by NextLevelBt.
        Persistence.currentProfiles = new Game();
        Persistence.Load();
        Assert.Equal(2, User.levelUnloked);
        Assert.Equal(coins + 30, User.coins);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StarsFollowTheEpisodeMaximumAndTheBonusIsPaidOnce()
    {
        // Episode 1's maximum is 3500: one star below 1750, three from 3500.
        foreach (int[] run in new[] { new[] { 17, 1, 1 }, new[] { 18, 0, 2 }, new[] { 34, 2, 2 }, new[] { 35, 1, 3 } })
        {
            // The four scores are 1700, 1750, 3450 and 3500 (the player reaches the exit at once,
            // so there is no time term), giving 1, 2, 2 and 3 stars.
            Play();
            // The profile already has level 5 unlocked, so finishing level 1 must leave it at 5.
            User.levelUnloked = 5;
            int coins = User.coins;
            SceneLevelController.mLevelStats.enemyKilled = run[0];
            SceneLevelController.mLevelStats.level_collectedCoins = run[1];
            Move(GameObject.Find("Exit").transform.position);
            EngineHost.Step(400);
            Transform end = GameObject.FindGameObjectWithTag("EndLevelMenu").transform;
            Assert.Equal(run[2], new[] { "Star1", "Star2", "Star3" }.Count(s => end.Search(s).gameObject.activeSelf));
            // The coin bonus is 30 per star shown, counted from the coins held just before this
            // run.
            Assert.Equal(coins + 30 * run[2], User.coins);
            Assert.Equal(run[0] * 100 + run[1] * 50 - 50, User.highScores.Last().Value.Value);
            Assert.Equal(5, User.levelUnloked);
        }
    }

    [Fact]
    public void CameraFollowsTheWalkingPlayerAndZoomsByDistance()
    {
        Play();
        Transform cam = Camera.main.transform;
        Vector3 offset = cam.position - player.transform.position;
        GameObject sign = null;
        EngineHost.Build(() => sign = Obj("sign", null, V(3, 0), typeof(lookAtCamera)));
        // Holding the horizontal axis for 25 frames walks the player 3.5 to 4.5 units along +x.
        // The camera keeps exactly its starting offset.
        Input.SetAxis("Horizontal", 1);
        EngineHost.Step(25);
        Input.SetAxis("Horizontal", 0);
        Assert.InRange(player.transform.position.x, Spot.x + 3.5f, Spot.x + 4.5f);
        Assert.True(cam.position == player.transform.position + offset);
        EngineHost.Step();
        // One frame later, the sign's forward axis points at the camera.
        Assert.InRange(Vector3.Distance(sign.transform.forward, (cam.position - sign.transform.position).normalized), 0, 0.001f);

        Camera camera = Camera.main;
        Assert.Equal(60f, camera.fieldOfView);
        // Field of view moves between 60 and 70 as distanceToZoomOut changes, settling within 30
        // frames each way.
        camera.GetComponent<zoomOutCamera>().distanceToZoomOut = 20;
        EngineHost.Step(30);
        Assert.Equal(70f, camera.fieldOfView);
        camera.GetComponent<zoomOutCamera>().distanceToZoomOut = 10;
        EngineHost.Step(30);
        Assert.Equal(60f, camera.fieldOfView);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EffectsFollowTheirSources()
    {
        Play();
        HealtBar bar = null;
        Transform spinner = null;
        Renderer belt = null;
        AudioSource speaker = null, fxSound = null;
        ParticleSystem fx = null;
        EngineHost.Build(() =>
        {
            bar = Obj("healtBar", null, V(0, 20), typeof(HealtBar)).GetComponent<HealtBar>();
            Obj("healtLeft", bar.transform, V(0, 20));
            rotateObj spin = Obj("spinner", null, V(0, 22), typeof(rotateObj)).GetComponent<rotateObj>();
            spin.rotationSpeed = 90;
            spin.direction = -1;
            spinner = spin.transform;
            belt = Obj("belt", null, V(0, 24), typeof(Renderer), typeof(shiftTexture)).GetComponent<Renderer>();
            speaker = Obj("speaker", null, V(4, 0), typeof(AudioSource), typeof(increaseSoundAtProximity)).GetComponent<AudioSource>();
            GameObject sparks = Obj("sparks", null, V(0, 26), typeof(ParticleSystem), typeof(AudioSource), typeof(playAudioOnParticle));
            fx = sparks.GetComponent<ParticleSystem>();
            fxSound = sparks.GetComponent<AudioSource>();
        });
        // After 50 frames, a health of 50 shows as a healtLeft x-scale of 0.48.
        bar.currentHealtLeft = 50;
        EngineHost.Step(50);
        Assert.Equal(0.48f, bar.transform.Search("healtLeft").localScale.x, 4);
        // Spinning at 90 with direction -1 leaves the yaw near 270, which is -90 wrapped.
        Assert.InRange(spinner.eulerAngles.y, 269.5f, 270.5f);
        Assert.Equal(0.25f, belt.material.mainTextureOffset.y, 3);
        // At Spot the speaker is 4 units away and plays at 0.5. At 1 unit away it plays at 1, and
        // at 16 units away at 0.
        Assert.Equal(0.5f, speaker.volume, 4);
        Move(V(5, 0));
        Assert.Equal(1f, speaker.volume);
        Move(V(20, 0));
        Assert.Equal(0f, speaker.volume);

        Assert.False(fxSound.isPlaying);
        // Starting the particle system starts its sound on the next frame.
        fx.Play();
        EngineHost.Step();
        Assert.True(fxSound.isPlaying);
        fxSound.Stop();
        fx.Stop();
        EngineHost.Step();
        Assert.True(fxSound.isPlaying);
        Assert.Empty(EngineHost.Errors);
    }
}
