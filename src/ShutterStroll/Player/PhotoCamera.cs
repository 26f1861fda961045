using ShutterStroll.Management;
using ShutterStroll.UI;
using NorvaLio;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ShutterStroll.Player
{
    /// <summary>
    /// The photo camera. The Player map's camera action opens it and hands input to the Camera
    /// Controls map until it is closed.
    /// </summary>
    public class PhotoCamera : MonoBehaviour
    {
        public Camera photoCam;
        [SerializeField] private CameraWatermark watermark;
        [SerializeField] private float maxFocusDistance = 100f;
        /// <summary>
        /// Change of the normalized focus distance or aperture per unit of action value.
        /// </summary>
        [SerializeField] private float adjustStep = .1f;

        [Header("Events")]
        [SerializeField] private ScriptableEvent onCameraOpen;
        [SerializeField] private ScriptableEvent onCameraClose;
        [SerializeField] private ScriptableEvent onPhotoTaken;
        [SerializeField] private ScriptableEvent onCameraSettingsControl;

        /// <summary>
        /// While unlocked, autofocus sets the distance each frame; locked, the focus action does.
        /// </summary>
        public bool focusLocked;
        public float NormalizedFocusDistance { get; private set; }
        public float NormalizedFocusAperture { get; private set; } = .5f;

        private Game m_Game;
        private InputActionMap m_PlayerControls;
        private InputActionMap m_CameraControls;

        private void Start()
        {
            m_Game = Game.Instance;
            var actions = GetComponentInParent<PlayerInput>().actions;
            m_PlayerControls = actions.FindActionMap("Player", true);
            m_CameraControls = actions.FindActionMap("Camera Controls", true);

            m_PlayerControls["Camera"].performed += ctx => Open();
            m_CameraControls["TakePhoto"].performed += ctx => TakePhoto();
            m_CameraControls["Settings"].performed += ctx => onCameraSettingsControl.Invoke();
            m_CameraControls["LockFocus"].performed += ctx => focusLocked = !focusLocked;
            m_CameraControls["Focus"].performed += ctx => NormalizedFocusDistance = Adjust(NormalizedFocusDistance, ctx);
            m_CameraControls["Aperture"].performed += ctx => NormalizedFocusAperture = Adjust(NormalizedFocusAperture, ctx);
            m_CameraControls["Close"].performed += ctx => Close();
        }

        private void Update()
        {
            if (!focusLocked && Physics.Raycast(photoCam.transform.position, photoCam.transform.forward, out RaycastHit hit, maxFocusDistance))
            {
                NormalizedFocusDistance = hit.distance / maxFocusDistance;
            }
        }

        private float Adjust(float value, InputAction.CallbackContext ctx)
        {
            return Mathf.Clamp01(value + ctx.ReadValue<float>() * adjustStep);
        }

        /// <summary>
        /// Only the maps trade places, so UI and Debug stay as they are.
        /// </summary>
        private void Open()
        {
            watermark.gameObject.SetActive(!m_Game.Settings.HideWatermark);
            m_PlayerControls.Disable();
            m_CameraControls.Enable();
            m_Game.events.TriggerEvent(EventManager.EventType.CAMERA_OPEN);
            onCameraOpen.Invoke();
        }

        private void Close()
        {
            m_CameraControls.Disable();
            m_PlayerControls.Enable();
            m_Game.events.TriggerEvent(EventManager.EventType.CAMERA_CLOSE);
            onCameraClose.Invoke();
        }

        /// <summary>
        /// One photo an island unless multiple photos are allowed. The state change refreshes the
        /// presence, which then shows the way back to the boat.
        /// </summary>
        private void TakePhoto()
        {
            var state = m_Game.GameState;
            if (state.HasTakenPhoto && !m_Game.Settings.AllowMultiplePhotos) return;

            m_Game.fileManager.TakeScreenshot(state.Mode == GameState.GameMode.DAILY);
            m_Game.events.TriggerEvent(EventManager.EventType.TAKE_PICTURE);
            m_Game.events.TriggerEvent(EventManager.EventType.GAME_STATE_CHANGED);
            onPhotoTaken.Invoke();
        }
    }
}
