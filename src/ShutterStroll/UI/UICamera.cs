using UnityEngine;

namespace ShutterStroll.UI
{
    /// <summary>
    /// The camera that renders the UI canvases.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class UICamera : MonoBehaviour
    {
        public static UICamera Instance;

        public Camera Camera { get; private set; }

        private void Awake()
        {
            Instance = this;
            Camera = GetComponent<Camera>();
        }
    }
}
