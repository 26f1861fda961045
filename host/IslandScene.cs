using NorvaLio;
using NorvaLio.VisualEffects;
using ShutterStroll;
using ShutterStroll.Generation;
using ShutterStroll.Management;
using ShutterStroll.Player;
using ShutterStroll.UI;
using TreeGeneration;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>The scene "3D Island": generation, weather, the player, boat and water, and the in-game UI.</summary>
public static class IslandScene
{
    public static void Build()
    {
        var exploration = Make.Add<ExplorationManager>("ExplorationManager");
        exploration.heightAboveSpawnpoint = 1f;
        var sun = Make.Add<Light>("Sun");
        var rain = Make.Obj("Rain", null, typeof(ParticleSystem)).AddComponent<RainEffect>();
        var weather = Make.Add<WeatherControl>("Weather");
        weather.sun = sun;
        weather.rain = rain;
        var colours = weather.gameObject.AddComponent<IslandColours>();
        colours.globalLight = sun;
        colours.weather = weather;
        colours.islandColours = Assets.IslandPalette;
        colours.lightColours = Assets.LightPalette;

        var island = Make.Add<Island>("Island");
        island.worldDimensions = new Vector3(100f, 20f, 100f);
        var terrain = Make.Obj("Terrain", island.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
        terrain.AddComponent<DestroyMeshOnDisable>().Set("m_MeshFilter", terrain.GetComponent<MeshFilter>()).Set("m_MeshCollider", terrain.GetComponent<MeshCollider>());
        var map = island.gameObject.AddComponent<MapDisplay>();
        map.textureRenderer = Make.Add<MeshRenderer>("MapPreview", island.transform);
        var river = island.gameObject.AddComponent<RiverGenerator>();
        river.riverPrefab = Assets.RiverPrefab;
        river.width = 2f;
        river.searchRadius = 2;
        var factory = island.gameObject.AddComponent<TreeFactory>();
        factory.treeBase = Assets.TreeBase;
        factory.materials = new Material[2];
        factory.maxSubmeshes = 2;
        var generator = island.gameObject.AddComponent<IslandGenerator>();
        generator.terrain = terrain.GetComponent<MeshFilter>();
        generator.river = river;
        generator.mapDisplay = map;
        generator.placeables = Assets.Placeables;
        exploration.island = island;
        exploration.islandGen = generator;
        exploration.colours = colours;

        // The player: its own layer keeps the ground probes and the focus ray off its capsule.
        var player = Make.Obj("Player");
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Ignore Raycast");
        player.transform.position = new Vector3(0f, 30f, 0f);
        // PlayerMovement applies its own gravity.
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<CapsuleCollider>();
        var input = player.AddComponent<PlayerInput>();
        input.actions = Actions();
        var movement = player.AddComponent<PlayerMovement>();
        player.AddComponent<RegisterPlayerInput>();
        player.AddComponent<EnableDebugControls>();
        var head = Make.Obj("Head", player.transform, typeof(AudioSource));
        head.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        head.GetComponent<AudioSource>().clip = Assets.Step;
        head.AddComponent<StepSounds>();
        head.AddComponent<HeadBob>();
        var eyes = Make.Obj("Eyes", head.transform);
        var view = Make.Obj("View", eyes.transform);
        eyes.AddComponent<CameraLook>().Set("view", view.transform);
        movement.Set("m_MovementSpeed", 4f).Set("terrainMask", (LayerMask)(1 << LayerMask.NameToLayer("Default")))
            .Set("raycastTransform", Make.Obj("GroundProbe", player.transform).transform);
        movement.head = head.transform;
        movement.eyes = eyes.transform;
        // The photo camera in the hand moves between lowered and raised.
        var cameraModel = Make.Add<TweenBetweenTransforms>("CameraModel", head.transform);
        cameraModel.transformOne = Make.Obj("CameraLowered", head.transform).transform;
        cameraModel.transformOne.localPosition = new Vector3(0.3f, -0.5f, 0.4f);
        cameraModel.transformTwo = Make.Obj("CameraRaised", head.transform).transform;
        cameraModel.transformTwo.localPosition = new Vector3(0f, 0f, 0.2f);
        // The camera rig follows the view smoothly.
        var rig = Make.Obj("CameraRig", player.transform);
        rig.transform.localPosition = head.transform.localPosition;
        rig.AddComponent<SmoothHeightConstraint>().heightTarget = view.transform;
        rig.AddComponent<SmoothRotationConstraint>().target = view.transform;
        var mainCamera = Make.Obj("Main Camera", rig.transform, typeof(Camera), typeof(UniversalAdditionalCameraData));
        mainCamera.tag = "MainCamera";
        var shake = mainCamera.AddComponent<CameraShake>();
        shake.distanceFrom = player.transform;
        shake.minDistance = 5f;
        shake.maxDistance = 40f;
        var photo = mainCamera.AddComponent<PhotoCamera>();
        photo.photoCam = mainCamera.GetComponent<Camera>();
        photo.Set("onCameraOpen", Assets.CameraOpen).Set("onCameraClose", Assets.CameraClose)
            .Set("onPhotoTaken", Assets.PhotoTaken).Set("onCameraSettingsControl", Assets.CameraSettings);

        var hud = Make.UI("HUD", null, typeof(Canvas));
        var inGame = hud.AddComponent<InGameUI>();
        inGame.canvas = hud.GetComponent<Canvas>();
        inGame.crosshair = Make.Text("Crosshair", hud.transform, "+").gameObject;
        var seed = Make.Text("Seed", hud.transform, "");
        exploration.seedDisplay = seed.gameObject.AddComponent<SeedDisplay>();
        exploration.seedDisplay.text = seed;
        Make.UI("Compass", hud.transform, typeof(Image)).AddComponent<CompassNeedle>().rotationSnappiness = 2f;
        var hint = Make.UI("ReturnToBoat", hud.transform, typeof(CanvasGroup));
        Make.Text("ReturnToBoatText", hint.transform, "Return to your boat");
        hint.AddComponent<ReturnToBoatText>().Set("canvas", hint.GetComponent<CanvasGroup>()).Set("onPhotoTaken", Assets.PhotoTaken);
        var objective = Make.UI("Objective", hud.transform, typeof(CanvasGroup));
        objective.GetComponent<CanvasGroup>().alpha = 0f;
        Make.Text("ObjectiveText", objective.transform, "Take a photo before you leave");

        // Placed at the shore by ExplorationManager; the boat waits behind the player.
        var spawn = Make.Obj("SpawnPoint");
        var boat = Make.Add<BoatFloat>("Boat", spawn.transform);
        boat.transform.localPosition = new Vector3(0f, -0.5f, -4f);
        boat.swayHeight = 0.1f;
        boat.swaySpeed = 1f;
        boat.swayRotation = new Vector2(3f, 2f);
        var flag = Make.Add<Rotate>("Flag", boat.transform);
        flag.rotation = new Vector3(0f, 0f, 10f);
        flag.sine = true;
        var trigger = Make.Add<BoxCollider>("BoatTrigger", boat.transform);
        trigger.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        trigger.isTrigger = true;
        trigger.center = new Vector3(0f, 1.5f, 0f);
        trigger.size = new Vector3(3f, 3f, 4f);
        trigger.gameObject.AddComponent<LeaveIsland>().Set("objective", objective.GetComponent<CanvasGroup>());
        var boatUI = Make.UI("BoatUI", boat.transform, typeof(Canvas));
        var demo = boatUI.AddComponent<DemoButtons>();
        Make.Button("NextIsland", boatUI.transform, "Next island", exploration.Restart);
        Make.Button("BoatMenu", boatUI.transform, "Back to menu", demo.BackToMenu);
        spawn.SetActive(false);
        exploration.spawnPoint = spawn;

        var water = Make.Obj("Water");
        water.layer = LayerMask.NameToLayer("Water");
        var sea = water.AddComponent<BoxCollider>();
        sea.isTrigger = true;
        sea.center = new Vector3(0f, -5f, 0f);
        sea.size = new Vector3(400f, 10f, 400f);
        var buoyancy = water.AddComponent<WaterBuoyancy>();
        buoyancy.bounceDamp = 0.1f;
        water.AddComponent<WaterSFX>();
        Make.Add<AudioSource>("Splash", water.transform).clip = Assets.Splash;
        Make.Add<PlayerBounds>("PlayerBounds").Set("boundRadius", 60f).Set("player", movement);

        var pauseCanvas = Make.UI("PauseCanvas", null, typeof(Canvas));
        var pauseControls = pauseCanvas.AddComponent<PauseMenuControls>();
        var pause = Make.Screen<PauseMenu>("PauseMenu", pauseCanvas.transform);
        var controls = Make.Screen<UIScreen>("ControlsScreen", pauseCanvas.transform);
        Make.Text("ControlsText", controls.transform, "Move, Look, Jump, Crouch, Sprint, Camera; in the camera: TakePhoto, Settings, LockFocus, Focus, Aperture, Close; Pause");
        controls.FirstSelected(Make.Button("ControlsBack", controls.transform, "Back", controls.Hide));
        pause.Set("options", MainMenuScene.Options(pauseCanvas.transform)).Set("controls", controls)
            .Set("photoTaken", Make.UI("LastPhoto", pause.transform, typeof(RawImage)).GetComponent<RawImage>());
        var p = pause.transform;
        pause.FirstSelected(Make.Button("Continue", p, "Continue", pause.Continue));
        Make.Button("Options", p, "Options", pause.ShowOptions);
        Make.Button("Controls", p, "Controls", pause.ShowControls);
        Make.Button("Favourite", p, "Favourite island", pause.ToggleFavourite);
        Make.Button("ExitToMenu", p, "Exit to menu", pause.ExitToMenu);

        var cameraCanvas = Make.UI("CameraCanvas", null, typeof(Canvas));
        var viewfinder = Make.UI("Viewfinder", cameraCanvas.transform);
        cameraCanvas.AddComponent<PhotoCameraUI>().uiToToggle = viewfinder;
        var v = viewfinder.transform;
        var focus = Make.UI("Focus", v).AddComponent<ViewfinderFocusDisplay>();
        focus.cam = photo;
        focus.Set("apertureSlider", Make.UI("ApertureBar", focus.transform).AddComponent<Image>())
            .Set("distanceSlider", Make.UI("DistanceBar", focus.transform).AddComponent<Image>())
            .Set("autofocusIndicator", Make.Text("Autofocus", focus.transform, "AF"))
            .Set("activeColor", Color.green).Set("inactiveColor", new Color(0.5f, 0.5f, 0.5f))
            .Set("onCameraOpen", Assets.CameraOpen).Set("onCameraClose", Assets.CameraClose);
        var position = Make.Text("Position", v, "");
        position.gameObject.AddComponent<ViewfinderPositionDisplay>().Set("cam", photo).Set("textDisplay", position);
        var level = Make.UI("Alignment", v).AddComponent<Image>();
        level.gameObject.AddComponent<ViewfinderAlignmentDisplay>().Set("cam", photo).Set("image", level)
            .Set("baseColor", Color.white).Set("alignedColor", new Color(1f, 0.92f, 0.02f));
        var clock = Make.Text("Time", v, "");
        clock.gameObject.AddComponent<ViewfinderTimeDisplay>().Set("displayText", clock);
        var panel = Make.UI("CameraSettings", v, typeof(CanvasGroup));
        Make.Text("CameraKeys", panel.transform, "TakePhoto, LockFocus, Focus, Aperture, Settings, Close");
        panel.AddComponent<ViewfinderControlsDisplay>().Set("canvasGroup", panel.GetComponent<CanvasGroup>())
            .Set("photoText", Make.Text("PhotoRule", panel.transform, ""))
            .Set("onCameraSettingsControl", Assets.CameraSettings).Set("onCameraClose", Assets.CameraClose)
            .Set("onePhotoOnlyText", "One photo per island").Set("multiplePhotosText", "Take as many photos as you like");
        var watermark = Make.Add<CameraWatermark>("Watermark", v);
        watermark.greetingsText = Make.Text("Greetings", watermark.transform, "");
        watermark.seedText = Make.Text("WatermarkCaption", watermark.transform, "");
        watermark.islandNames = Assets.Names;
        photo.Set("watermark", watermark);
        viewfinder.SetActive(false);

        var rainSound = Make.Obj("RainSound", null, typeof(AudioSource));
        var sounds = rainSound.AddComponent<RainSoundPlacement>();
        sounds.lightRain = Loop("LightRain", rainSound.transform, Assets.Rain);
        sounds.heavyRain = Loop("HeavyRain", rainSound.transform, Assets.Rain);
        sounds.weather = weather;
        sounds.target = player.transform;
        var wind = Make.Obj("WindSound");
        Loop("Wind", wind.transform, Assets.Wind);
        wind.AddComponent<WindSoundPlacement>().target = player.transform;
        // After the player, whose camera it reads in Awake.
        Make.Add<SplitCulling>("SplitCulling");
        var clouds = Make.Add<RotateByTime>("Clouds");
        clouds.randomizeRotation = true;
        clouds.minimumValues = new Vector3(0f, 0.2f, 0f);
        clouds.maximumValues = new Vector3(0f, 1f, 0f);
        Make.Add<EventSystem>("EventSystem");

        // Bound as the PlayerInput's events would be.
        input.actions.FindActionMap("UI")["Pause"].performed += ctx => pauseControls.TogglePause();
        var shuffle = input.actions.FindActionMap("Debug")["Randomize"];
        shuffle.started += colours.ForceRandomization;
        shuffle.performed += colours.ForceRandomization;
        shuffle.canceled += colours.ForceRandomization;
        input.actions.FindActionMap("Debug")["Authenticate"].performed += ctx => PhotoAlbumMananger.instance.AuthenticateDebug();
    }

    static AudioSource Loop(string name, Transform parent, AudioClip clip)
    {
        var source = Make.Add<AudioSource>(name, parent);
        source.clip = clip;
        source.loop = true;
        return source;
    }

    /// <summary>
    /// The maps RegisterPlayerInput looks up, with the actions the scripts use; one copy a player,
    /// as PlayerInput keeps its own copy of the asset, so handlers end with their scene.
    /// </summary>
    static InputActionAsset Actions()
    {
        var asset = ScriptableObject.CreateInstance<InputActionAsset>();
        Map(asset, "Player", "Move", "Look", "Jump", "Crouch", "Sprint", "Camera");
        Map(asset, "UI", "Pause");
        Map(asset, "Camera Controls", "Look", "TakePhoto", "Settings", "LockFocus", "Focus", "Aperture", "Close");
        Map(asset, "Debug", "Randomize", "Authenticate");
        return asset;
    }

    static void Map(InputActionAsset asset, string name, params string[] actions)
    {
        var map = asset.AddActionMap(name);
        foreach (var action in actions)
            map.AddAction(action, action is "Move" or "Look" or "Focus" or "Aperture" ? InputActionType.Value : InputActionType.Button);
    }
}
