// Stand-in for the engine's UnityEngine.ParticleSystem (settings only; no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxCurve m_RateOverTime = 10f;
        private MinMaxCurve m_VelocityX, m_VelocityZ;

        /// <summary>Modules are views onto their particle system, as in the engine: setting a value on a copy sets the system's.</summary>
        public EmissionModule emission => new EmissionModule(this);
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);

        /// <summary>
        /// Only a constant is kept here, unlike Unity's MinMaxCurve, which also holds curves and
        /// two-constant ranges chosen by a mode.
        /// </summary>
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxCurve rateOverTime { get => m_System.m_RateOverTime; set => m_System.m_RateOverTime = value; }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem m_System;

            internal VelocityOverLifetimeModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxCurve x { get => m_System.m_VelocityX; set => m_System.m_VelocityX = value; }
            public MinMaxCurve z { get => m_System.m_VelocityZ; set => m_System.m_VelocityZ = value; }
        }
    }
}
