// The player: does what Unity and the scene files would do. It builds the game's scenes in code, loads
// MainMenu, then reads one command a line from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Maps a ring name typed after tap, press or release to the bullseyeController method that
    /// scores that ring. Only these four names reach the Bullseye branch of Run; any other name
    /// falls through to the button search.
    /// </summary>
    static readonly Dictionary<string, Action<bullseyeController>> rings = new Dictionary<string, Action<bullseyeController>>
    {
        ["black"] = target => target.blackScored(),
        ["blue"] = target => target.blueScored(),
        ["red"] = target => target.redScored(),
        ["yellow"] = target => target.yellowScored(),
    };

    /// <summary>
    /// Registers a builder for each scene name the scripts load, then loads MainMenu. No frame is
    /// running yet, so LoadScene builds the scene and runs every Start at once, and one frame
    /// passes (so each Update runs once) before the first screen is printed. After that, each input
    /// line is one command followed by one printed screen, until standard input ends.
    /// </summary>
    public static void Main()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Stats"] = Stats;
        Engine.scenes["GrabEm"] = GrabEm;
        Engine.scenes["BullseyeChallenge"] = Bullseye;
        // These two scenes load with no objects, so their screen shows only the title and an empty
        // button list.
        Engine.scenes["TapChallenge"] = () => { };
        Engine.scenes["WordChallenge"] = () => { };
        Engine.LoadScene("MainMenu");
        Engine.Frame(null);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits on the first space only, so the rest of the line is the name: "wait 2.5"
            // gives ["wait", "2.5"]. A bare word gives one item and a name of "", and a blank line
            // reaches the unknown-command case.
            Run(line.Trim().Split(' ', 2));
            Print();
        }
    }

    static void Run(string[] command)
    {
        var name = command.Length > 1 ? command[1] : "";
        switch (command[0])
        {
            case "wait":
                // Sixty frames a second, matching Time.deltaTime: "wait 2.5" runs 150 frames, and
                // "wait 0.01" rounds 0.6 up to 1. InvariantCulture keeps the dot as the decimal
                // point whatever the machine's locale.
                for (var i = Math.Round(double.Parse(name, CultureInfo.InvariantCulture) * 60); i > 0; i--) Engine.Frame(null);
                return;
            case "back":
                // GetKeyDown sees Escape during this frame's Updates, and Frame resets Input.down
                // at its end, so the key lasts exactly one frame.
                Input.down = KeyCode.Escape;
                Engine.Frame(null);
                return;
            case "tap":
            case "press":
            case "release":
                if (Engine.sceneName == "BullseyeChallenge" && rings.TryGetValue(name, out var ring))
                {
                    var target = OnScreen("Bullseye").FirstOrDefault();
                    // The hit runs as the frame's input, before any Update. With no target on
                    // screen the frame still passes, but nothing is scored and no message is
                    // printed.
                    Engine.Frame(() => { if (target != null) ring(target.GetComponent<bullseyeController>()); });
                    return;
                }
                // A tap where no coin is lands on the background.
                var button = Buttons().Where(b => b.gameObject.name == name).OrderBy(b => b.transform.position.y).FirstOrDefault()
                    ?? (name == "coin" ? Buttons().FirstOrDefault(b => b.gameObject.name == "background") : null);
                // With no match, break leads to the "no ... on this screen" message below, and no
                // frame runs.
                if (button == null) break;
                Engine.Frame(() =>
                {
                    // The selection is set before the handlers run. tap calls onDown then onClick
                    // in one frame; press calls only onDown, leaving the button held; release
                    // calls only onClick.
                    EventSystem.current.currentSelectedGameObject = button.gameObject;
                    if (command[0] != "release") button.onDown?.Invoke();
                    if (command[0] != "press") button.onClick?.Invoke();
                });
                return;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", command));
                return;
        }
        Console.WriteLine("no " + name + " on this screen");
    }

    /// <summary>
    /// Active, with y from 0 to 1920 inclusive, the height AddCanvas gives the canvas; x is not
    /// checked.
    /// </summary>
    static bool Shown(GameObject obj) => obj.activeSelf && obj.transform.position.y >= 0 && obj.transform.position.y <= 1920;

    static IEnumerable<GameObject> OnScreen(string tag) => GameObject.FindGameObjectsWithTag(tag).Where(Shown);

    static IEnumerable<Button> Buttons() => Engine.objects.Where(Shown).Select(o => o.GetComponent<Button>()).Where(b => b != null);

    static void Print()
    {
        Console.WriteLine("== " + Engine.sceneName + " ==");
        // Each shown Text, in the order its object was added, with trailing whitespace dropped and
        // line breaks printed as " / ", so "a\n\nb" prints "a /  / b".
        foreach (var text in Engine.objects.Where(Shown).Select(o => o.GetComponent<Text>()).Where(t => t != null))
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text.TrimEnd().Replace("\n", " / "));
        }
        Console.WriteLine("buttons: " + string.Join(" ", Buttons().Select(b => b.gameObject.name).Distinct()));
        if (Engine.sceneName == "GrabEm") Console.WriteLine("coins: " + OnScreen("Coins").Count());
        if (Engine.sceneName == "BullseyeChallenge") Console.WriteLine("targets: " + OnScreen("Bullseye").Count());
        // Lines the Play Games screens added since the last print appear once and are then
        // cleared.
        PlayGamesPlatform.screen.ForEach(Console.WriteLine);
        PlayGamesPlatform.screen.Clear();
    }

    /// <summary>
    /// Being in Engine.objects is what makes an object updated, printed and findable; Prefab skips
    /// this.
    /// </summary>
    static GameObject Add(string name)
    {
        var obj = new GameObject(name);
        Engine.objects.Add(obj);
        return obj;
    }

    static Text AddText(string name, string text)
    {
        var component = Add(name).AddComponent<Text>();
        component.text = text;
        return component;
    }

    static Button AddButton(string name, Action down, Action click)
    {
        var button = Add(name).AddComponent<Button>();
        button.onDown = down;
        button.onClick = click;
        return button;
    }

    static GameObject AddCanvas()
    {
        var canvas = Add("Canvas");
        canvas.transform.position = new Vector2(540, 960);
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        return canvas;
    }

    // A prefab: kept out of the scene, so it is never updated, shown or found.
    static GameObject Prefab(string name, string tag)
    {
        return new GameObject(name) { tag = tag };
    }

    static void MainMenu()
    {
        var menu = Add("MainMenu").AddComponent<MainMenuScript>();
        menu.googleAuthText = AddText("googleAuthText", "Could not sign in to Google Play Games");
        AddButton("tap", menu.tapButtonDown, menu.tapButtonUp);
        AddButton("coin", menu.coinButtonDown, menu.coinButtonUp);
        AddButton("bullseye", menu.bullseyeButtonDown, menu.bullseyeButtonUp);
        AddButton("word", menu.wordButtonDown, menu.WordButtonUp);
        // With a null onDown these buttons react only to the click, so press does nothing on them.
        AddButton("achievements", null, menu.showAchievements);
        AddButton("leaderboards", null, menu.showLeaderboards);
        AddButton("stats", null, menu.goToStats);
    }

    static void Stats()
    {
        var stats = Add("Stats").AddComponent<StatsScript>();
        stats.title = AddText("title", "Stats");
        stats.statsText = AddText("statsText", "Hold a challenge button on the menu to see its stats");
        AddButton("back", null, stats.toMainMenu);
    }

    static void GrabEm()
    {
        var game = Add("GrabEm").AddComponent<GrabEmScript>();
        game.canvas = AddCanvas();
        game.coin = Prefab("coin", "Coins");
        // Instantiate copies this Button into each coin, which is what lets "tap coin" find coins.
        game.coin.AddComponent<Button>();
        game.coin.AddComponent<CoinController>();
        game.timeText = AddText("timeText", "Time: 30");
        game.ScoreText = AddText("ScoreText", "Score: 0");
        game.AGText = AddText("AGText", "Game over");
        game.AGScore = AddText("AGScore", "Score: 0");
        // Named background, so a coin tap that finds no coin lands here.
        game.minusButtton = AddButton("background", null, game.subtractPoint);
        game.homeButton = AddButton("home", null, game.goHome);
        game.playAgainButton = AddButton("again", null, game.playAgain);
    }

    static void Bullseye()
    {
        var game = Add("BullseyeChallenge").AddComponent<BullseyeScript>();
        game.canvas = AddCanvas();
        game.bullseye = Prefab("target", "Bullseye");
        game.bullseye.AddComponent<bullseyeController>();
        game.timeText = AddText("timeText", "Time: 30");
        game.scoreText = AddText("scoreText", "Score: 0");
        game.AGText = AddText("AGText", "Game over");
        game.playAgain = AddButton("again", null, game.replay);
        game.homeButton = AddButton("home", null, game.goHome);
    }
}
