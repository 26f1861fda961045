/*
 * Drives the player rig through its input actions and the engine host loop to check cursor
 * locking, look turning, photo taking, bounds, height smoothing and sprinting. BuildPlayer
 * assembles the scene object by object, gives Game the services the player reads, and wires
 * private serialized fields by reflection. It then activates the player and runs one frame before
 * Init registers input. Each test starts from a fresh build, and Press sends a press followed by a
 * release through a named action, so handlers see one complete input.
 */
using System.Reflection;
using NorvaLio;
using ShutterStroll;
using ShutterStroll.Management;
using ShutterStroll.Player;
using ShutterStroll.UI;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class PlayerRuleTests
{
    /// <summary>
    /// These fields are reassigned by every BuildPlayer call, so no test sees another test's
    /// objects.
    /// </summary>
    private Game game;
    private InputActionAsset actions;
    private PlayerMovement movement;
    private CameraLook look;

    /// <summary>
    /// The island scene's player: body with input, eyes that look, a bobbing view holding the photo
    /// camera; under it lies ground. Game carries only the services the player reads.
    /// </summary>
    private void BuildPlayer()
    {
        TestSupport.FreshStart();
        var gameObject = new GameObject("Game");
        // The Game object stays inactive, so its Awake never runs and the services below are the
        // only ones present.
        gameObject.SetActive(false);
        game = Game.Instance = gameObject.AddComponent<Game>();
        game.Settings = ScriptableObject.CreateInstance<GameSettings>();
        game.events = new EventManager();
        game.GameState = new GameState(game);
        game.fileManager = new FileManager(game);
        gameObject.AddComponent<PhotoAlbumMananger>().Initialize(game);

        actions = ScriptableObject.CreateInstance<InputActionAsset>();
        // The map and action names are the ones the player components look up. The UI and Debug
        // maps are added with no actions.
        foreach (var (map, names) in new[] {
            ("Player", "Move Look Jump Crouch Sprint Camera Pause"), ("UI", ""),
            ("Camera Controls", "Look TakePhoto Settings LockFocus Focus Aperture Close"), ("Debug", "") })
        {
            var actionMap = actions.AddActionMap(map);
            // RemoveEmptyEntries makes the empty name lists add no actions.
            foreach (var name in names.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                actionMap.AddAction(name);
        }

        var ground = new GameObject("Ground");
        // The 10-high box centred at y -5 has its top face at y 0, while the player starts at y
        // -0.1.
        ground.transform.position = Vector3.down * 5f;
        ground.AddComponent<BoxCollider>().size = new Vector3(100f, 10f, 100f);

        var player = new GameObject("Player");
        // The player is kept inactive while its components are added and their private fields set,
        // so their start-up runs only after wiring, when it is activated.
        player.SetActive(false);
        player.transform.position = Vector3.down * .1f;
        player.AddComponent<PlayerInput>().actions = actions;
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        var ray = Child(player, "Raycast");
        var eyes = Child(player, "Eyes");
        var view = Child(eyes, "View");
        var photoObject = Child(view, "Photo Camera");
        var watermark = Child(Child(view, "Viewfinder UI"), "Watermark");
        watermark.transform.parent.gameObject.SetActive(false);

        movement = player.AddComponent<PlayerMovement>();
        Set(movement, "raycastTransform", ray.transform);
        // Layer mask 1 selects Unity's Default layer, which new objects such as the ground are on.
        Set(movement, "terrainMask", (LayerMask)1);
        movement.head = movement.eyes = eyes.transform;
        look = eyes.AddComponent<CameraLook>();
        Set(look, "view", view.transform);
        view.AddComponent<AudioSource>();
        view.AddComponent<StepSounds>();
        view.AddComponent<HeadBob>();
        var photoCamera = photoObject.AddComponent<PhotoCamera>();
        photoCamera.photoCam = photoObject.AddComponent<Camera>();
        Set(photoCamera, "watermark", watermark.AddComponent<CameraWatermark>());
        // Each camera event field gets its own ScriptableEvent instance.
        foreach (var field in new[] { "onCameraOpen", "onCameraClose", "onPhotoTaken", "onCameraSettingsControl" })
            Set(photoCamera, field, ScriptableObject.CreateInstance<ScriptableEvent>());
        player.AddComponent<RegisterPlayerInput>();

        player.SetActive(true);
        // One frame lets the newly active components start before RegisterPlayerInput.Init runs.
        EngineHost.Frame();
        player.GetComponent<RegisterPlayerInput>().Init();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static void Set(object target, string field, object value)
    {
        // GetField with these flags searches only fields that the component's own type declares.
        // Unlike the helper in UiRuleTests, it does not climb to base classes.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    private InputAction Action(string path)
    {
        var parts = path.Split('/');
        // A path reads "Map/Action". Passing true to FindActionMap makes a missing map throw
        // instead of returning null.
        return actions.FindActionMap(parts[0], true)[parts[1]];
    }

    private void Press(string action, object value = null)
    {
        // Releasing right after the press leaves the action at rest for the next step.
        Action(action).Press(value);
        Action(action).Release();
    }

    [Fact]
    public void FocusLocksTheCursorAndLetsLookTurnTheEyes()
    {
        BuildPlayer();
        Assert.Same(look, game.Camera);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);

        // Sensitivity scales the turn, and the eyes, which walking follows, turn with it.
        game.Settings.LookSensitivity = 2f;
        // With sensitivity 2, a horizontal delta of 45 turns the eyes 90 degrees, so forward moves
        // from +z to +x.
        Press("Player/Look", new Vector2(45f, 0f));
        Assert.Equal(1f, movement.eyes.forward.x, 3);
        game.Settings.LookInvertHorizontal = true;
        // With horizontal inversion, the same input turns them back 90 degrees to +z.
        Press("Player/Look", new Vector2(45f, 0f));
        Assert.Equal(1f, movement.eyes.forward.z, 3);
        // A vertical delta of 15 times 2 pitches the eyes 30 degrees up, and sin 30 gives a
        // forward y of 0.5.
        Press("Player/Look", new Vector2(0f, 15f));
        Assert.Equal(.5f, movement.eyes.forward.y, 3);
        game.Settings.LookInvertVertical = true;
        // Inverted, the same input pitches them 30 degrees down again, back to level.
        Press("Player/Look", new Vector2(0f, 15f));
        Assert.Equal(0f, movement.eyes.forward.y, 3);

        // Unfocused (paused), the cursor is free and look input is ignored.
        game.Camera.Focused = false;
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Press("Player/Look", new Vector2(30f, 30f));
        // Forward stays at +z, proving that the 30, 30 input changed nothing.
        Assert.Equal(1f, movement.eyes.forward.z, 3);
    }

    [Fact]
    public void OnlyOnePhotoAnIslandUnlessMultipleAreAllowed()
    {
        BuildPlayer();
        int photos = 0;
        game.events.StartListening(EventManager.EventType.TAKE_PICTURE, () => photos++);

        // The camera's controls work only while it is open.
        Press("Camera Controls/TakePhoto");
        Assert.Equal(0, photos);
        Press("Player/Camera");
        Press("Camera Controls/TakePhoto");
        Press("Camera Controls/TakePhoto");
        Assert.Equal(1, photos);
        Assert.True(game.GameState.HasTakenPhoto);

        game.Settings.AllowMultiplePhotos = true;
        // With multiple photos allowed, the next press counts as the second.
        Press("Camera Controls/TakePhoto");
        Assert.Equal(2, photos);
        // After Close, the camera controls are off again, so the count stays 2.
        Press("Camera Controls/Close");
        Press("Camera Controls/TakePhoto");
        Assert.Equal(2, photos);

        // The file manager signs and files the photo a second later.
        EngineHost.Run(1.5f);
        Assert.True(System.IO.File.Exists(FileManager.lastPath));
    }

    [Fact]
    public void BoundsPushTowardTheirCentreAndTheRigKeepsItsHeightOverTheView()
    {
        BuildPlayer();
        var bounds = new GameObject("Bounds");
        bounds.SetActive(false);
        // The centre lies at x 30 with radius 10, so the player at x 0 starts 30 units away,
        // outside the bound.
        bounds.transform.position = new Vector3(30f, 0f, 0f);
        var push = bounds.AddComponent<PlayerBounds>();
        Set(push, "boundRadius", 10f);
        Set(push, "player", movement);
        bounds.SetActive(true);

        var rig = new GameObject("Rig");
        // The rig starts one unit above the eyes and must hold that offset, to one decimal place,
        // after half a second.
        rig.transform.position = movement.eyes.position + Vector3.up;
        rig.AddComponent<SmoothHeightConstraint>().heightTarget = movement.eyes;
        EngineHost.Run(.5f);

        // Within half a second, the push must move the player at least 2 units toward the centre
        // but no further than x 20.
        Assert.InRange(movement.transform.position.x, 2f, 20f);
        Assert.Equal(movement.eyes.position.y + 1f, rig.transform.position.y, 1);
    }

    [Fact]
    public void SprintingNeedsTheSetting()
    {
        BuildPlayer();
        // Move is pressed and never released, so the player is walking forward when sprint is
        // tried.
        Action("Player/Move").Press(new Vector2(0f, 1f));
        EngineHost.Run(.5f);

        Press("Player/Sprint");
        // The sprint press is ignored while AllowSprinting is false and is taken once it is set.
        Assert.False(movement.Sprinting);
        game.Settings.AllowSprinting = true;
        Press("Player/Sprint");
        Assert.True(movement.Sprinting);
    }
}
