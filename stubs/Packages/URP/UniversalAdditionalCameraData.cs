// Stand-in for the Universal Render Pipeline's UniversalAdditionalCameraData and its Camera extension (plain flags).
namespace UnityEngine.Rendering.Universal
{
    public sealed class UniversalAdditionalCameraData : MonoBehaviour
    {
        public bool renderPostProcessing { get; set; }
    }

    public static class CameraExtensions
    {
        /// <summary>
        /// The camera's data component, added when the camera has none.
        /// </summary>
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera)
        {
            var data = camera.GetComponent<UniversalAdditionalCameraData>();
            return data != null ? data : camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
        }
    }
}
