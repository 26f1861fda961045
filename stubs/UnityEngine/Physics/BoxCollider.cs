// Stand-in for the engine's UnityEngine.BoxCollider.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds => ToWorld(new Bounds(center, size), transform.localToWorldMatrix);

        internal override bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, Matrix4x4 toWorld, out float distance, out Vector3 normal)
        {
            var box = new Bounds(center, size);
            normal = Vector3.zero;
            if (!RayBox(origin, direction, box.min, box.max, out distance, out int axis) || distance < 0 || distance > maxDistance)
            {
                return false;
            }
            // The face's outward normal, taken to world space by the inverse transpose.
            Matrix4x4 toLocal = toWorld.inverse;
            float sign = direction[axis] > 0 ? -1f : 1f;
            normal = (new Vector3(toLocal[axis, 0], toLocal[axis, 1], toLocal[axis, 2]) * sign).normalized;
            return true;
        }
    }
}
