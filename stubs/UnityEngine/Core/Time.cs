// Stand-in for the engine's UnityEngine.Time.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;
        internal static float m_Time;
        static float m_DeltaTime;
        internal static bool inFixedStep;

        public const float fixedDeltaTime = 0.02f;
        internal static float fixedTime;
        internal static int frameCount;

        /// <summary>Inside FixedUpdate these give the fixed step's time, as in the engine.</summary>
        public static float time => inFixedStep ? fixedTime : m_Time;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : m_DeltaTime;
        public static float unscaledTime => m_Time;
        public static float smoothDeltaTime { get; private set; }

        /// <summary>deltaTime is the real time since the last frame, at most 0.1 s.</summary>
        internal static void BeginFrame()
        {
            double now = clock.Elapsed.TotalSeconds;
            m_DeltaTime = (float)System.Math.Min(now - lastFrame, 0.1);
            lastFrame = now;
            m_Time += m_DeltaTime;
            smoothDeltaTime = frameCount == 0 ? m_DeltaTime : smoothDeltaTime + (m_DeltaTime - smoothDeltaTime) * 0.2f;
            frameCount++;
        }

        internal static void Reset()
        {
            lastFrame = clock.Elapsed.TotalSeconds;
            m_Time = m_DeltaTime = fixedTime = smoothDeltaTime = 0f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
