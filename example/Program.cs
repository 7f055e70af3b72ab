// Does Unity's part for the game's scripts: builds each scene from the plainest blank objects that
// the scripts' public fields and look-ups need, runs the frames from the splash screen on, and takes
// a player's taps as typed commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as a closure in Engine.scenes, records which button calls which script method,
/// and turns text commands into taps, moves and frames. The static fields are reset each time a
/// scene loads, so they always describe the current scene only.
/// </summary>
public static class Game
{
    /// <summary>Each on-screen button: the public method it is wired to, and whose.</summary>
    static readonly List<(string method, GameObject button, MonoBehaviour script)> buttons = new List<(string, GameObject, MonoBehaviour)>();
    /// <summary>
    /// Parent of every UI object made without an explicit parent. A new one is made on each scene
    /// load, and Show prints every direct child of it, so a screen panel is listed whenever it is
    /// active, even with no component to report.
    /// </summary>
    static GameObject canvas;
    /// <summary>The player's vehicle in gameplay.</summary>
    public static GameObject player;

    /// <summary>
    /// Passing the word colours among the arguments swaps the vehicle selection scene for the
    /// colour selection one. The loop ends when Engine.quit is set or standard input runs out,
    /// where ReadLine gives null.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Contains("colours"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Hands the build list to the engine and opens scene 0.</summary>
    public static void Start(bool colours)
    {
        // A scene's index is its position in this array: Splash is 0 and GamePlay 4. Slot 2 holds
        // either ColourSelection or AutoSelection, never both, so the later scenes keep indices 3
        // and 4 either way.
        var list = new (string, Action)[] { ("Splash", Splash), ("MainMenu", MainMenu),
            colours ? ("ColourSelection", Colours) : ("AutoSelection", Vehicles), ("LevelSelection", Levels), ("GamePlay", GamePlay) };
        foreach (var (name, build) in list)
            Engine.scenes.Add((name, () => { buttons.Clear(); player = null; canvas = new GameObject("Canvas"); build(); }));
        // Scene 0 is opened and one frame run before any command is read, so the splash is already
        // under way when the first line arrives.
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>Carries out one command, then runs a frame.</summary>
    public static void Run(string line)
    {
        // Runs of spaces collapse, so "tap  Play" works. A blank line returns here without running
        // a frame, so it never advances time.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // These all throw and land in the catch, which prints the line: a missing argument, a bad
        // number, a null player outside GamePlay, or no match in Nearest. The closing frame below
        // still runs.
        try
        {
            switch (w[0])
            {
                case "tap": Tap(w[1]); break;
                // The seconds become a frame count by rounding seconds / Engine.step, and the loop
                // runs one fewer because Run's closing frame makes up the last. If step were 0.1,
                // wait 1 gives 10 frames: 9 here and 1 below. A wait that rounds to 0 or 1 frame
                // still gets the closing one.
                case "wait": for (int i = (int)Math.Round(Number(w[1]) / Engine.step); i > 1; i--) Engine.Frame(); break;
                // Sets x and z to the two numbers and keeps the player's height.
                case "goto": player.transform.position = new Vector3(Number(w[1]), player.transform.position.y, Number(w[2])); break;
                // The target is the active object nearest the player that has a Collider and whose
                // tag or name equals the argument, so "touch Item" takes the closest coin. Both
                // colliders go to Engine.Touch.
                case "touch": Engine.Touch(player.GetComponent<Collider>(), Nearest(o => o.GetComponent<Collider>() != null && (o.tag == w[1] || o.name == w[1])).GetComponent<Collider>()); break;
                // Puts the player 1.5 units along -x from the nearest passable car's first child,
                // which Car makes as its Left ray at local x -1.2. For an unturned car at x 6, the
                // player lands at x 3.3.
                case "pass": player.transform.position = Nearest(Passable).transform.GetChild(0).position + Vector3.left * 1.5f; break;
                // The name is matched without regard to case, so "ad skipped" parses whatever
                // capitals the member uses; the result is stored in Advertisement.next.
                case "ad": Advertisement.next = Enum.Parse<ShowResult>(w[1], true); break;
                case "show": Show(); break;
                // An unknown command returns before the closing frame, so it costs no time.
                default: Console.WriteLine("Unknown command: " + line); return;
            }
        }
        catch (Exception)
        {
            Console.WriteLine("Cannot do: " + line);
        }
        // Runs after every recognised command, even one that failed.
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture, so "4.1" reads as four point one whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Several buttons can share a method name, such as RestartGame on the pause, fail and success
    /// screens. The first one that is active in the hierarchy with its Button enabled is the one
    /// pressed. The message tells a name never wired apart from one wired only to hidden or
    /// disabled buttons.
    /// </summary>
    static void Tap(string method)
    {
        var wired = buttons.Where(b => b.method == method).ToList();
        var on = wired.FirstOrDefault(b => b.button.activeInHierarchy && b.button.GetComponent<Button>().enabled);
        // When nothing matches, FirstOrDefault gives the default tuple, whose button is null.
        if (on.button != null) Engine.Send(on.script, method);
        else Console.WriteLine(wired.Count == 0 ? "Unknown method: " + method : method + " is not on screen");
    }

    /// <summary>A traffic car whose left ray points away from it, so that it is not blocked by the car itself.</summary>
    static bool Passable(GameObject o) => o.GetComponent<TrafficCarScript>() != null && o.transform.GetChild(0).position.x < o.transform.position.x;

    /// <summary>
    /// Only active objects count, ordered by distance to the player. First throws when none match,
    /// and player must be set, so this works only in GamePlay.
    /// </summary>
    static GameObject Nearest(Func<GameObject, bool> which) => Engine.Objects.Where(o => o.activeInHierarchy && which(o))
        .OrderBy(o => Vector3.Distance(o.transform.position, player.transform.position)).First();

    /// <summary>Prints the scene, the banner, and each active screen, lock, text, image, button and renderer.</summary>
    static void Show()
    {
        // The scene's name comes from its entry in Engine.scenes at index Engine.scene; the banner
        // note appears whenever Admob.banner holds a value.
        Console.WriteLine("Scene " + Engine.scenes[Engine.scene].name + (admob.Admob.banner != null ? ", banner on" : ""));
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var parts = new List<string>();
            if (o.GetComponent<Text>() is Text t && t.enabled) parts.Add("\"" + t.text + "\"");
            // Fill prints with at most three decimals, so 0.974 stays 0.974 and 1 prints as 1. A
            // missing sprite leaves its name blank.
            if (o.GetComponent<Image>() is Image i) parts.Add($"sprite {i.sprite?.name}, fill {i.fillAmount:0.###}");
            if (o.GetComponent<Button>() is Button b) parts.Add(b.enabled ? "button" : "button off");
            // One colour word per material slot, joined with slashes, so a wheel prints as three
            // words.
            if (o.GetComponent<Renderer>() is Renderer r) parts.Add(string.Join("/", r.materials.Select(m => Colour(m.color))));
            if (o == player) parts.Add("at " + o.transform.position);
            // Objects with nothing to report still print when they sit directly on the canvas or
            // their name starts with Lock. That way plain screens and level locks are listed
            // whenever they are active.
            if (parts.Count > 0 || o.transform.parent == canvas.transform || o.name.StartsWith("Lock")) Console.WriteLine("  " + o.name + " " + string.Join(", ", parts));
        }
    }

    /// <summary>
    /// Colours are compared exactly through Equals, so a colour off by any fraction prints as
    /// other. So does cyan, which is not in the table.
    /// </summary>
    static string Colour(Color c) => new[] { ("yellow", Color.yellow), ("green", Color.green), ("red", Color.red),
        ("blue", Color.blue), ("black", Color.black), ("white", Color.white) }.FirstOrDefault(n => n.Item2.Equals(c)).Item1 ?? "other";

    // Scene pieces: world objects, screens and widgets under the canvas, wired buttons, prefabs.

    static GameObject O(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        // Parent is set before localPosition, so x and z are relative to the parent. Height is
        // always 0, and a null parent leaves the object at the root.
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>
    /// With no parent, the object goes under the current canvas; screens that start hidden pass
    /// false.
    /// </summary>
    static GameObject UI(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = O(name, parent ?? canvas);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent = null) => UI(name, parent).AddComponent<Text>();

    /// <summary>
    /// The object is named after the method, so Show lists buttons by the method they call. Only
    /// the entry added to buttons lets tap reach the script.
    /// </summary>
    static GameObject Btn(string method, MonoBehaviour script, GameObject parent = null)
    {
        GameObject g = UI(method, parent);
        g.AddComponent<Button>();
        buttons.Add((method, g, script));
        return g;
    }

    static void Btns(MonoBehaviour script, GameObject parent, params string[] methods)
    {
        foreach (string m in methods) Btn(m, script, parent);
    }

    static GameObject Prefab(GameObject g)
    {
        Engine.Prefab(g);
        return g;
    }

    /// <summary>
    /// Each slot gets its own Material, so the slots can be coloured separately.
    /// </summary>
    static GameObject Paint(GameObject parent, string name, int slots)
    {
        GameObject g = O(name, parent);
        g.AddComponent<Renderer>().materials = Enumerable.Range(0, slots).Select(_ => new Material()).ToArray();
        return g;
    }

    /// <summary>The vehicle's two body parts (one material) and two wheels (three materials each).</summary>
    static GameObject[] Body(GameObject vehicle) => new[] { Paint(vehicle, "AutoBody1", 1), Paint(vehicle, "AutoBody2", 1),
        Paint(vehicle, "WheelForward", 3), Paint(vehicle, "WheelBackward", 3) };

    // The scenes, in build order.

    static void Splash() => O("Splash").AddComponent<SplashScript>();

    /// <summary>
    /// The sound button starts with the SoundOn sprite. Yes and No live inside the hidden
    /// ExitDialog, so tapping them works only once the dialog is shown.
    /// </summary>
    static void MainMenu()
    {
        var m = O("MainMenu").AddComponent<MainMenuScript>();
        m.LoadingScreen = UI("LoadingScreen");
        m.SoundOn = new Sprite { name = "SoundOn" };
        m.SoundOff = new Sprite { name = "SoundOff" };
        m.Sound = Btn("SoundBtn", m);
        m.Sound.AddComponent<Image>().sprite = m.SoundOn;
        m.ExitDialog = UI("ExitDialog", null, false);
        Btns(m, m.ExitDialog, "YesBtn", "NoBtn");
        Btns(m, null, "Play", "MoreApps", "RateUS", "ExitBtn");
    }

    /// <summary>
    /// The selection script and the AdManager share the same Bike object. The five vehicles are its
    /// children, held in one array under both Vehicles and SceneObjects.
    /// </summary>
    static void Vehicles()
    {
        GameObject g = O("AutoSelection");
        var s = g.AddComponent<AutoSelectionScript>();
        var ad = g.AddComponent<AdManager>();
        g.AddComponent<AudioSource>();
        s.Bike = ad.Bike = O("Bike");
        s.Bike.AddComponent<RickshawRotate>();
        s.Vehicles = s.SceneObjects = Enumerable.Range(0, 5).Select(i => O("Vehicle" + i, s.Bike)).ToArray();
        GameObject[] body = Body(s.Bike);
        (s.AutoBody1, s.AutoBody2, s.WheelForward, s.WheelBackward) = (body[0], body[1], body[2], body[3]);
        s.CoinText = Label("CoinText");
        s.BuyButton = UI("BuyButton");
        s.BuyButtonText = Label("BuyButtonText", s.BuyButton);
        s.Lock = UI("Lock", null, false);
        s.LoadingScreen = UI("LoadingScreen", null, false);
        s.Nocoin = UI("Nocoin", null, false);
        s.RewardAdScreen = UI("RewardAdScreen", null, false);
        Btns(s, s.RewardAdScreen, "Yes", "No");
        Btns(s, null, "ForwardBtn", "BackBtn", "SelectBtn", "MainMenuBtn");
        ad.zone = "rewardedVideo";
        ad.panel = UI("FreeCoins");
        // This YesBtn sits on the FreeCoins panel but calls the selection script, not the
        // AdManager.
        Btn("YesBtn", s, ad.panel);
        ad.videoFail = UI("videoFail", null, false);
    }

    static void Colours()
    {
        var s = O("ColourSelection").AddComponent<AutoSelectionScript1>();
        s.Bike = O("Bike");
        s.Bike.AddComponent<RickshawRotate>();
        GameObject[] body = Body(s.Bike);
        (s.AutoBody1, s.AutoBody2, s.WheelForward, s.WheelBackward) = (body[0], body[1], body[2], body[3]);
        // The only scene object is the bike itself, and the material list starts empty.
        s.SceneObjects = new[] { s.Bike };
        s.AutoMaterial = new Material[0];
        s.Lock = UI("Lock", null, false);
        s.LoadingScreen = UI("LoadingScreen", null, false);
        s.RewardAdScreen = UI("RewardAdScreen", null, false);
        Btns(s, s.RewardAdScreen, "YesBtn", "NoBtn");
        Btns(s, null, "ForwardBtn", "BackBtn", "NextBtn", "MainMenuBtn");
    }

    /// <summary>
    /// Button i calls method levelNames[i] and stands for level i + 1.
    /// </summary>
    static readonly string[] levelNames = { "LevelOne", "LevelTwo", "LevelThree", "LevelFour", "LevelFive", "LevelSix", "LevelSeven",
        "LevelEight", "LevelNine", "LevelTen", "LevelEleven", "LevelTwelve", "LevelThirteen", "LevelFourteen", "LevelFifteen" };

    static void Levels()
    {
        GameObject g = O("LevelSelection");
        var s = g.AddComponent<LevelSelection>();
        g.AddComponent<AudioSource>();
        s.LevelButtons = levelNames.Select(n => Btn(n, s)).ToArray();
        // Each button gets a child, Lock1 to Lock15, matching its level number; the Lock prefix
        // lets Show list them.
        s.Locks = s.LevelButtons.Select((b, i) => UI("Lock" + (i + 1), b)).ToArray();
        s.loadingIMG = UI("loadingIMG", null, false);
        s.SceneObjects = new GameObject[0];
        Btn("backbtnfun", s);
    }

    /// <summary>
    /// The camera carries the GameManager, AdManager and AudioSource and is tagged MainCamera. The
    /// player, coin set, traffic cars and tiles, sea, petrol station and patrolling walker are
    /// built after the screens.
    /// </summary>
    static void GamePlay()
    {
        GameObject cam = O("MainCamera");
        cam.tag = "MainCamera";
        var gm = cam.AddComponent<GameManager>();
        var ad = cam.AddComponent<AdManager>();
        cam.AddComponent<AudioSource>();
        gm.MainCamera = cam;
        O("TimeManager").AddComponent<TimeManagerScript>().TimeText = Label("TimeText");
        O("LevelComplete").AddComponent<LevelCompleteScript>();
        gm.ScoreText = Label("ScoreText");
        gm.HighScoreText = Label("HighScoreText");
        gm.PassCountText = Label("PassCountText");
        gm.ObjectiveScreen = UI("ObjectiveScreen", null, false);
        Label("ObjectiveText", gm.ObjectiveScreen);
        Btn("OkButtonClicked", gm, gm.ObjectiveScreen);
        gm.GameControls = new[] { UI("GameControls") };
        Btns(gm, gm.GameControls[0], "PauseGame", "ObjectiveToDisplay");
        gm.PauseScreen = UI("PauseScreen", null, false);
        gm.SoundOn = new Sprite { name = "SoundOn" };
        gm.SoundOff = new Sprite { name = "SoundOff" };
        gm.Sound = Btn("SoundBtn", gm, gm.PauseScreen);
        gm.Sound.AddComponent<Image>().sprite = gm.SoundOn;
        Btns(gm, gm.PauseScreen, "ResumeGame", "RestartGame", "Home", "RateUS", "ExitBtn");
        gm.ExitDialog = UI("ExitDialog", null, false);
        Btns(gm, gm.ExitDialog, "YesBtn", "NoBtn");
        gm.FailScreen = UI("FailScreen", null, false);
        gm.ScoreFinal = Label("ScoreFinal", gm.FailScreen);
        Btns(gm, gm.FailScreen, "RestartGame", "Next", "Home");
        gm.SuccessScreen = UI("SuccessScreen", null, false);
        gm.CoinTextComplete = Label("CoinTextComplete", gm.SuccessScreen);
        Btns(gm, gm.SuccessScreen, "Next", "RestartGame", "Home");
        gm.RewardedAdScreen = UI("RewardedAdScreen", null, false);
        Btns(gm, gm.RewardedAdScreen, "RewardedYes", "RewardedNo");
        ad.zone = "rewardedVideo";
        ad.panel = gm.RewardedAdScreen;
        ad.videoFail = UI("videoFail", null, false);
        // Level objects Level1 to Level15 all start inactive.
        gm.Levels = Enumerable.Range(1, 15).Select(i => O("Level" + i)).ToArray();
        foreach (GameObject l in gm.Levels) l.SetActive(false);

        // The player is also the AdManager's Bike, and Show prints its position.
        player = ad.Bike = O("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        GameObject[] body = Body(player);
        (gm.AutoBody1, gm.AutoBody2, gm.WheelForward, gm.WheelBackward) = (body[0], body[1], body[2], body[3]);
        // Only the two wheel parts get WheelRotation.
        body[2].AddComponent<WheelRotation>();
        body[3].AddComponent<WheelRotation>();
        var bike = player.AddComponent<BikeCollisionManager>();
        bike.CoinEffect = Prefab(O("CoinEffect"));
        bike.GameManagerScript = gm;
        bike.CoinCollect = new AudioClip();
        bike.MainCamera = cam;
        bike.FuelBar = UI("FuelBar").AddComponent<Image>();
        // The rear point sits 2 units behind the player and its target 2 ahead, both children of
        // the player.
        var rear = O("RearLookAt", player, 0, -2).AddComponent<RearLookAt>();
        rear.target = O("LookTarget", player, 0, 2).transform;
        var bar = O("AntiRollBar", player).AddComponent<TSAntiRollBar>();
        bar.wheel1 = O("WheelLeft", player).AddComponent<TSSimpleCar_Wheel>();
        bar.wheel2 = O("WheelRight", player).AddComponent<TSSimpleCar_Wheel>();

        GameObject coinSet = O("CoinSet");
        // Three coins at z 0, 3 and 6 inside the set, tagged Item so that touch Item finds them.
        for (int i = 0; i < 3; i++)
        {
            GameObject coin = O("Coin", coinSet, 0, 3 * i);
            coin.tag = "Item";
            coin.AddComponent<Collider>();
            coin.AddComponent<CoinRotate>();
        }
        // The set becomes a prefab only after its coins exist.
        Prefab(coinSet);
        // Sixteen cars, one for each traffic point of a tile, each registered as a prefab.
        GameObject[] cars = Enumerable.Range(0, 16).Select(Car).ToArray();
        // The first tile gets NewPosition, is registered as a prefab and is its own Tile1. A
        // second tile is then built whose Tile1 is the first.
        GameObject tile = Tile(coinSet, cars);
        tile.AddComponent<NewPosition>();
        tile.GetComponent<RandomTile>().Tile1 = Prefab(tile);
        Tile(coinSet, cars).GetComponent<RandomTile>().Tile1 = tile;

        // The sea lies at x 100. The Petrol trigger sits in a PetrolStation at x -3, z 300, and
        // the walker starts at x -20.
        GameObject sea = O("Sea", null, 100, 0);
        sea.tag = "Sea";
        sea.AddComponent<Collider>();
        GameObject petrol = O("Petrol", O("PetrolStation", null, -3, 300));
        petrol.tag = "petrol";
        petrol.AddComponent<Collider>();
        GameObject walkPoints = O("WalkPoints", null, -20, 0);
        var walker = O("Walker", null, -20, 0);
        walker.AddComponent<NavMeshAgent>();
        // The walk points lie at world z 0, 10 and 20 on x -20, since they are children of
        // WalkPoints at x -20.
        walker.AddComponent<Patrol>().points = new[] { 0, 10, 20 }.Select(z => O("WalkPoint", walkPoints, 0, z).transform).ToArray();
    }

    /// <summary>A traffic car with its side rays.</summary>
    static GameObject Car(int i)
    {
        // Each car starts at the origin with speed 10 and an 18-slot target array, one slot per
        // waypoint of a tile, all null here.
        GameObject car = O("Car" + i);
        car.AddComponent<Collider>();
        var s = car.AddComponent<TrafficCarScript>();
        s.target = new Transform[18];
        s.speed = 10;
        // Left is made before Right, so it is child 0, the one Passable and pass read.
        O("Left", car, -1.2f).AddComponent<RaycastLeft>();
        O("Right", car, 1.2f).AddComponent<RaycastRight>();
        return Prefab(car);
    }

    /// <summary>A road tile: 24 coin points, 16 traffic points, 18 waypoints ahead of them in the lane
    /// at x 6, and the end trigger.</summary>
    static GameObject Tile(GameObject coinSet, GameObject[] cars)
    {
        GameObject tile = O("Tile");
        var r = tile.AddComponent<RandomTile>();
        r.CoinSet = coinSet;
        r.Vehicle = cars;
        // Coin points alternate between x 0 and x -3 at z 20, 45, and so on up to 595. Traffic
        // points run in the lane at x 6 from z 20 to 170, every 10. Waypoints carry on at x 6 from
        // z 200 to 625, every 25. The end trigger stands at z 650.
        r.coinPoints = Enumerable.Range(0, 24).Select(i => O("CoinPoint", tile, i % 2 * -3, 20 + 25 * i).transform).ToArray();
        // RandomPoints is twelve null slots.
        r.RandomPoints = new Transform[12];
        r.TrafficPoints = Enumerable.Range(0, 16).Select(i => O("TrafficPoint", tile, 6, 20 + 10 * i).transform).ToArray();
        r.WayPoints = Enumerable.Range(0, 18).Select(i => O("WayPoint", tile, 6, 200 + 25 * i).transform).ToArray();
        GameObject end = O("EndTrigger", tile, 0, 650);
        end.AddComponent<Collider>();
        end.AddComponent<EnvInstantiate>();
        return tile;
    }
}
