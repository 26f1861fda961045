/*
 * Keeps the in-game overlay in step with settings and game events. The crosshair follows the
 * ShowCrosshair setting, applied once at Start and again on every settings change. The whole
 * canvas is hidden when the camera opens or the boat is entered, and shown again when the camera
 * closes. Subscriptions are paired in OnEnable and OnDisable, so a disabled overlay receives none
 * of these calls.
 */
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class InGameUI : MonoBehaviour
    {
        public GameObject crosshair;
        public Canvas canvas;

        private void Start()
        {
            UpdateCrosshair(Game.Instance.Settings);
        }

        private void OnEnable()
        {
            Game.Instance.Settings.onSettingsChange += UpdateCrosshair;
            Game.Instance.events.StartListening(EventManager.EventType.CAMERA_OPEN, DisableUI);
            Game.Instance.events.StartListening(EventManager.EventType.CAMERA_CLOSE, EnableUI);
            Game.Instance.events.StartListening(EventManager.EventType.ENTER_BOAT, DisableUI);
        }

        private void OnDisable()
        {
            Game.Instance.Settings.onSettingsChange -= UpdateCrosshair;
            Game.Instance.events.StopListening(EventManager.EventType.CAMERA_OPEN, DisableUI);
            Game.Instance.events.StopListening(EventManager.EventType.CAMERA_CLOSE, EnableUI);
            Game.Instance.events.StopListening(EventManager.EventType.ENTER_BOAT, DisableUI);
        }

        void UpdateCrosshair(GameSettings settings)
        {
            crosshair.SetActive(settings.ShowCrosshair);
        }

        void EnableUI()
        {
            // Only the canvas component is toggled, so the object and its scripts stay active and
            // keep listening for events.
            canvas.enabled = true;
        }

        void DisableUI()
        {
            canvas.enabled = false;
        }
    }
}
