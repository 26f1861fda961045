using ShutterStroll.Management;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ShutterStroll.Player
{
    /// <summary>
    /// Sits on the eyes: turns them with the look input while focused. The roll while strafing
    /// goes to the view below, so the eyes' right stays level for walking.
    /// </summary>
    public class CameraLook : MonoBehaviour
    {
        [SerializeField] private Transform view;
        [SerializeField] private float maxPitch = 85f;
        [SerializeField] private float maxTilt = 2f;
        [SerializeField] private float tiltSpeed = 5f;

        private float m_Yaw;
        private float m_Pitch;
        private float m_Tilt;
        private bool m_Focused;

        /// <summary>
        /// Focused locks and hides the cursor and lets look input turn the view.
        /// </summary>
        public bool Focused
        {
            get => m_Focused;
            set
            {
                m_Focused = value;
                Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
                Cursor.visible = !value;
            }
        }

        private void Awake()
        {
            Game.Instance.Camera = this;
            m_Yaw = transform.localEulerAngles.y;
        }

        private void Start()
        {
            // The camera's own map looks too, so a photo can be framed.
            var actions = GetComponentInParent<PlayerInput>().actions;
            actions.FindActionMap("Player", true)["Look"].performed += Look;
            actions.FindActionMap("Camera Controls", true)["Look"].performed += Look;
            Focused = true;
        }

        /// <summary>
        /// The value is in degrees before sensitivity: x turns right, y looks up.
        /// </summary>
        private void Look(InputAction.CallbackContext context)
        {
            if (!m_Focused) return;

            var settings = Game.Instance.Settings;
            Vector2 delta = context.ReadValue<Vector2>() * settings.LookSensitivity;
            m_Yaw += settings.LookInvertHorizontal ? -delta.x : delta.x;
            m_Pitch = Mathf.Clamp(m_Pitch + (settings.LookInvertVertical ? delta.y : -delta.y), -maxPitch, maxPitch);
            transform.localRotation = Quaternion.Euler(m_Pitch, m_Yaw, 0f);
        }

        /// <summary>
        /// Rolls the view away from the strafing direction, easing in and out.
        /// </summary>
        public void TiltHead(float horizontalInput)
        {
            m_Tilt = Mathf.Lerp(m_Tilt, -horizontalInput * maxTilt, Time.deltaTime * tiltSpeed);
            view.localRotation = Quaternion.Euler(0f, 0f, m_Tilt);
        }
    }
}
