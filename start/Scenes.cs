// The host's part: the levels and prefabs as Unity would load them, with the objects, names and
// components the scripts look up. The art is blank: plain boxes, empty textures, silent sounds.
using UnityEngine;
using UnityStandIn;

public static class Scenes
{
    public const string First = "Intro";

    public static void Register()
    {
        // Each name maps to a builder that Engine.LoadLevel runs when the level loads; registering
        // a name again replaces its builder.
        Engine.Level(First, Intro);
        Engine.Level("START", Start);
        foreach (var map in new[] { "DM-RoomV4", "DM-UbahnV1", "DM-CryoV1" }) Engine.Level(map, Map);
        // PlayerPrefab is a level, not a prefab: its objects are built straight into the scene
        // through LoadLevel, not copied from an asset.
        Engine.Level("PlayerPrefab", PlayerPrefab);
        // A prefab builder runs only on the first load by that name; later loads return the same
        // cached object.
        Engine.Prefab("MoveCube", MoveCubePrefab);
        Engine.Prefab("DeathCameraDummy", DeathCameraPrefab);
        Engine.Prefab("WinnerGuiW", () => new GameObject("WinnerGuiW"));
        // The commas and numbers are part of the lookup name, so a load must use this exact
        // string.
        Engine.Prefab("WinningScreen,100.0,100.0,100.0", () => Box("WinningScreen,100.0,100.0,100.0", null, new Vector3(0, 0, 0), Vector3.one, false));
    }

    /// <summary>
    /// The parent is set before localPosition, so the position is relative to it; with a null
    /// parent it is a world position.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 scale, bool solid)
    {
        var go = Make(name, parent, localPosition);
        go.transform.localScale = scale;
        // Every box is visible with a blank texture; only a solid one also gets a BoxCollider.
        go.AddComponent<Renderer>().material.mainTexture = new Texture("blank");
        if (solid) go.AddComponent<BoxCollider>();
        return go;
    }

    static void Intro()
    {
        // The intro script gets its three textures before its Awake, which runs only after the
        // whole level is built.
        var intro = Make("Intro", null, Vector3.zero).AddComponent<_Gui_RatSide>();
        intro.rat = new Texture("rat");
        intro.grau = new Texture("grau");
        intro.logo = new Texture("logo");
        Make("PlayerName", null, Vector3.zero).AddComponent<PlayerName>();
        Make("KongAPI", null, Vector3.zero).AddComponent<KongAPI>().Submitted = new Texture("Submitted");
    }

    static void Start()
    {
        var go = Make("MainMatchmaker", null, Vector3.zero);
        var mm = go.AddComponent<MainMatchmaker>();
        // colorB is opaque black and colorW opaque white, the same pair the scoreboard gets below.
        mm.colorB = new Color(0, 0, 0, 1);
        mm.colorW = new Color(1, 1, 1, 1);
        mm.kill_img = new Texture("kill");
        mm.Doublekill_img = new Texture("Doublekill");
        mm.Tripplekill_img = new Texture("Tripplekill");
        mm.Megakill_img = new Texture("Megakill");
        mm.Ultrakill_img = new Texture("Ultrakill");
        mm.Monsterkill_img = new Texture("Monsterkill");
        mm.Holyshit_img = new Texture("Holyshit");
        var board = go.AddComponent<Scoreboard>();
        board.colorB = new Color(0, 0, 0, 1);
        board.colorW = new Color(1, 1, 1, 1);
        board.ScoreBG = new Texture("ScoreBG");
        board.ScoreBG2 = new Texture("ScoreBG2");
        go.AddComponent<PhotonView>();
        go.AddComponent<HighScoresJava>();
    }

