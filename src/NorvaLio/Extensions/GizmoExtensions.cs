/*
 * Gizmo helpers: one outlines a circle of straight segments around any normal, the other draws
 * every ray in an array; both must run where Gizmos calls are valid, such as OnDrawGizmos.
 */
using UnityEngine;

namespace NorvaLio.Extensions
{
    public static class GizmoExtensions
    {
        public static void DrawCircle(Vector3 center, float radius, Vector3 normal, int segments = 32)
        {
            float step = 360.0f / segments;
            Vector3[] points = new Vector3[segments];
            for (int i = 0; i < points.Length; i++)
            {
                float angle = step * i;
                float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
                float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
                // Points lie in the local XZ plane, whose normal is up; with 32 segments each step
                // is 11.25 degrees.
                points[i] = new Vector3(cosAngle * radius, 0, sinAngle * radius);
            }

            Matrix4x4 matrix = Gizmos.matrix;
            // This rotates local up onto the given normal and moves to the center; the previous
            // matrix is restored afterwards so other gizmo drawing is unaffected.
            Gizmos.matrix = Matrix4x4.Translate(center) * Matrix4x4.Rotate(Quaternion.FromToRotation(Vector3.up, normal));
            for (int i = 0; i < points.Length; i++)
            {
                Gizmos.DrawLine(points[i], points[(i + 1) % points.Length]);
            }
            Gizmos.matrix = matrix;
        }

        public static void DrawRays(Ray[] rays)
        {
            foreach (Ray ray in rays)
            {
                Gizmos.DrawRay(ray);
            }
        }
    }
}
