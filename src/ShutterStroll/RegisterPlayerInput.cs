/*
 * Wires the PlayerInput component on this object to player movement and to UI open and close
 * events. Start publishes the component on the Game instance, looks up four action maps by name
 * (throwing if any is missing) and subscribes to UI_OPEN and UI_CLOSE. Init must run after Start,
 * since it uses the maps and the game reference stored there.
 */
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;
using UnityEngine.InputSystem;
namespace ShutterStroll {
  public class RegisterPlayerInput : MonoBehaviour {
    private Game gameManager;
    private InputActionMap playerControls;
    private InputActionMap uiControls;
    private InputActionMap cameraControls;
    private InputActionMap debugControls;

    private void Start() {
      gameManager = Game.Instance;
      
      gameManager.input = GetComponent<PlayerInput>();
      
      playerControls = gameManager.input.actions.FindActionMap("Player", true);
      uiControls = gameManager.input.actions.FindActionMap("UI", true);
      cameraControls = gameManager.input.actions.FindActionMap("Camera Controls", true);
      debugControls = gameManager.input.actions.FindActionMap("Debug", true);
      
      gameManager.events.StartListening(EventManager.EventType.UI_OPEN, DisablePlayer);
      gameManager.events.StartListening(EventManager.EventType.UI_CLOSE, EnablePlayer);
    }

    /// <summary>
    /// Unsubscribes when destroyed, so the listeners subscribed in Start outlive a disable.
    /// </summary>
    private void OnDestroy() {
      gameManager.events.StopListening(EventManager.EventType.UI_OPEN, DisablePlayer);
      gameManager.events.StopListening(EventManager.EventType.UI_CLOSE, EnablePlayer);
    }

    public void Init() {
      // Switching makes Player the current, enabled map; UI and Debug are enabled separately so
      // they stay active beside it.
      gameManager.input.SwitchCurrentActionMap(playerControls.name);
      uiControls.Enable();
      debugControls.Enable();

      // These lambdas are never unsubscribed, so each call to Init adds one more handler per
      // action.
      var movement = GetComponent<PlayerMovement>();
      playerControls["Move"].performed += ctx => movement.Move(ctx.ReadValue<Vector2>());
      playerControls["Move"].canceled += ctx => movement.Move(Vector2.zero);
      playerControls["Jump"].performed += ctx => movement.StartJump();
      playerControls["Jump"].canceled += ctx => movement.StopJump();
      playerControls["Crouch"].performed += ctx => movement.Crouch();
      // AllowSprinting is read on each press, so a settings change takes effect without
      // re-registering.
      playerControls["Sprint"].performed += ctx => { if (gameManager.Settings.AllowSprinting) movement.Sprint(); };
    }

    private void EnablePlayer() {
      playerControls.Enable();
    }

    /// <summary>
    /// Only the Player map is turned off while a UI is open; UI and Debug keep working.
    /// </summary>
    private void DisablePlayer() {
      playerControls.Disable();
    }
  }
}
