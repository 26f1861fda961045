// Stand-in for the engine's UnityEngine.Camera (nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera"; null when there is none.</summary>
        public static Camera main
        {
            get
            {
                foreach (var camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Per-layer cull distances; 0 means the far clip plane.</summary>
        public float[] layerCullDistances { get; set; } = new float[32];
    }
}
