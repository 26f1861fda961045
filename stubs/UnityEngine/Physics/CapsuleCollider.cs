// Stand-in for the engine's UnityEngine.CapsuleCollider (upright, along y).
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        public override Bounds bounds =>
            ToWorld(new Bounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2)), transform.localToWorldMatrix);

        /// <summary>Rays are cast against mesh and box colliders only.</summary>
        internal override bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, Matrix4x4 toWorld, out float distance, out Vector3 normal)
        {
            distance = 0;
            normal = Vector3.zero;
            return false;
        }
    }
}
