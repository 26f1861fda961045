using UnityEngine;

namespace ShutterStroll.Player
{
    /// <summary>
    /// Bobs its transform while walking on the ground and plays a step sound at the bottom of each
    /// bob. Needs StepSounds on the same object.
    /// </summary>
    public class HeadBob : MonoBehaviour
    {
        [SerializeField] private float amplitude = .05f;
        [SerializeField] private float stepsPerSecond = 1.8f;
        [SerializeField] private float sprintMultiplier = 1.5f;

        private StepSounds m_Steps;
        private Vector3 m_RestPosition;
        private float m_Phase;
        private float m_Weight;

        private void Awake()
        {
            m_Steps = GetComponent<StepSounds>();
            m_RestPosition = transform.localPosition;
        }

        public void BobHead(bool isAirborne, Vector2 movementLocalSpace, bool isSprinting)
        {
            float speed = isAirborne ? 0f : Mathf.Clamp01(movementLocalSpace.magnitude);
            m_Weight = Mathf.Lerp(m_Weight, speed, Time.deltaTime * 10f);

            // One step every half turn of the phase, at the bottom of the bob.
            int step = (int)(m_Phase / Mathf.PI);
            m_Phase += speed * stepsPerSecond * (isSprinting ? sprintMultiplier : 1f) * Mathf.PI * Time.deltaTime;
            if ((int)(m_Phase / Mathf.PI) > step)
            {
                m_Steps.PlaySound();
            }

            Vector3 bob = new Vector3(Mathf.Cos(m_Phase) * amplitude, -Mathf.Abs(Mathf.Cos(m_Phase)) * amplitude, 0f);
            transform.localPosition = m_RestPosition + bob * m_Weight;
        }
    }
}
