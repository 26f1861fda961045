// Stand-in for the engine's UnityEngine.Physics: raycasts, and the fixed step that moves rigidbodies and sends trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>Every layer but "Ignore Raycast" (2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static readonly Vector3 defaultGravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(Collider body, Collider trigger)> touching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = defaultGravity;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out _, maxDistance, layerMask);
        }

        /// <summary>Nearest hit on mesh and box colliders of active objects whose layer bit is in layerMask (triggers too, as in the engine).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            if (direction == Vector3.zero)
            {
                return false;
            }
            bool found = false;
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                Matrix4x4 toWorld = collider.transform.localToWorldMatrix;
                Matrix4x4 toLocal = toWorld.inverse;
                float reach = found ? hitInfo.distance : maxDistance;
                if (collider.Raycast(toLocal.MultiplyPoint3x4(origin), toLocal.MultiplyVector(direction), reach, toWorld, out float distance, out Vector3 normal))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, distance = distance, collider = collider };
                }
            }
            return found;
        }

        /// <summary>
        /// One fixed step: rigidbodies move (Rigidbody.Step), then OnTriggerEnter/Stay/Exit(Collider) go to both objects
        /// for each collider of a rigidbody whose bounds overlap a trigger collider's bounds.
        /// </summary>
        public static void Simulate(float step)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody>();
            foreach (var body in bodies)
            {
                body.Step(step, gravity);
            }

            var colliders = Object.FindObjectsOfType<Collider>();
            var triggers = colliders.Where(c => c.isTrigger).ToList();
            var now = new HashSet<(Collider body, Collider trigger)>();
            foreach (var body in bodies)
            {
                foreach (var own in body.GetComponents<Collider>())
                {
                    foreach (var trigger in triggers.Where(t => t != own && t.bounds.Intersects(own.bounds)))
                    {
                        now.Add((own, trigger));
                    }
                }
            }
            var previous = touching;
            touching = now;
            foreach (var pair in now)
            {
                Send(previous.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair);
            }
            // Pairs whose objects went away or inactive end without a message, as in the engine.
            foreach (var pair in previous.Where(p => !now.Contains(p) && colliders.Contains(p.body) && colliders.Contains(p.trigger)))
            {
                Send("OnTriggerExit", pair);
            }
        }

        private static void Send(string message, (Collider body, Collider trigger) pair)
        {
            pair.trigger.gameObject.SendMessage(message, pair.body);
            pair.body.gameObject.SendMessage(message, pair.trigger);
        }

        /// <summary>Engine reset (EngineHost.Reset): default gravity, no touching pairs.</summary>
        internal static void ResetState()
        {
            gravity = defaultGravity;
            touching = new HashSet<(Collider, Collider)>();
        }
    }
}
