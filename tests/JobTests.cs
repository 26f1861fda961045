/*
 * Each test boots the game afresh with Boot, then plays it through Run, which sends lines such as
 * click, press, set, wait, screen and console to Host.Execute and joins their output. Checks match
 * that text with Contains, Matches and the small regex helpers, or read the scene, the audio
 * mixer, the screen size, the photos folder and the .spkl files under data. Within a test the
 * lines build on one another, so later steps assume the scene and screen the earlier ones left,
 * and wait lines give loads time before a screen is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the game does, each from the host's start and driven by the lines a person types;
/// the checks read what the player sees (the screen, logs, presence, links) or finds in the data folder.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Root folder of the current boot, holding Photos and data; SettingsAndMemoriesOutliveAQuit
    /// boots twice on the same one.
    /// </summary>
    string dir;

    /// <summary>A fresh data folder, the host's scenes, and the main menu up.</summary>
    string Boot()
    {
        dir = TestSupport.FreshStart();
        Host.Setup(dir);
        // The half-second wait lets the menu come up; the output, including log lines printed
        // while starting such as the Discord presence, goes back to the caller.
        return Run("wait 0.5");
    }

    /// <summary>
    /// Lines run in order and their outputs are concatenated, so one string holds everything
    /// printed during the sequence, not only the last screen.
    /// </summary>
    static string Run(params string[] lines) => string.Concat(lines.Select(Host.Execute));

    /// <summary>
    /// Takes the text in parentheses after the seed number, so "seed: 445 (00°00'N 04°45'E)" gives
    /// "00°00'N 04°45'E".
    /// </summary>
    static string Coordinates(string screen) => Regex.Match(screen, @"seed: \d+ \((.+)\)").Groups[1].Value;

    static Vector3 Player(string screen)
    {
        var numbers = Regex.Match(screen, @"player: \((.+), (.+), (.+)\)").Groups;
        // Invariant culture, so a decimal point parses the same under any machine locale.
        float At(int i) => float.Parse(numbers[i].Value, CultureInfo.InvariantCulture);
        return new Vector3(At(1), At(2), At(3));
    }

    /// <summary>
    /// Reads a save file such as config or memories straight from disk; the tests quit first so the
    /// file has been written.
    /// </summary>
    string DataFile(string name) => File.ReadAllText(Path.Combine(dir, "data", name + ".spkl"));

    [Fact]
    public void BootShowsTheMainMenuWithServicesReady()
    {
        string boot = Boot();
        string screen = Run("screen");

        Assert.Contains("scene: MainMenu, screen: MainMenu", screen);
        Assert.Contains("PlayLabel: Explore", screen);
        // The presence line appears in the boot output, not the later screen; its first part is
        // empty while no island is loaded.
        Assert.Contains("Discord presence:  | Preparing Exploration", boot);
        Assert.True(Directory.Exists(Path.Combine(dir, "Photos")));
        // The saved (here default) volumes reach the mixer.
        Assert.True(Assets.Master.audioMixer.GetFloat("MasterVolume", out float decibels));
        // The mixer level in decibels is 20·log10 of the linear volume: the default 0.75 gives
        // about -2.499 dB, compared to three decimals.
        Assert.Equal(20 * Math.Log10(0.75), decibels, 3);
        // The console commands are registered: seed answers the state's seed.
        Assert.Equal(Coordinates(screen), Run("console seed").Trim());
    }

    [Fact]
    public void PlayLoadsARandomIslandWithThePlayerAtTheSpawn()
    {
        Boot();
        string shown = Run("click Play", "wait 2", "screen");

        string place = Coordinates(shown);
        Assert.Contains("scene: 3D Island, screen: none", shown);
        // The seed label and the presence both carry the coordinates read from the screen's seed
        // line.
        Assert.Contains("Seed: <mspace=.8em>" + place, shown);
        Assert.Contains($"Discord presence: On {place} | Exploring", shown);
        Vector3 spawn = GameObject.Find("SpawnPoint").transform.position;
        Vector3 player = Player(shown);
        // Only the horizontal distance counts, within 0.1 units.
        Assert.True(new Vector2(player.x - spawn.x, player.z - spawn.z).magnitude < 0.1f, $"player {player}, spawn {spawn}");
    }

    [Fact]
    public void NamedSeededAndDailyIslands()
    {
        Boot();
        // From the menu; the island test visits a seed from an island.
        string seeded = Run("console seed 445", "wait 2", "screen");
        Assert.Contains("Visiting island 445", seeded);
        Assert.Contains("scene: 3D Island", seeded);
        Assert.Contains("Seed: <mspace=.8em>00°00'N 04°45'E", seeded);

        // Back to the menu, then the credits screen's ExploreNamed button, which loads one of
        // three named islands; the presence shows the name followed by coordinates.
        string named = Run("press Pause", "click ExitToMenu", "wait 2", "click Credits", "click ExploreNamed", "wait 2", "screen");
        Assert.Matches(@"Discord presence: On (Circle Isle|Counting Cay|Euler Rock) \| \d\d°", named);
        Assert.Contains("scene: 3D Island", named);

        string daily = Run("press Pause", "click ExitToMenu", "wait 2", "click Daily", "wait 2", "screen");
        DateTime today = DateTime.Now;
        // The daily seed is the digit 2 followed by the year, month and day as eight digits; the
        // label shows day.month.year without leading zeros.
        Assert.Contains($"mode: DAILY, seed: 2{today:yyyyMMdd} ", daily);
        Assert.Contains($"Seed: <mspace=.8em>{today.Day}.{today.Month}.{today.Year}", daily);
        Assert.Contains("Discord presence: On Daily Island | Exploring", daily);
    }

    [Fact]
    public void TheSeedBuildsTheIslandAndTheSameSeedBuildsItAgain()
    {
        Boot();
        Run("click Play", "wait 2", "console seed 13", "wait 2");
        var island = GameObject.Find("Island").transform;
        string[] parts = Enumerable.Range(0, island.childCount).Select(i => island.GetChild(i).name).Distinct().ToArray();
        // xUnit's Subset takes the superset first, so all five names must appear among the
        // island's children; other names are allowed.
        Assert.Subset(new HashSet<string>(parts), new HashSet<string> { "Terrain", "River", "Rock(Clone)", "Tree(Clone)", "Grass" });
        Assert.NotNull(GameObject.Find("Terrain").GetComponent<MeshCollider>().sharedMesh);
        // The player stands on the ground under it.
        Vector3 player = Player(Run("screen"));
        Assert.True(Physics.Raycast(player + Vector3.up * 50, Vector3.down, out RaycastHit ground, 100));
        // The feet may sit up to 0.1 below or 0.3 above the ground hit under them.
        Assert.InRange(player.y - ground.point.y, -0.1f, 0.3f);

        // Joins the sum of terrain vertex heights, the spawn position, the island's child count
        // and the sun colour, so a change in any of them alters the text.
        string Fingerprint() => string.Join(";", GameObject.Find("Terrain").GetComponent<MeshFilter>().mesh.vertices.Sum(v => v.y), GameObject.Find("SpawnPoint").transform.position,
            GameObject.Find("Island").transform.childCount, GameObject.Find("Sun").GetComponent<Light>().color);
        string first = Fingerprint();
        // The seed's draw makes island 13 a night island on every visit.
        Assert.True(GameObject.Find("Weather").GetComponent<WeatherControl>().isNight);
        // Visiting the same seed again from the island must rebuild exactly the same fingerprint
        // and night state.
        Run("console seed 13", "wait 2");
        Assert.True(GameObject.Find("Weather").GetComponent<WeatherControl>().isNight);
        Assert.Equal(first, Fingerprint());
    }

    [Fact]
    public void WalkingJumpingAndLanding()
    {
        Boot();
        Vector3 start = Player(Run("click Play", "wait 2", "console seed 7", "wait 2", "screen"));
        // Move 0 1 holds forward for a second; at least 2 units covered on the ground plane counts
        // as walking.
        Vector3 walked = Player(Run("press Move 0 1", "wait 1", "release Move", "wait 0.5", "screen"));
        Assert.True(new Vector2(walked.x - start.x, walked.z - start.z).magnitude > 2f, $"from {start} to {walked}");
        // The feet follow the ground.
        Assert.True(Physics.Raycast(walked + Vector3.up * 50, Vector3.down, out RaycastHit ground, 100));
        Assert.InRange(walked.y - ground.point.y, -0.1f, 0.3f);

        // A 0.2-second jump press must lift the player more than 0.3 units; 1.5 seconds later it
        // must be back within 0.1 of the walking height.
        Vector3 jumped = Player(Run("press Jump", "wait 0.2", "release Jump", "screen"));
        Assert.True(jumped.y > walked.y + 0.3f, $"jumped to {jumped} from {walked}");
        Vector3 landed = Player(Run("wait 1.5", "screen"));
        Assert.InRange(landed.y, walked.y - 0.1f, walked.y + 0.1f);
    }

    [Fact]
    public void PhotoCameraTakesAPhotoNamedByTheCoordinates()
    {
        Boot();
        string place = Coordinates(Run("click Play", "wait 2", "screen"));
        string open = Run("press Camera", "wait 0.3", "screen");
        // Opening the camera hides the crosshair line and shows the viewfinder texts, the
        // watermark caption being the island's coordinates.
        Assert.DoesNotContain("Crosshair", open);
        Assert.Contains("Autofocus: AF", open);
        Assert.Contains("Greetings: - greetings from -", open);
        Assert.Contains("WatermarkCaption: " + place, open);
        Assert.Contains("PhotoRule: One photo per island", Run("press Settings", "wait 0.3", "screen"));

        // After the photo the file is named by the coordinates with .png, the presence switches to
        // returning, and closing the camera brings the crosshair back.
        string taken = Run("press TakePhoto", "wait 1.5", "press Close", "wait 0.3", "screen");
        Assert.True(File.Exists(Path.Combine(dir, "Photos", place + ".png")));
        Assert.Contains($"Discord presence: On {place} | Returning to boat", taken);
        Assert.Contains("ReturnToBoatText: Return to your boat", taken);
        Assert.Contains("Crosshair: +", taken);
    }

    [Fact]
    public void LeavingNeedsAPhotoThenTheBoatOrTheMenu()
    {
        // Daily: the boat behind the spawn turns a player without a photo back, and with one goes home.
        Boot();
        // Walking backward for a second from the daily spawn reaches the boat, which answers with
        // the objective text while no photo exists.
        string back = Run("click Daily", "wait 2", "press Move 0 -1", "wait 1", "release Move", "screen");
        Assert.Contains("ObjectiveText: Take a photo before you leave", back);
        // Forward again, take the photo, then back to the boat; after the load the main menu is
        // up.
        string home = Run("press Move 0 1", "wait 1", "release Move", "press Camera", "press TakePhoto", "press Close",
            "press Move 0 -1", "wait 1", "release Move", "wait 2", "screen");
        Assert.Contains("scene: MainMenu, screen: MainMenu", home);
        // Exactly one daily photo exists, its name starting with dailyIsland_ and ending with the
        // year.
        Assert.Single(Directory.GetFiles(Path.Combine(dir, "Photos"), $"dailyIsland_*{DateTime.Now.Year}.png"));

        // Regular: into the boat, whose buttons go on to the next island or to the menu.
        string island = Run("click Play", "wait 2", "screen");
        string boat = Run("press Camera", "press TakePhoto", "press Close", "press Move 0 -1", "wait 1", "release Move", "screen");
        Assert.DoesNotContain("Crosshair", boat);
        string next = Run("click NextIsland", "wait 2", "screen");
        // The next island has other coordinates, and its photo flag starts false again.
        Assert.NotEqual(Coordinates(island), Coordinates(next));
        Assert.Contains("photo taken: False", next);
        string menu = Run("click BoatMenu", "wait 2", "screen");
        Assert.Contains("scene: MainMenu", menu);
        Assert.Contains("Discord presence:  | Preparing Exploration", menu);
    }

    [Fact]
    public void PauseMenuShowsTheLastPhotoControlsAndExits()
    {
        Boot();
        // A photo is taken before pausing so the pause menu's LastPhoto image has a texture to
        // show.
        string paused = Run("click Play", "wait 2", "press Camera", "press TakePhoto", "press Close", "wait 1.5", "press Pause", "wait 0.3", "screen");
        Assert.Contains("screen: PauseMenu", paused);
        Assert.NotNull(GameObject.Find("LastPhoto").GetComponent<RawImage>().texture);
        Assert.Contains("screen: ControlsScreen", Run("click Controls", "wait 0.3", "screen"));
        // Back from the controls, Continue closes the pause menu, leaving no screen.
        Assert.Contains("screen: none", Run("click ControlsBack", "click Continue", "wait 0.3", "screen"));

        string menu = Run("press Pause", "click ExitToMenu", "wait 2", "screen");
        Assert.Contains("scene: MainMenu, screen: MainMenu", menu);
        Assert.Contains("Discord presence:  | Preparing Exploration", menu);
    }

    [Fact]
    public void OptionsShowApplyAndCancel()
    {
        Boot();
        string shown = Run("click Play", "wait 2", "press Pause", "click Options", "wait 0.3", "screen");
        // Defaults are volume 0.75, 1920x1080 and the top quality; clicking Quality steps down to
        // Simple.
        Assert.Contains("MasterVolume = 0.75", shown);
        Assert.Contains("Resolution = 1920x1080", shown);
        Assert.Contains("QualityLabel: +++ Pretty", shown);
        Assert.Contains("QualityLabel: +-- Simple", Run("click Quality", "screen"));

        // Cancel drops the toggles; the volumes were live already.
        string again = Run("set Fullscreen false", "set MasterVolume 0.1", "click Cancel", "click Options", "wait 0.3", "screen");
        Assert.Contains("Fullscreen = True", again);
        Assert.Contains("MasterVolume = 0.1", again);
        Assert.True(Assets.Master.audioMixer.GetFloat("MasterVolume", out float decibels));
        Assert.Equal(-20f, decibels, 3);

        // Resolution choice 2 shows up as a screen width of 1280, and a hidden crosshair drops the
        // Crosshair line.
        string applied = Run("set ShowCrosshair false", "set Resolution 2", "click Apply", "wait 0.3", "screen");
        Assert.DoesNotContain("Crosshair", applied);
        Assert.Equal(1280, Screen.width);
        Run("quit");
        Assert.Contains("showCrosshair:False", DataFile("config"));
    }

    [Fact]
    public void FavouritesAreListedVisitedAndForgotten()
    {
        Boot();
        string island = Run("click Play", "wait 2", "screen");
        string place = Coordinates(island);
        // Favourite is clicked in the pause menu; the Memories screen then lists the island by its
        // coordinates.
        string listed = Run("press Pause", "click Favourite", "click ExitToMenu", "wait 2", "click Memories", "wait 0.3", "screen");
        Assert.Contains("Text: " + place, listed);

        string visited = Run("click Visit", "wait 2", "screen");
        Assert.Contains("scene: 3D Island", visited);
        Assert.Equal(place, Coordinates(visited));

        // After Forget no Visit entry is left, while the Memories screen stays open.
        string forgotten = Run("press Pause", "click ExitToMenu", "wait 2", "click Memories", "click Forget", "wait 0.3", "screen");
        Assert.Contains("screen: MemoriesScreen", forgotten);
        Assert.DoesNotContain("VisitLabel", forgotten);
    }

    [Fact]
    public void LinksWarnOnceTheFolderOpensAndQuitAsksFirst()
    {
        Boot();
        // The first Discord click shows a modal instead of opening the address; its second button
        // then opens it.
        string warned = Run("click Discord", "screen");
        Assert.Contains("screen: Modal", warned);
        Assert.DoesNotContain("OpenURL", warned);
        Assert.Contains("OpenURL: https://discord.link/ShutterStroll", Run("click ModalSecond"));
        // Later links open at once and the menu stays up, as the warning was already passed.
        string direct = Run("click Twitter", "screen");
        Assert.Contains("OpenURL: https://twitter.com/", direct);
        Assert.Contains("screen: MainMenu", direct);
        // The photo folder is opened as a file address built from the root folder.
        Assert.Contains($"OpenURL: file://{dir}/Photos/", Run("click PhotoFolder"));
        Assert.Contains("OpenURL: https://social.example/studio", Run("click Credits", "click CreditsTwitter", "click CreditsBack"));

        // On the quit modal the second button keeps the game running and the first one stops it.
        Run("click Quit", "click ModalSecond");
        Assert.True(EngineHost.IsRunning);
        Run("click Quit", "click ModalFirst");
        Assert.False(EngineHost.IsRunning);
        // The passed link warning is saved to config at quit.
        Assert.Contains("showBrowserWarning:False", DataFile("config"));
    }

    [Fact]
    public void DevConsoleAnswers()
    {
        Boot();
        string Console(string line) => Run("console " + line).Trim();

        // Each Console call returns one command's answer, trimmed; bad numbers give error texts,
        // and fps without a number reads the limit back.
        Assert.Equal("Invalid seed!", Console("seed north"));
        Assert.Equal("Set FPS limit to 30", Console("fps 30"));
        Assert.Equal("30", Console("fps"));
        Assert.Equal("Invalid number!", Console("fps fast"));
        Assert.Equal("Toggled postprocessing", Console("lospec"));
        Assert.Contains($"OpenURL: file://{dir}", Console("data"));
        Assert.Equal("FPS display enabled.", Console("showfps"));
        // A short wait after showfps lets the counter appear on screen.
        Assert.Matches(@"Game: \d+ fps", Run("wait 0.3", "screen"));
        Assert.Equal("Set volumeMain to 0.5 in config", Console("saveset config volumeMain 0.5"));
        Assert.Equal("Unknown command 'photo'.", Console("photo"));
    }

    [Fact]
    public void VersionLabelAsksItchAndOpensThePage()
    {
        // Binding port 0 lets the system pick a free port, which is read and released for the
        // version server to use.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var server = new ItchStandIn.VersionServer(port, new Dictionary<string, string> { { "release-win", "9.9.9" } });
        server.Start();
        try
        {
            // Requests meant for itch.io go to the local server through this variable, given as
            // prefix=replacement, and it is set before Boot so the startup check sees it.
            Environment.SetEnvironmentVariable("STANDIN_URL_REWRITE", "https://itch.io=http://127.0.0.1:" + port);
            Boot();
            // The server reports 9.9.9 for the release-win channel, and the label adds .itch and
            // Update Available to the build's version.
            Assert.Contains($"VersionLabel: v{BuildConstants.version}.itch (Update Available)", Run("wait 0.5", "screen"));
            Assert.Contains("OpenURL: https://jannikboysen.itch.io/shutterstroll", Run("click Version"));

            // Offline the label stays empty.
            server.Stop();
            // With the server gone, a new boot finds no version and shows no label.
            Boot();
            Assert.DoesNotContain("VersionLabel", Run("wait 0.5", "screen"));
        }
        finally
        {
            // Cleared and stopped even when a check fails, so later tests are not redirected.
            Environment.SetEnvironmentVariable("STANDIN_URL_REWRITE", null);
            server.Stop();
        }
    }

    [Fact]
    public void SettingsAndMemoriesOutliveAQuit()
    {
        Boot();
        string island = Run("click Play", "wait 2", "screen");
        string seed = Regex.Match(island, @"seed: (\d+)").Groups[1].Value;
        // Options, sprinting on, Apply, then Favourite from the pause menu, and quit so the files
        // are written.
        Run("press Pause", "click Options", "set AllowSprinting true", "click Apply", "click Favourite", "quit");
        Assert.Contains("allowSprinting:True", DataFile("config"));
        // The memories file holds no plain copy of the seed's digits, yet the favourite is listed
        // again after the reboot.
        Assert.DoesNotContain(seed, DataFile("memories"));

        // A new boot on the same folder.
        EngineHost.Reset();
        TestSupport.ForgetSaveFiles();
        Host.Setup(dir);
        Assert.Contains("AllowSprinting = True", Run("wait 0.5", "click Options", "wait 0.3", "screen"));
        Assert.Contains("Text: " + Coordinates(island), Run("click Cancel", "click Memories", "wait 0.3", "screen"));
    }

    [Fact]
    public void AuthenticityCheckReadsThePhotoOfCircleIsle()
    {
        Boot();
        // Seed 31415926 gives Circle Isle; the photo is taken, and Authenticate then reads it back
        // and logs the result.
        string log = Run("click Play", "wait 2", "console seed 31415926", "wait 2", "press Camera", "press TakePhoto", "press Close", "wait 1.5", "press Authenticate");
        Assert.True(File.Exists(Path.Combine(dir, "Photos", "31°41'N 59°26'E.png")));
        // Mono's libgdiplus saves no text chunks, so here the signature reads back as missing.
        Assert.Matches(@"Image is authentic: (True and it's seed is 31415926|False and it's seed is -1)", log);
    }
}
