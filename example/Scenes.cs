/*
 * Builds every scene the game can load in code, in place of scene files. The static constructor
 * registers eight set-ups with Engine.AddScene, and their order gives the build indices, so
 * introScene is index 0 and is what Start loads. The prefab fields are made by their initialisers
 * before that constructor body runs, and Engine.Prefab keeps them out of the roots, so they
 * outlive Engine.Reset and scene loads and are shared by every fight. Each set-up runs inside
 * Engine.Load after the old scene's non-persistent objects are removed and before Awake and Start
 * are sent. It calls Controllers, then adds its own objects through Make, Child, Thing and Box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list and each scene's set-up: the objects, children and inspector values that the
/// scripts read, as the engine's scene files would hold them. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each template is tagged before its build action runs, and each box size is the side of a
    /// square collider: bullets 0.3, the attack 0.5, the explosion 0.8.
    /// </summary>
    static readonly GameObject textAnimation = Prefab("TextAnimation", "", go =>
    {
        go.AddComponent<TextAnimation>();
        Child(go, "text", Vector3.zero).AddComponent<Text>().color = Color.white;
    });
    static readonly GameObject bullet = Prefab("Bullet", "Enemy", go => Box(go, 0.3f).gameObject.AddComponent<Bullet>());
    static readonly GameObject targetsBullet = Prefab("TargetsBullet", "Enemy", go => Box(go, 0.3f).gameObject.AddComponent<TargetsBullet>());
    static readonly GameObject attack = Prefab("Attack", "Attack", go => Box(go, 0.5f).gameObject.AddComponent<AttackScript>());
    static readonly GameObject explosion = Prefab("Explosion", "Enemy", go => Box(go, 0.8f).gameObject.AddComponent<ExplosionScript>());
    /// <summary>
    /// The warning has no collider, so Host.Screen lists its instances under warnings but never in
    /// the touch list.
    /// </summary>
    static readonly GameObject warning = Prefab("Warning", "", go => go.AddComponent<FightWarning>());

    static Scenes()
    {
        // The order here is the build index: introScene 0, mainScene 1, and so on up to endScene
        // 7. SceneManager.LoadScene by name finds the same index.
        Engine.AddScene("introScene", Intro);
        Engine.AddScene("mainScene", MainWorld);
        // The dummy fight gives the enemy 3 hit points and the other fights give 5; each adds its
        // own script to the boss that Fight returns.
        Engine.AddScene("dummyFightScene", () => Fight(3).AddComponent<DummyFight>());
        Engine.AddScene("brainFightScene", () => Fight(5).AddComponent<BrainFight>());
        Engine.AddScene("heartFightScene", () => Fight(5).AddComponent<HeartFight>());
        Engine.AddScene("soulFightScene", () => Fight(5).AddComponent<SoulFight>());
        Engine.AddScene("youFightScene", You);
        Engine.AddScene("endScene", End);
    }

    /// <summary>A new game from the first scene of the build list.</summary>
    public static void Start()
    {
        // Reset empties the old game but leaves the prefabs alone, because they stand in no root
        // list.
        Engine.Reset();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // LoadScene only records index 0. This frame advances the clock to 1/60 s with no objects
        // to update, and at its end it builds the intro and sends Awake and Start to the intro's
        // objects.
        Engine.Frame();
    }

    /// <summary>
    /// The tag is set before build runs, so build can change it.
    /// </summary>
    static GameObject Prefab(string name, string tag, System.Action<GameObject> build)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        build(prefab);
        return prefab;
    }

    static GameObject Make(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = Make(name, localPosition);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// A square collider with the given side. The stub's Collider2D.Distance scales it by the
    /// object's scale, and Engine's physics reports a pair once the two squares overlap.
    /// </summary>
    static Collider2D Box(GameObject go, float size)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(size, size);
        return box;
    }

    // GameController and SoundController stand in every scene, so that any scene can start alone.
    static void Controllers()
    {
        // The two teleport positions are x 30 and x 70. MainWorld puts the hallway at x 33 and the
        // soul and bed near x 70.
        GameController gc = Make("GameController", Vector3.zero).AddComponent<GameController>();
        gc.textAnimation = textAnimation;
        gc.doorTeleportPosition = new Vector3(30, 0, 0);
        gc.finalRoomTeleportPosition = new Vector3(70, 0, 0);

        GameObject sound = Make("SoundController", Vector3.zero);
        sound.AddComponent<AudioSource>();
        SoundController sc = sound.AddComponent<SoundController>();
        // Each clip gets a name because Host.Screen prints the playing clip's name in its music
        // column.
        sc.a = new AudioClip { name = "a" };
        sc.stretchedA = new AudioClip { name = "stretchedA" };
        sc.stretchedB = new AudioClip { name = "stretchedB" };
        sc.b = new AudioClip { name = "b" };
        sc.bossB = new AudioClip { name = "bossB" };
        sc.bossC = new AudioClip { name = "bossC" };
        sc.teleport = new AudioClip { name = "teleport" };
        sc.wush = new AudioClip { name = "wush" };
        sc.dummyR = new AudioClip { name = "dummyR" };
        sc.dummy = new AudioClip { name = "dummy" };
    }

    // Child 0 is the vision blocker; the stars come after it.
    static GameObject Camera(Vector3 position, float blockerAlpha, int stars)
    {
        // The camera keeps the given x and y but sits at z -10, ten units in front of the z 0
        // plane where the scene's objects stand.
        GameObject camera = Make("Main Camera", new Vector3(position.x, position.y, -10));
        camera.AddComponent<Camera>();
        CameraBehavior behavior = camera.AddComponent<CameraBehavior>();
        // This alpha is the starting darkness that Host.Screen prints as dark: 0 in the intro and
        // end scenes, 1 in the main world and the fights.
        behavior.CurrentVisionBlockerAlpha = blockerAlpha;
        Child(camera, "visionBlocker", new Vector3(0, 0, 1)).AddComponent<SpriteRenderer>().color = Color.black;
        for (int i = 0; i < stars; i++)
        {
            // Stars are spread one unit apart along x, starting from -1, at y 3 and z 20; with
            // three stars, x is -1, 0 and 1.
            Child(camera, "star", new Vector3(i - 1, 3, 20)).AddComponent<SpriteRenderer>();
        }
        return camera;
    }

    static void Intro()
    {
        Controllers();
        Camera(Vector3.zero, 0, 0);
        Make("intro", Vector3.zero).AddComponent<LoadSceneAfterDelay>();
    }

    /// <summary>
    /// A sprite with a unit square collider. A thing made inactive is skipped by Engine.Active, so
    /// it neither updates nor collides until something activates it.
    /// </summary>
    static GameObject Thing(string name, Vector3 position, bool active = true)
    {
        GameObject thing = Make(name, position);
        thing.AddComponent<SpriteRenderer>();
        Box(thing, 1);
        thing.SetActive(active);
        return thing;
    }

    static SwitchSceneOnEnter Switch(GameObject thing, string command, params string[] text)
    {
        SwitchSceneOnEnter switcher = thing.AddComponent<SwitchSceneOnEnter>();
        switcher.TargetGameControllerCommand = command;
        // The first string goes to text and the rest to moreText. For "A training dummy.", "It
        // wants to spar." that is one line in each, and with no strings text is "" and moreText is
        // empty.
        switcher.text = text.Length > 0 ? text[0] : "";
        switcher.moreText = new List<string>(text.Length > 1 ? text[1..] : new string[0]);
        return switcher;
    }

    static TeleportEntrance Teleporter(string name, Vector3 position, Vector3 target, string text, float zoom, Color background, Color stars)
    {
        // Building on Thing gives the entrance the unit collider that the player steps onto.
        TeleportEntrance teleporter = Thing(name, position).AddComponent<TeleportEntrance>();
        teleporter.teleportPosition = target;
        teleporter.text = text;
        teleporter.cameraZoom = zoom;
        teleporter.cameraBackground = background;
        teleporter.starsBackground = stars;
        return teleporter;
    }

    static void MainWorld()
    {
        Controllers();

        // The player starts at (-4, 0), three units below the dummy at (-4, 3).
        GameObject player = Make("player", new Vector3(-4, 0, 0));
        player.AddComponent<SpriteRenderer>();
        // Only this player has a Rigidbody2D, so the stub physics moves it from its velocity; the
        // fight player has none.
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.8f);
        player.AddComponent<PlayerCharacterController>();
        // Child 0 is the side-facing overlay and child 1 the down-facing one.
        Child(player, "side", Vector3.zero).AddComponent<SpriteRenderer>();
        Child(player, "down", Vector3.zero).AddComponent<SpriteRenderer>();

        // The camera starts over the player and follows it, fully blocked (alpha 1) and with three
        // stars.
        GameObject camera = Camera(player.transform.position, 1, 3);
        camera.GetComponent<CameraBehavior>().followTarget = player;
        // The home color is (20, 27, 38) out of 255, about (0.078, 0.106, 0.149); teleporterBack
        // is given the same color.
        Color home = new Color(20 / 255f, 27 / 255f, 38 / 255f);
        camera.GetComponent<Camera>().backgroundColor = home;

        // Child 0 holds the page and child 1 is the blinking continue marker.
        GameObject textBox = Make("textBox", Vector3.zero);
        // The text box starts with an empty target text.
        textBox.AddComponent<TextBoxController>().targetText = "";
        Child(textBox, "text", Vector3.zero).AddComponent<Text>();
        GameObject marker = Child(textBox, "continue", Vector3.zero);
        marker.AddComponent<Image>();
        marker.AddComponent<BlinkImage>();

        EnemyController ec = Make("EnemyController", Vector3.zero).AddComponent<EnemyController>();
        // Dummy and dummyBroken, fridge and fridgeOpen, and door and doorOpen each share one
        // position, and the second of each pair starts inactive; the moon and the sun also start
        // inactive.
        ec.dummy = Thing("dummy", new Vector3(-4, 3, 0));
        Switch(ec.dummy, "GoToDummyFight", "A training dummy.", "It wants to spar.");
        ec.dummyBroken = Thing("dummyBroken", new Vector3(-4, 3, 0), false);
        ec.brain = Thing("brain", new Vector3(0, 0, 0));
        Switch(ec.brain, "GoToBrainFight");
        ec.moon = Thing("moon", new Vector3(0, 4, 0), false);
        ec.moon.AddComponent<SpinObject>();
        ec.fridge = Thing("fridge", new Vector3(-4, -3, 0));
        Switch(ec.fridge, "GoToHeartFight", "A humming fridge.");
        ec.fridgeOpen = Thing("fridgeOpen", new Vector3(-4, -3, 0), false);
        ec.sun = Thing("sun", new Vector3(-6, -5, 0), false);
        ec.door = Thing("door", new Vector3(-8, 0, 0));
        ec.door.AddComponent<DoorScript>();
        ec.doorOpen = Thing("doorOpen", new Vector3(-8, 0, 0), false);
        // The switch sits on doorOpen, which starts inactive, so it can only fire once that object
        // is active.
        Switch(ec.doorOpen, "DoorEntered");

        // Beyond the open door: the room that loops, then the final room.
        Switch(Thing("hallway", new Vector3(33, 0, 0)), "StartRoomLoop", "The hallway goes on.");
        // The soul stands three units above gc.finalRoomTeleportPosition (70, 0), and the bed
        // starts inactive.
        ec.soul = Thing("soul", new Vector3(70, 3, 0));
        Switch(ec.soul, "GoToSoulFight", "A soul.");
        ec.bed = Thing("bed", new Vector3(75.5f, 0, 0), false);
        Switch(ec.bed, "GoToYouFight", "Your bed.");

        // The target (20, 0) lies three units below teleporterBack at (20, 3). With a unit box and
        // the player's 0.8 box, the gap is 3 - (1 + 0.8) / 2 = 2.1, so the player does not arrive
        // overlapping the way back.
        Teleporter("teleporter", new Vector3(-1, -3, 0), new Vector3(20, 0, 0), "", 6, new Color(0.1f, 0.05f, 0.2f), Color.red).gameObject.AddComponent<SpinObject>();
        // The way back lands at (-1, -1.5), 1.5 above the teleporter, which leaves a gap of 1.5 -
        // 0.9 = 0.6, so arriving does not touch the teleporter again.
        Teleporter("teleporterBack", new Vector3(20, 3, 0), new Vector3(-1, -1.5f, 0), "Back home.", 5, home, Color.white);

        TextOnEnter sign = Thing("sign", new Vector3(-7, 3, 0)).AddComponent<TextOnEnter>();
        // The doubled backslash puts a backslash followed by an n into the string, not a line
        // break.
        sign.TextToSpawn = "A sign.\\nIt says nothing.";
        sign.TextDuration = 4;
        // The hint is made with Make, not Thing, so it has no collider and can fire only through
        // triggerOnSpawn.
        TextOnEnter hint = Make("hint", new Vector3(-4, 1.5f, 0)).AddComponent<TextOnEnter>();
        hint.TextToSpawn = "Walk with WASD.";
        hint.TextDuration = 3;
        hint.triggerOnSpawn = true;

        // The sky lies at z 30, behind the objects at z 0.
        GameObject sky = Make("sky", new Vector3(0, 0, 30));
        sky.AddComponent<SpriteRenderer>();
        sky.AddComponent<ParallaxBackground>();
        GameObject cloud = Child(sky, "cloud", new Vector3(0, 5, 0));
        cloud.AddComponent<SpriteRenderer>().size = new Vector2(4, 1);
        cloud.AddComponent<ParallaxEffect>().parallaxSpeedX = 1;
    }

    // The arena, its player, the bars and the camera; the boss stands above the arena.
    static GameObject Fight(int enemyHp)
    {
        Controllers();
        // Fight cameras start fully blocked, with no stars, and get a CameraShake.
        GameObject camera = Camera(Vector3.zero, 1, 0);
        camera.AddComponent<CameraShake>();

        FightController fc = Make("FightController", Vector3.zero).AddComponent<FightController>();
        // Hit points start full: the current and the maximum are both enemyHp.
        fc.EnemyHp = fc.MaxEnemyHp = enemyHp;
        fc.BulletPrefab = bullet;
        fc.TargetsBulletPrefab = targetsBullet;
        fc.AttackPrefab = attack;
        fc.WarningPrefab = warning;
        fc.ExplosionPrefab = explosion;

        GameObject arena = Make("arena", Vector3.zero);
        // The arena is a 10 by 10 sprite centred on the origin, so its edges lie at plus and minus
        // 5.
        arena.AddComponent<SpriteRenderer>().size = new Vector2(10, 10);
        arena.AddComponent<FightDeltoid>();
        GameObject player = Make("player", Vector3.zero);
        player.AddComponent<SpriteRenderer>();
        // The fight player has a 0.5 box and no Rigidbody2D.
        Box(player, 0.5f);
        player.AddComponent<FightPlayerController>();

        // Child 0 is the player's bar and child 1 the enemy's, each with its fill and its text.
        GameObject bars = Make("healthBars", Vector3.zero);
        bars.AddComponent<HealthBarController>();
        foreach (string side in new[] { "playerBar", "enemyBar" })
        {
            GameObject bar = Child(bars, side, Vector3.zero);
            Child(bar, "fill", Vector3.zero).AddComponent<Image>();
            Child(bar, "text", Vector3.zero).AddComponent<Text>();
        }

        // The boss at y 6 stands one unit above the arena's top edge at 5 and has no collider.
        GameObject boss = Make("boss", new Vector3(0, 6, 0));
        boss.AddComponent<SpriteRenderer>();
        return boss;
    }

    static void You()
    {
        GameObject boss = Fight(5);
        // With its 0.8 box, the head at y 4.7 spans 4.3 to 5.1, so it reaches just past the
        // arena's top edge. It carries the same Enemy tag as the bullet prefabs.
        GameObject head = Make("youHead", new Vector3(0, 4.7f, 0));
        head.tag = "Enemy";
        Box(head, 0.8f);
        boss.AddComponent<YouFight>().head = head;
    }

    static void End()
    {
        Controllers();
        Camera(Vector3.zero, 0, 0);
        // The end scene holds no player, only the controllers, the camera and the completion text.
        GameObject completion = Make("completionTime", Vector3.zero);
        completion.AddComponent<Text>();
        completion.AddComponent<CompletionTimeText>();
    }
}
