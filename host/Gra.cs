// Builds the scene "gra" in code, as the scene file would hold it (there is no scene file): the named objects the
// game finds, one object for each of the game's scripts, the blank placeholder prefabs with the colliders and tags the
// code tests, and the Inspector's wiring of the public fields (Wire). Nothing is drawn: art is blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Gra
{
    /// <summary>
    /// These must match the layers the scripts test; the prefabs and the vehicle take them from
    /// here.
    /// </summary>
    public const int CarLayer = 10, ObstacleLayer = 9, BonusLayer = 12;
    static GameObject uiRoot, prefabs;
    static readonly Assembly game = typeof(mainSteering).Assembly;

    // Scripts that live on prefabs, not in the scene, and twins that the scene does not hold.
    static readonly HashSet<string> notInScene = new HashSet<string>
    {
        "obstacle", "cp", "growing_obstacle", "lerpTest", "obstaclesPoolChild", "nvidiaCubeReporter", "nvidiaVisibilityChecker", "MultiplayerRez",
        "BonusLCG", "EventLCG",
    };

    // The components the scripts ask of their own object.
    static readonly Dictionary<string, string> own = Table(@"
autoSetActivePanel UIPanel|buttonsController UIPanel|fbImageLoader UITexture|getHighscore UILabel|hideWithParent UIPanel|
inputDetector UILabel|kamcordUI UISprite|lastSaveLabel UILabel|minileaderboardHandler UIPanel|nvidiaVisibilityChecker MeshRenderer|
shieldUIScroll UIPanel|skillLabel UILabel|sliderToSkillVal UISlider|sliderValues UISlider|statystyki UILabel|
store_handler UILabel UIPanel|tweener UIPanel|wyjazdZPanelem UIPanel|startHejka loadingCircle UISprite|loadingCircle UISprite|skipTutorial UIPanel");

    // Scripts that share one object (the messages one sends to its own object reach the others).
    static readonly Dictionary<string, string> together = new Dictionary<string, string>
    {
        ["loadMenu"] = "firstRun", ["fasterGetWar"] = "firstRun",
    };

    public static void Start()
    {
        // Registered before the first build, so that later loads of a level can go through Build
        // too.
        EngineLoop.SceneBuilder = Build;
        Build("gra");
    }

    public static void Build(string level)
    {
        EngineLoop.BeginLoad();
        uiRoot = new GameObject("UI Root");
        prefabs = new GameObject("prefabs");
        BuildWorld();
        // The parts run before the loop below, so the scripts they already placed are not added a
        // second time.
        Run(); GameOver(); Backend(); Shop(); Multiplayer(); Social(); Menus(); Realtime();
        // Every concrete MonoBehaviour of the game that no scene object holds yet gets an object,
        // except those in notInScene.
        foreach (var type in game.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !notInScene.Contains(t.Name)))
            if (!EngineLoop.Scene.Any(g => g.GetComponent(type) != null))
            {
                // A script in together, on either side, lands on the object named after its host,
                // whichever of the two comes first. When TryGetValue fails, the second test sets
                // host to the script's own name, so firstRun hosts itself. Any other script gets a
                // child of UI Root named after it.
                var g = together.TryGetValue(type.Name, out var host) || together.ContainsValue(host = type.Name) ? EngineLoop.Scene.FirstOrDefault(x => x.name == host) ?? Child(uiRoot, host) : Child(uiRoot, type.Name);
                // The listed components go on before the script, so they are there when it asks
                // its own object for them; names are split on spaces.
                if (own.TryGetValue(type.Name, out var kinds))
                    foreach (var k in kinds.Split(' ')) g.AddComponent(EngineLoop.FindType(k));
                g.AddComponent(type);
            }
        // Setup and Wire run only after every object exists, because Get finds only what is
        // already in the scene.
        Setup();
        Wire();
        EngineLoop.MakePrefab(prefabs);
        EngineLoop.EndLoad();
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var g = new GameObject(name);
        // Passing false keeps the local transform, so positions set after this call are local to
        // the parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        foreach (var c in components) g.AddComponent(c);
        return g;
    }

    // A button that the scene wires to a method of another object (NGUI's UIButtonMessage).
    static GameObject ButtonMessage(GameObject button, GameObject target, string function)
    {
        var m = button.AddComponent<UIButtonMessage>();
        m.target = target;
        m.functionName = function;
        return button;
    }

    // A panel hidden until the game shows it.
    static GameObject ShutPanel(GameObject g)
    {
        var panel = g.GetComponent<UIPanel>();
        // Both are needed: the panel is disabled and also fully transparent.
        panel.enabled = false;
        panel.alpha = 0;
        return g;
    }

    // The car, its camera, the music, the UI's roots, and the prefabs.
    static void BuildWorld()
    {
        var vehicle = new GameObject("vehicle") { layer = CarLayer, tag = "Player" };
        vehicle.transform.position = new Vector3(0, 0.363188f, 0);
        vehicle.AddComponent<mainSteering>();
        vehicle.AddComponent<RewindManager>();
        var body = vehicle.AddComponent<Rigidbody>();
        body.useGravity = false;
        vehicle.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        var joint = Child(vehicle, "joint");
        var cam = Child(joint, "Game_Camera", typeof(Camera), typeof(disortion), typeof(MotionBlur), typeof(FastBloom), typeof(Bloom),
            typeof(imageEffectsSwitcher), typeof(hiResSnapshot), typeof(eq), typeof(nvidiaCameraVisibilityTool));
        cam.transform.localPosition = new Vector3(0, 3, -8);
        Child(null, "AudioCamera", typeof(AudioSource), typeof(AudioListener));
        Child(null, "audio_camera_2", typeof(AudioSource));
        Child(null, "dzwieki", typeof(AudioSource));
        Child(null, "swiatlo", typeof(Light));
        Child(null, "DataspinManager", typeof(DataspinManager), typeof(DataspinPrices), typeof(GetCountry));
        Child(null, "multiPlayerThings", typeof(getChallenges), typeof(LGC), typeof(bonux_LGC), typeof(event_LGC), typeof(multiplayerRez));
        Child(null, "ControllerObject", typeof(PadController));
        Child(uiRoot, "HEADERR", typeof(UILabel));
        Child(uiRoot, "creditss", typeof(UILabel));
        var ui = Child(uiRoot, "UI", typeof(UIPanel), typeof(UIColorChanger));
        var table = Child(uiRoot, "highscore_panel", typeof(UIPanelAlpha));
        Child(table, "hajskory", typeof(UIPanelAlpha));
        // Ten labels, score_0 to score_9, to go with highscoresCount = 10 in Setup.
        for (int i = 0; i < 10; i++) Child(table, "score_" + i, typeof(UILabel));
        var start = Child(uiRoot, "Start_Panel", typeof(UIPanel));
        ButtonMessage(Child(start, "start"), vehicle, "StartGry").AddComponent<start>();
        Upgrades();
        BuildPrefabs();
    }

    // The shop's upgrades tab: one upgrade for each level the run reads, its costs in V$ by level and how it is shown.
    static void Upgrades()
    {
        var tab = Child(uiRoot, "upgrades", typeof(UIPanel));
        foreach (var (pref, unit, info) in new[] {
            ("immune_level", "sec", "invulnerability "), ("slowmo_level", "sec", "slow motion "), ("points_level", "pointsx100", "points bonus "),
            ("accel_level", "p", "high speed points "), ("event_f_level", "freq", "events "), ("event_b_level", "pointsx500", "event bonus "),
            ("freq_level", "freq", "bonuses "), ("nearMiss_level", "nearmiss", ""), ("comboTime_level", "time01", "combo time ") })
        {
            var u = Child(tab, pref, typeof(upgradesFramework)).GetComponent<upgradesFramework>();
            // The pref name is also used as the sku.
            u.upgradePrefName = u.sku = pref;
            u.unitType = unit;
            u.textInfo = info;
            // The cost is 5000 * level squared: level 1 costs 5000, level 2 costs 20000, level 16
            // costs 1280000. The levels required run from 0 to 15.
            u.costs = Enumerable.Range(1, 16).Select(n => 5000 * n * n).ToArray();
            u.levelsRequired = Enumerable.Range(0, 16).ToArray();
        }
    }

    // Blank prefabs: a unit box scaled by the scripts that size them, with the tags and layers the code tests.
    static void BuildPrefabs()
    {
        // Obstacles are solid colliders (not triggers); bonuses are triggers.
        var obstacle = Prefab("obstacle", "Obstacle", ObstacleLayer, false, typeof(obstacle));
        var multi = Prefab("multiPlayerObstacle", "m_obstacle", ObstacleLayer, false, typeof(obstacle));
        var falling = Prefab("falling_obstacle", "event_cube", ObstacleLayer, false, typeof(cp));
        var growing = Prefab("growing_obstacle", "event_cube", ObstacleLayer, false, typeof(growing_obstacle));
        foreach (var bonus in new[] { "slowmo", "immune", "points", "harvest" })
        {
            var b = Prefab(bonus + "_gameobject", bonus, BonusLayer, true);
            b.transform.localScale = new Vector3(6, 6, 6);
        }
        // The tunnel of death: two walls of event cubes and the checkpoint trigger that ends the event.
        var tunnel = Child(prefabs, "big_cubes");
        for (int i = 0; i < 2; i++)
        {
            var wall = Child(tunnel, "wall", typeof(BoxCollider));
            wall.tag = "event_cube";
            wall.layer = ObstacleLayer;
            // Walls 20 thick at x = ±30 leave a gap 40 wide. Each wall is centred at z 300 and is
            // 600 long, so it spans z 0 to 600.
            wall.transform.localPosition = new Vector3(i == 0 ? -30 : 30, 0, 300);
            wall.transform.localScale = new Vector3(20, 100, 600);
        }
        var checkpoint = Child(tunnel, "checkpoint", typeof(BoxCollider));
        checkpoint.tag = "checkpoint";
        checkpoint.layer = BonusLayer;
        checkpoint.GetComponent<BoxCollider>().isTrigger = true;
        // The checkpoint lies just past the walls' end, and at 1000 wide it cannot be driven
        // around.
        checkpoint.transform.localPosition = new Vector3(0, 0, 620);
        checkpoint.transform.localScale = new Vector3(1000, 100, 2);
        // The tutorial's obstacles: the trigger zones ahead that tell the steps apart.
        Tutorial("obstacle_1", ("lewo", -100), ("prawo", 100));
        Tutorial("obstacle_2", ("dobrze", 100), ("zle", -100));
        // The MeshRenderer is needed because nvidiaVisibilityChecker reads its own renderer.
        var nvidia = Prefab("nvidia_cube", "Untagged", BonusLayer, true, typeof(nvidiaVisibilityChecker), typeof(nvidiaCubeReporter), typeof(MeshRenderer));
        nvidia.transform.localScale = new Vector3(6, 6, 6);
        var pointsTutorial = Prefab("pointsTutorial", "Untagged", BonusLayer, true);
        pointsTutorial.transform.localScale = new Vector3(6, 6, 6);
        var failed = Child(pointsTutorial, "pointsFailed", typeof(BoxCollider));
        failed.layer = BonusLayer;
        failed.GetComponent<BoxCollider>().isTrigger = true;
        failed.transform.localPosition = new Vector3(0, 0, 10);
        failed.transform.localScale = new Vector3(0.5f, 50, 0.5f);   // a bar that the tutorial's rotation lays across the road behind the cube
    }

    static GameObject Prefab(string name, string tag, int layer, bool trigger, params Type[] scripts)
    {
        var g = Child(prefabs, name, scripts);
        g.tag = tag;
        g.layer = layer;
        // Every prefab gets a BoxCollider on top of its scripts.
        g.AddComponent<BoxCollider>().isTrigger = trigger;
        return g;
    }

    static void Tutorial(string name, params (string zone, float x)[] zones)
    {
        var wall = Child(prefabs, name);
        wall.transform.localScale = new Vector3(20, 100, 20);
        foreach (var (zone, x) in zones)
        {
            var z = Child(wall, zone, typeof(BoxCollider));
            z.layer = BonusLayer;
            z.GetComponent<BoxCollider>().isTrigger = true;
            // The offset is divided by 20 because the parent is scaled by 20, so ±100 lands at
            // ±100 in the world. Each zone ends up 180 × 100 × 20. Zones centred at ±100 leave a
            // gap 20 wide in the middle, as wide as the wall.
            z.transform.localPosition = new Vector3(x / 20, 0, 0);
            z.transform.localScale = new Vector3(9, 1, 1);
        }
    }

    // Each part of the game adds its objects, prefabs and wiring in a file of its own (Gra.<Part>.cs).
    static partial void Run();
    static partial void GameOver();
    static partial void Backend();
    static partial void Shop();
    static partial void Multiplayer();
    static partial void Social();
    static partial void Menus();
    static partial void Realtime();

    // What the Inspector sets on the scripts beyond their own defaults.
    static void Setup()
    {
        var levels = Get<levelSystem>();
        levels.levelCap = 20;
        // There are 21 caps, 1000 to 21000, one for each of the 21 titles.
        levels.levelCaps = Enumerable.Range(1, 21).Select(n => n * 1000).ToArray();
        levels.titles = new[] { "novice", "rookie", "driver", "racer", "speeder", "drifter", "ace", "pro", "expert", "master", "champion",
            "hero", "legend", "voxel rider", "voxel racer", "voxel master", "rush rider", "rush master", "rush legend", "rush god", "voxel god" };
        Get<firstRun>().cyferka = 1;
        Get<mainSteering>().sensitivity = 0.5f;
        Get<highscores>().highscoresCount = 10;
        Get<leaderBoardWyjazd>().czas = 0.5f;
    }

    /// <summary>
    /// Returns the first match in scene order, or null when there is none; Setup therefore needs
    /// each of its scripts to be in the scene.
    /// </summary>
    public static T Get<T>() where T : Component =>
        EngineLoop.Scene.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
}
