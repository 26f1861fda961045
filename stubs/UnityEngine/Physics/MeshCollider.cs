// Stand-in for the engine's UnityEngine.MeshCollider.
namespace UnityEngine
{
    /// <summary>
    /// Unity's MeshCollider also has a convex option; this one has none and always tests the mesh
    /// as separate triangles.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public override Bounds bounds => sharedMesh != null ? ToWorld(sharedMesh.bounds, transform.localToWorldMatrix) : new Bounds(transform.position, Vector3.zero);

        /// <summary>Front faces only (clockwise seen from the ray), as the engine's default.</summary>
        internal override bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, Matrix4x4 toWorld, out float distance, out Vector3 normal)
        {
            distance = float.PositiveInfinity;
            normal = Vector3.zero;
            if (sharedMesh == null)
            {
                return false;
            }
            Bounds box = sharedMesh.bounds;
            if (!RayBox(origin, direction, box.min, box.max, out float entry, out _) || entry > maxDistance)
            {
                return false;
            }
            // The stretch of ray that can hit, as a box: triangles wholly outside it are skipped cheaply.
            Vector3 end = origin + direction * (float.IsInfinity(maxDistance) ? 0 : maxDistance);
            Vector3 lo = float.IsInfinity(maxDistance) ? box.min : new Vector3(Mathf.Min(origin.x, end.x), Mathf.Min(origin.y, end.y), Mathf.Min(origin.z, end.z));
            Vector3 hi = float.IsInfinity(maxDistance) ? box.max : new Vector3(Mathf.Max(origin.x, end.x), Mathf.Max(origin.y, end.y), Mathf.Max(origin.z, end.z));
            // Vertices and submeshes are read from sharedMesh on every cast, so edits made to the
            // mesh after assignment are hit at once; Unity cooks the collider when sharedMesh is
            // set and ignores later vertex changes until it is assigned again.
            Vector3[] v = sharedMesh.SharedVertices;
            int hitTriangle = -1;
            int[] hitIndices = null;
            foreach (int[] tris in sharedMesh.SharedSubMeshes)
            {
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    Vector3 a = v[tris[i]], b = v[tris[i + 1]], c = v[tris[i + 2]];
                    if ((a.x < lo.x && b.x < lo.x && c.x < lo.x) || (a.x > hi.x && b.x > hi.x && c.x > hi.x) ||
                        (a.y < lo.y && b.y < lo.y && c.y < lo.y) || (a.y > hi.y && b.y > hi.y && c.y > hi.y) ||
                        (a.z < lo.z && b.z < lo.z && c.z < lo.z) || (a.z > hi.z && b.z > hi.z && c.z > hi.z))
                    {
                        continue;
                    }
                    // Moller-Trumbore; det > 0 means the ray meets the front face.
                    Vector3 e1 = b - a, e2 = c - a;
                    Vector3 p = Vector3.Cross(direction, e2);
                    float det = Vector3.Dot(e1, p);
                    if (det <= 0)
                    {
                        continue;
                    }
                    Vector3 s = origin - a;
                    float u = Vector3.Dot(s, p) / det;
                    if (u < 0 || u > 1)
                    {
                        continue;
                    }
                    Vector3 q = Vector3.Cross(s, e1);
                    float w = Vector3.Dot(direction, q) / det;
                    if (w < 0 || u + w > 1)
                    {
                        continue;
                    }
                    float t = Vector3.Dot(e2, q) / det;
                    if (t >= 0 && t <= maxDistance && t < distance)
                    {
                        distance = t;
                        hitTriangle = i;
                        hitIndices = tris;
                    }
                }
            }
            if (hitIndices == null)
            {
                return false;
            }
            Vector3 wa = toWorld.MultiplyPoint3x4(v[hitIndices[hitTriangle]]);
            Vector3 wb = toWorld.MultiplyPoint3x4(v[hitIndices[hitTriangle + 1]]);
            Vector3 wc = toWorld.MultiplyPoint3x4(v[hitIndices[hitTriangle + 2]]);
            normal = Vector3.Cross(wb - wa, wc - wa).normalized;
            return true;
        }
    }
}
