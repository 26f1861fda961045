/*
 * Drives the game from text commands. Main reads the options and can start a local HTTP server
 * that reports a chosen latest version. It then calls Setup and passes each standard-input line to
 * Execute until input ends or the engine stops. Setup gives EngineHost the data folder, version,
 * screen sizes, assets and three scene builders before it asks for the main menu. Execute routes
 * Console output and errors into a Tee for the length of one command, so the caller gets the text
 * back while it still appears on the console. Run picks the command by its first word and throws
 * ArgumentException when an object, action or input player is missing, and Execute turns that into
 * an "error:" line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NorvaLio.DevConsole;
using ShutterStroll.Management;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

/// <summary>
/// The engine's part for the game: its settings, assets and scenes on the stand-in's loop, then one
/// typed command a line from standard input.
/// </summary>
public static class Host
{
    /// <summary>Where Execute echoes what it captures as it happens (the program's console).</summary>
    public static TextWriter Echo;

    public static void Main(string[] args)
    {
        // IndexOf gives -1 when the option is absent, and then a folder under local application
        // data is used. Otherwise the option's value is the next argument, so "--data D:\run"
        // makes D:\run the data folder.
        int data = Array.IndexOf(args, "--data");
        // Execute's Tee echoes to this writer. It is taken before any Execute swaps Console.Out,
        // so the echo reaches the real console. While Echo is null, a Tee only captures.
        Echo = Console.Out;
        int itch = Array.IndexOf(args, "--itch-latest");
        // The version server runs only when --itch-latest is given, and it answers with the
        // argument that follows that option.
        if (itch >= 0)
            StartItchServer(args[itch + 1]);
        Setup(data >= 0 ? args[data + 1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShutterStroll"));
        string line;
        // IsRunning is checked before each read, so once the engine has stopped no further line is
        // consumed. A null from ReadLine, at end of input, also ends the loop.
        while (EngineHost.IsRunning && (line = Console.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>
    /// Starts the itch.io version endpoint's replacement (stubs/) on a free port of this machine,
    /// answering the checker's channel with LATEST, and points the itch.io URLs at it.
    /// </summary>
    static void StartItchServer(string latest)
    {
        // Port 0 lets the operating system pick a free loopback port. The listener is stopped
        // right away so the HTTP server can bind that same number.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // Only the channel "release-win" is known to the server; any other channel gets its 404
        // answer.
        new ItchStandIn.VersionServer(port, new Dictionary<string, string> { { "release-win", latest } }).Start();
        Environment.SetEnvironmentVariable("STANDIN_URL_REWRITE", "https://itch.io=http://127.0.0.1:" + port);
    }

    /// <summary>Settings, assets and scenes, then loads the main menu (at the next frame).</summary>
    public static void Setup(string dataDir)
    {
        Directory.CreateDirectory(dataDir);
        EngineHost.PersistentDataPath = dataDir;
        EngineHost.Version = BuildConstants.version;
        // Starts at 1920×1080 and lists three 16:9 sizes as the resolutions.
        EngineHost.SetScreen(1920, 1080, new[] { Res(1280, 720), Res(1600, 900), Res(1920, 1080) });
        Assets.Create();
        // Each scene name is tied to a method that builds the scene in code. All three are
        // registered before the LoadScene call below, which asks for one of them by name.
        EngineHost.RegisterScene("MainMenu", MainMenuScene.Build);
        EngineHost.RegisterScene("LoadingScreen", BuildLoadingScreen);
        EngineHost.RegisterScene("3D Island", IslandScene.Build);
        UnitySceneManager.LoadScene("MainMenu");
    }

    static Resolution Res(int width, int height) => new Resolution { width = width, height = height };

    static void BuildLoadingScreen()
    {
        var screen = new GameObject("LoadingScreen");
        var animator = screen.AddComponent<Animator>();
        // The fade clips end with an animation event that calls AnimationFinished.
        animator.AddParameterEvent("Visible", 0.5f, "AnimationFinished");
        screen.AddComponent<LoadingScreen>().animator = animator;
    }

    /// <summary>Runs one command line and returns what was printed meanwhile (logs included).</summary>
    public static string Execute(string line)
    {
        // Output and error share one Tee, so lines written to either come back as one text in the
        // order they were written.
        var output = new Tee(Echo);
        var (oldOut, oldError) = (Console.Out, Console.Error);
        Console.SetOut(output);
        Console.SetError(output);
        try
        {
            // Surrounding spaces are dropped before parsing, so "  wait 1 " runs as "wait 1".
            Run(line.Trim());
        }
        catch (Exception e)
        {
            // This line is written while Console is still redirected, so the message is captured
            // and echoed like any other output. The finally block restores both writers
            // afterwards, also when the command threw.
            Console.WriteLine("error: " + e.Message);
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
        return output.ToString();
    }

    static void Run(string line)
    {
        // Blank lines and lines starting with # do nothing, so a command script can carry
        // comments.
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        // Splits only at the first space. "set Music Volume 0.5" gives the command "set" and the
        // rest "Music Volume 0.5". A line without a space leaves the rest empty.
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                var target = Find(rest);
                // The handlers run on the found object only, with no bubbling to its parents, in
                // the order of a real left click: down, up, click.
                var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerDownHandler);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerClickHandler);
                break;
            case "set":
                // The last space separates name from value, so a name may contain spaces: "Music
                // Volume 0.5" sets "Music Volume" to 0.5. With no space, LastIndexOf gives -1 and
                // Substring throws, which Execute reports as an error.
                int split = rest.LastIndexOf(' ');
                SetValue(Find(rest.Substring(0, split)), rest.Substring(split + 1));
                break;
            case "press":
                // The action name ends at the first space, and the numbers after it choose the
                // value. "press Move 0 1" sends Vector2(0, 1) and "press Zoom 0.5" sends the float
                // 0.5. No number, or more than two, sends null.
                string[] parts = rest.Split(' ');
                float[] numbers = parts.Skip(1).Select(Number).ToArray();
                object value = numbers.Length == 2 ? new Vector2(numbers[0], numbers[1]) : numbers.Length == 1 ? numbers[0] : (object)null;
                Action(parts[0]).Press(value);
                break;
            case "release":
                Action(rest).Release();
                break;
            case "console":
                Console.WriteLine(DevConsoleCommand.Execute(rest));
                break;
            case "wait":
                // The text must parse as a number, and EngineHost.Run gets it unchanged.
                EngineHost.Run(Number(rest));
                break;
            case "screen":
                Console.Write(Describe());
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (click, set, press, release, console, wait, screen, quit)");
                break;
        }
    }

    /// <summary>
    /// The invariant culture keeps "0.5" valid on machines whose locale uses a decimal comma. Text
    /// that is not a number throws FormatException, which Execute turns into an error line.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find returns only active objects and also accepts a path such as
    /// "Canvas/Menu/Play". A miss throws, so the command fails with a readable message.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void SetValue(GameObject target, string value)
    {
        // Checked in this order: a slider takes a number, a toggle takes "true" or "false"
        // (bool.Parse ignores case), and a dropdown takes an option index.
        if (target.GetComponent<Slider>() is Slider slider)
            slider.value = Number(value);
        else if (target.GetComponent<Toggle>() is Toggle toggle)
            toggle.isOn = bool.Parse(value);
        else if (target.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
            dropdown.value = int.Parse(value);
        else
            throw new ArgumentException(target.name + " is no slider, toggle or dropdown");
    }

    /// <summary>"Map/Action", or an action name: the enabled one of that name first.</summary>
    static InputAction Action(string name)
    {
        var input = UnityEngine.Object.FindObjectOfType(typeof(PlayerInput)) as PlayerInput ?? throw new ArgumentException("no player input");
        // When the name starts with "MapName/", that map is asked for the remainder; otherwise
        // each map is asked for the whole name. An enabled match beats any disabled one. OrderBy
        // is stable, so among equally enabled matches the earlier map wins.
        var found = input.actions.actionMaps
            .Select(map => name.StartsWith(map.name + "/") ? map.FindAction(name.Substring(map.name.Length + 1)) : map.FindAction(name))
            .Where(action => action != null)
            .OrderBy(action => action.enabled ? 0 : 1)
            .FirstOrDefault();
        return found ?? throw new ArgumentException("no action " + name);
    }

    /// <summary>What the player sees: scene, top screen, visible texts, and the game's state.</summary>
    static string Describe()
    {
        var text = new StringBuilder();
        // The first UIScreen found supplies topScreen. With no UIScreen, or no top screen, the
        // line says "none".
        var top = (UnityEngine.Object.FindObjectOfType(typeof(UIScreen)) as UIScreen)?.topScreen;
        text.AppendLine("scene: " + UnitySceneManager.GetActiveScene().name + ", screen: " + (top != null ? top.name : "none"));
        // A label is listed only when it is active and enabled, has text, and sits under no
        // disabled canvas or faded group. Line breaks are shown as " / " to keep one label per
        // line.
        foreach (var label in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
            if (label.isActiveAndEnabled && !string.IsNullOrEmpty(label.text) && Visible(label.transform))
                text.AppendLine("  " + label.name + ": " + label.text.Replace("\n", " / "));
        foreach (var control in UnityEngine.Object.FindObjectsOfType<Selectable>())
            if (control.isActiveAndEnabled && Visible(control.transform) && Value(control) is string value)
                text.AppendLine("  " + control.name + " = " + value);
        var game = Game.Instance;
        // This line appears only while Game.Instance is set.
        if (game != null)
            text.AppendLine($"mode: {game.GameState.Mode}, seed: {game.GameState.Seed.GetSeed()} ({game.GameState.Seed.GetSeedString()}), photo taken: {game.GameState.HasTakenPhoto}");
        var player = GameObject.FindGameObjectWithTag("Player");
        // FindGameObjectWithTag returns only active objects, so the player line appears only while
        // such a "Player" exists.
        if (player != null)
            text.AppendLine("player: " + player.transform.position);
        return text.ToString();
    }

    /// <summary>
    /// Slider values keep at most two decimals with no trailing zeros, so 0.456 shows as "0.46" and
    /// 1 as "1". An empty dropdown shows an empty text rather than indexing its empty list.
    /// </summary>
    static string Value(Selectable control) => control switch
    {
        Slider slider => slider.value.ToString("0.##", CultureInfo.InvariantCulture),
        Toggle toggle => toggle.isOn.ToString(),
        TMP_Dropdown dropdown => dropdown.options.Count > 0 ? dropdown.options[dropdown.value].text : "",
        _ => null,
    };

    /// <summary>No faded-out canvas group and no switched-off canvas above it.</summary>
    static bool Visible(Transform t)
    {
        // Walks from the object itself up to the root. Any group with alpha under 0.01, or any
        // disabled Canvas on the way, hides it; a menu faded to alpha 0 hides all its labels even
        // though they stay active.
        for (; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            var canvas = t.GetComponent<Canvas>();
            if ((group != null && group.alpha < 0.01f) || (canvas != null && !canvas.enabled))
                return false;
        }
        return true;
    }

    /// <summary>Keeps what is written and echoes it as it happens.</summary>
    sealed class Tee : StringWriter
    {
        /// <summary>
        /// May be null, and then every Write only stores the text.
        /// </summary>
        readonly TextWriter echo;

        public Tee(TextWriter echo) => this.echo = echo;

        /// <summary>
        /// Each override first keeps the text in the StringWriter and then echoes it, for single
        /// characters, buffers and strings alike.
        /// </summary>
        public override void Write(char value)
        {
            base.Write(value);
            echo?.Write(value);
        }

        public override void Write(char[] buffer, int index, int count)
        {
            base.Write(buffer, index, count);
            echo?.Write(buffer, index, count);
        }

        public override void Write(string value)
        {
            base.Write(value);
            echo?.Write(value);
        }
    }
}
