// Stand-in for the engine's UnityEngine.Rigidbody (moved by Physics.Simulate; no collision response).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3? m_MoveTarget;

        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>Taken at the next physics step.</summary>
        public void MovePosition(Vector3 position)
        {
            m_MoveTarget = position;
        }

        /// <summary>One fixed step: gravity, then MovePosition's target, then the velocity (kinematic bodies only follow MovePosition).</summary>
        internal void Step(float step, Vector3 gravity)
        {
            if (!isKinematic && useGravity)
            {
                velocity += gravity * step;
            }
            Vector3 next = m_MoveTarget ?? position;
            m_MoveTarget = null;
            if (!isKinematic)
            {
                next += velocity * step;
            }
            position = next;
        }
    }
}
