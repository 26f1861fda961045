using System.Linq;
using Cinemachine;
using ShutterStroll;
using ShutterStroll.Management;
using ShutterStroll.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>The scene "MainMenu": the Game object with its services, and the menu screens.</summary>
public static class MainMenuScene
{
    public static void Build()
    {
        // First, so that its Awake starts the services the other objects use.
        var root = Make.Obj("Game");
        var game = root.AddComponent<Game>();
        var audio = root.AddComponent<AudioManager>();
        audio.masterGroup = Assets.Master;
        audio.musicGroup = Assets.Music;
        audio.soundGroup = Assets.Sound;
        root.AddComponent<AudioSource>();
        root.AddComponent<UIAudio>().Set("m_SelectClip", Assets.Select).Set("m_ClickClip", Assets.Click).Set("m_SliderClip", Assets.Slide);
        var activity = root.AddComponent<ActivityController>();
        root.AddComponent<DiscordController>().names = Assets.Names;
        root.AddComponent<SteamController>();
        game.Settings = Assets.Settings;
        game.audioManager = audio;
        game.Names = Assets.Names;
        game.activity = activity;
        game.Set("miscManagers", new IManager[]
        {
            root.AddComponent<CursorManager>().Set("cursor", Assets.CursorImage).Set("hotspot", new Vector2(2, 2)),
            root.AddComponent<GraphicsManager>(),
            root.AddComponent<MemoriesManager>(),
            // The photo the debug authenticity check reads: the named island Circle Isle's.
            root.AddComponent<PhotoAlbumMananger>().Set("m_PhotoPath", Seed.SeedToCoordinates(31415926) + ".png"),
            root.AddComponent<SaveManager>(),
        });
        root.AddComponent<DevCommands>();
        // The frame-rate overlay starts hidden; the console's showfps shows it.
        root.AddComponent<TextMeshProUGUI>().enabled = false;
        root.AddComponent<ShowFPS>();
        root.AddComponent<UICamera>();

        Make.Obj("Main Camera", null, typeof(Camera), typeof(UniversalAdditionalCameraData)).tag = "MainCamera";
        var titleCamera = Make.Add<CinemachineVirtualCamera>("TitleCamera");
        var sun = Make.Add<Light>("Sun");
        Make.Add<EventSystem>("EventSystem");

        var canvas = Make.UI("Canvas", null, typeof(Canvas));
        canvas.AddComponent<FindMainCameraForCanvas>().Set("m_Canvas", canvas.GetComponent<Canvas>());
        var ui = canvas.transform;
        var title = Make.Screen<TitleScreen>("Title", ui);
        var menu = Make.Screen<MainMenu>("MainMenu", ui);
        var options = Options(ui);
        var credits = Make.Screen<CreditsMenu>("CreditsScreen", ui);
        var memories = Make.Screen<UIMemoryScreen>("MemoriesScreen", ui);
        var modal = Make.Screen<UIModalWindow>("Modal", ui);

        Make.Text("TitleText", title.transform, "Title");
        title.Set("m_MainMenu", menu).Set("m_Light", sun).Set("m_Camera", titleCamera);

        var m = menu.transform;
        var buttons = new[]
        {
            Make.Button("Play", m, "Explore", menu.StartGameNormal),
            Make.Button("Daily", m, "Daily island", menu.StartGameDaily),
            Make.Button("Memories", m, "Memories", menu.OpenMemories),
            Make.Button("Options", m, "Options", options.Show),
            Make.Button("Credits", m, "Credits", credits.Show),
            Make.Button("Quit", m, "Quit", menu.Quit),
        };
        menu.Set("m_Buttons", buttons.Select(b => b.gameObject).ToArray()).Set("m_Memories", memories);
        menu.FirstSelected(buttons[0]);
        var links = menu.gameObject.AddComponent<ImageAccess>();
        Make.Button("Twitter", m, "Photos online", links.OpenTwitter);
        Make.Button("Discord", m, "Discord", links.OpenDiscord);
        Make.Button("Steam", m, "Steam", links.OpenSteam);
        Make.Button("Itch", m, "itch.io", links.OpenItch);
        Make.Button("Monoliths", m, "Monoliths", links.OpenMonoliths);
        Make.Button("PhotoFolder", m, "Your photos", links.OpenLocal);
        var version = Make.Button("Version", m, "", null);
        var display = version.gameObject.AddComponent<GameVersionDisplay>();
        display.itchChecker = Assets.Itch;
        display.steamChecker = Assets.Steam;
        display.text = Make.Label(version);
        display.button = version;

        credits.islandNames = Assets.Names;
        credits.menu = menu;
        Make.Text("CreditsText", credits.transform, "Thank you for strolling");
        credits.FirstSelected(Make.Button("ExploreNamed", credits.transform, "Explore a named island", credits.ExploreNamedIsland));
        Make.Button("CreditsTwitter", credits.transform, "Studio news", credits.Twitter);
        Make.Button("CreditsItch", credits.transform, "More games", credits.Itch);
        Make.Button("CreditsBack", credits.transform, "Back", credits.Hide);

        // UIMemoryScreen copies the inactive row template into the content, one row a memory.
        var row = Make.UI("Row", memories.transform);
        Make.Text("Text", row.transform, "");
        Make.UI("Photo", row.transform, typeof(Image));
        Make.Button("Visit", row.transform, "Visit", null);
        Make.Button("Forget", row.transform, "Forget", null);
        row.SetActive(false);
        memories.Set("m_Menu", menu).Set("m_RowTemplate", row).Set("m_Content", Make.UI("Content", memories.transform).transform);
        memories.FirstSelected(Make.Button("MemoriesBack", memories.transform, "Back", memories.Hide));

        var first = Make.Button("ModalFirst", modal.transform, "", () => modal.Choose(0), true);
        var second = Make.Button("ModalSecond", modal.transform, "", () => modal.Choose(1), true);
        modal.Set("m_Title", Make.Text("ModalTitle", modal.transform, "")).Set("m_Text", Make.Text("ModalText", modal.transform, ""))
            .Set("m_FirstButtonText", Make.Label(first)).Set("m_SecondButtonText", Make.Label(second));
        modal.FirstSelected(second);
    }

