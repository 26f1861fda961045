using UnityEngine;

namespace NorvaLio.Mathematics
{
    public static class Maths
    {
        public static float DistancePointToLine(Vector2 origin, Vector2 end, Vector2 point)
        {
            Vector2 aV = end - origin;

            float limit = aV.magnitude;

            aV.Normalize();

            float cVDot = Vector2.Dot(point - origin, aV);
            cVDot = Mathf.Clamp(cVDot, 0, limit);

            Vector3 closestPoint = origin + aV * cVDot;

            return (closestPoint - (Vector3)point).magnitude;
        }
    }
}
