/*
 * Shows a chosen object while the photo camera is open and hides it when the camera closes or the
 * boat is entered. It subscribes to those events only while enabled, so the listeners are removed
 * whenever the component is disabled or destroyed.
 */
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class PhotoCameraUI : MonoBehaviour
    {
        public GameObject uiToToggle;

        private void OnEnable()
        {
            Game.Instance.events.StartListening(EventManager.EventType.CAMERA_OPEN, EnableUI);
            Game.Instance.events.StartListening(EventManager.EventType.CAMERA_CLOSE, DisableUI);
            Game.Instance.events.StartListening(EventManager.EventType.ENTER_BOAT, DisableUI);
        }

        private void OnDisable()
        {
            Game.Instance.events.StopListening(EventManager.EventType.CAMERA_OPEN, EnableUI);
            Game.Instance.events.StopListening(EventManager.EventType.CAMERA_CLOSE, DisableUI);
            Game.Instance.events.StopListening(EventManager.EventType.ENTER_BOAT, DisableUI);
        }


        void EnableUI()
        {
            uiToToggle.SetActive(true);
        }

        void DisableUI()
        {
            uiToToggle.SetActive(false);
        }
    }
}
