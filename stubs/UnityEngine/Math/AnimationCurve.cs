// Stand-in for the engine's UnityEngine.AnimationCurve and Keyframe.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0;
            outTangent = 0;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// A plain field sharing the caller's array, so edits to its elements change the curve;
        /// Unity's keys property returns a copy instead.
        /// </summary>
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>Hermite spline through the keys (sorted by time); held flat beyond the ends.</summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time)
                {
                    continue;
                }
                float span = b.time - a.time;
                if (span <= 0)
                {
                    return b.value;
                }
                float t = (time - a.time) / span, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * span * a.outTangent
                    + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * span * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
