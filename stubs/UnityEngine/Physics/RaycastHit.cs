// Stand-in for the engine's UnityEngine.RaycastHit.
namespace UnityEngine
{
    /// <summary>
    /// Unity's point, normal and distance setters are public; these are internal.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }
}
