/*
 * Measures the distance from a point to the segment between origin and end.
 */
using UnityEngine;

namespace NorvaLio.Mathematics
{
    public static class Maths
    {
        public static float DistancePointToLine(Vector2 origin, Vector2 end, Vector2 point)
        {
            Vector2 direction = end - origin;

            float limit = direction.magnitude;

            direction.Normalize();

            float projection = Vector2.Dot(point - origin, direction);
            // Clamping keeps the nearest point on the segment: origin (0,0), end (4,0) and point
            // (6,3) clamp 6 to 4, giving about 3.61.
            projection = Mathf.Clamp(projection, 0, limit);

            Vector3 closestPoint = origin + direction * projection;

            return (closestPoint - (Vector3)point).magnitude;
        }
    }
}
