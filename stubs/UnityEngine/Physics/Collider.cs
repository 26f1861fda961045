// Stand-in for the engine's UnityEngine.Collider.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }

        /// <summary>World-space box around the collider.</summary>
        public abstract Bounds bounds { get; }

        /// <summary>
        /// Ray in this collider's local space (direction = world unit direction taken into local space, so a
        /// local parameter t is the world distance). Gives the nearest front hit within maxDistance and its
        /// world normal. A ray starting inside a solid is no hit, as in the engine.
        /// </summary>
        internal abstract bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, Matrix4x4 toWorld, out float distance, out Vector3 normal);

        protected static Bounds ToWorld(Bounds local, Matrix4x4 toWorld)
        {
            Vector3 min = local.min, max = local.max;
            var result = new Bounds(toWorld.MultiplyPoint3x4(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                result.Encapsulate(toWorld.MultiplyPoint3x4(new Vector3(
                    (i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
            }
            return result;
        }

        /// <summary>Slab test of a ray against a box; the entry distance and the axis it enters through.</summary>
        protected static bool RayBox(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float entry, out int axis)
        {
            entry = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-12f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t0 = (min[i] - origin[i]) / direction[i];
                float t1 = (max[i] - origin[i]) / direction[i];
                if (t0 > t1)
                {
                    (t0, t1) = (t1, t0);
                }
                if (t0 > entry)
                {
                    entry = t0;
                    axis = i;
                }
                exit = Math.Min(exit, t1);
            }
            return entry <= exit && exit >= 0;
        }
    }
}