    /// <summary>The options screen, in the main menu and in the pause menu.</summary>
    public static OptionsMenu Options(Transform parent)
    {
        var options = Make.Screen<OptionsMenu>("OptionsMenu", parent);
        var o = options.transform;
        var sliders = options.gameObject.AddComponent<VolumeSliders>();
        sliders.options = options;
        sliders.master = Make.Slider("MasterVolume", o, "Master volume", 0f, 1f, sliders.SetMaster);
        sliders.music = Make.Slider("MusicVolume", o, "Ambience volume", 0f, 1f, sliders.SetMusic);
        sliders.sound = Make.Slider("SoundVolume", o, "Sound volume", 0f, 1f, sliders.SetSound);
        options.sliders = sliders;
        options.qualityButton = Make.Label(Make.Button("Quality", o, "", options.ToggleQuality));
        options.resolutionDropdown = Make.UI("Resolution", o).AddComponent<TMP_Dropdown>();
        options.sensitivitySlider = Make.Slider("Sensitivity", o, "Look sensitivity", 0.1f, 3f);
        options.fullscreenToggle = Make.Toggle("Fullscreen", o, "Fullscreen");
        options.supersamplingToggle = Make.Toggle("Supersampling", o, "Supersampling");
        options.allowMultiplePhotosToggle = Make.Toggle("MultiplePhotos", o, "Allow multiple photos");
        options.invertVerticalToggle = Make.Toggle("InvertVertical", o, "Invert vertical look");
        options.invertHorizontalToggle = Make.Toggle("InvertHorizontal", o, "Invert horizontal look");
        options.showCrosshairToggle = Make.Toggle("ShowCrosshair", o, "Show crosshair");
        options.hideWatermarkToggle = Make.Toggle("HideWatermark", o, "Hide watermark");
        options.allowSprintingToggle = Make.Toggle("AllowSprinting", o, "Allow sprinting");
        Make.Button("Apply", o, "Apply", () => options.Hide(true));
        Make.Button("Cancel", o, "Cancel", () => options.Hide(false));
        options.FirstSelected(options.fullscreenToggle);
        return options;
    }
}