    // Level geometry under a _RenameToMesh parent: a floor whose top is at height 0 and a wall ahead.
    static void Map()
    {
        var level = Make("Level", null, Vector3.zero);
        // The floor's centre at y -0.5 with height 1 spans -1 to 0; the wall, centred at (0, 3,
        // 20), stands from 0 to 6 high across z 19.5 to 20.5.
        foreach (var part in new[] { Box("Floor", level.transform, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60), false),
                                     Box("Wall", level.transform, new Vector3(0, 3, 20), new Vector3(60, 6, 1), false) })
            part.AddComponent<MeshCollider>().sharedMesh = new Mesh();
        // Any Awake here waits until the whole level is built, so polySurface16 and announcer
        // below already exist then.
        level.AddComponent<_RenameToMesh>();
        Box("polySurface16", null, new Vector3(0, -10, 0), Vector3.one, false);
        Make("announcer", null, Vector3.zero).AddComponent<AudioSource>();
    }

    static void PlayerPrefab()
    {
        var player = Make("Player1", null, new Vector3(0, 0.45f, 0));
        player.AddComponent<Player>().jump = new AudioClip("jump");
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<groundcoll_script>();
        // Local y 0.45 under Player1, itself at 0.45, puts the weapon pivot at world y 0.9, the
        // height the Main Camera is made at.
        var dummy = Make("WaffeInstaDummy", player.transform, new Vector3(0, 0.45f, 0));
        var weapon = Box("WAFFEInsta1", dummy.transform, new Vector3(0.25f, -0.25f, 0.576f), Vector3.one, false);
        weapon.AddComponent<PlayerWepCol>();
        weapon.AddComponent<Qualitytest>();
        foreach (var part in new[] { "WAFFE_InstaModelMuzzle1", "duese1", "duese2", "WeaponLoader" })
            Box(part, weapon.transform, Vector3.zero, Vector3.one, false);

        // The camera is a root object, not a child of Player1.
        var cam = Make("Main Camera", null, new Vector3(0, 0.9f, 0));
        cam.AddComponent<Camera>();
        cam.AddComponent<Cam>().FireSound = new AudioClip("fire");
        cam.AddComponent<AudioSource>();
        Make("HitSound", cam.transform, Vector3.zero).AddComponent<AudioSource>().clip = new AudioClip("hit");

        // These three are parked high, at y 1000 and 9999, far above the floor.
        Box("RailgunProj", null, new Vector3(0, 1000, 0), Vector3.one, false);
        Make("ExploChecker", null, new Vector3(0, 1000, 0));
        Make("BulletShooter", null, new Vector3(0, 9999, 0)).AddComponent<BulletDecals>();
        // DecalOther names the second decals object made in the loop below.
        Make("BulletShooterOther", null, new Vector3(0, 9999, 0)).AddComponent<BulletDecalsOther>().DecalOther = "Bullet Decals Other";
        foreach (var decals in new[] { "Bullet Decals MainPlayer", "Bullet Decals Other" })
        {
            var go = Make(decals, null, Vector3.zero);
            go.AddComponent<DS_Decals>();
            Box("Decals Mesh Renderer", go.transform, Vector3.zero, Vector3.one, false);
        }

        Make("FPS", null, Vector3.zero).AddComponent<FPS1>();
        var speed = Make("Speed", null, Vector3.zero);
        speed.AddComponent<GUIText>();
        speed.AddComponent<GuiSpeed>();
        Make("IngameMenu", null, Vector3.zero).AddComponent<IngameMenu>();
    }

    // A player's body: a box with its model child and the model's spawn-protect shell, hidden.
    static GameObject MoveCubePrefab()
    {
        // Scale 1 by 2 by 1 and solid: the only box in these builders that gets a BoxCollider.
        var body = Box("MoveCube", null, Vector3.zero, new Vector3(1, 2, 1), true);
        body.AddComponent<PhotonView>();
        body.AddComponent<MoveCube>();
        var model = Box("Model", body.transform, Vector3.zero, Vector3.one, false);
        Box("SpawnProtect", model.transform, Vector3.zero, Vector3.one, false).renderer.enabled = false;
        return body;
    }

    static GameObject DeathCameraPrefab()
    {
        var dummy = Make("DeathCameraDummy", null, Vector3.zero);
        dummy.AddComponent<__DeathCamera>();
        // The death camera sits 2 up and 6 back from the dummy, and PressFire sits 2 ahead of and
        // 0.5 below the camera.
        var cam = Make("DeathCamera", dummy.transform, new Vector3(0, 2, -6));
        cam.AddComponent<Camera>();
        Box("PressFire", cam.transform, new Vector3(0, -0.5f, 2), Vector3.one, false).AddComponent<PressFireToRespawn>();
        return dummy;
    }
}
