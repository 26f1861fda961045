// Stand-in for the engine's UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>min..max-1; min when max is not above min.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        }

        /// <summary>min..max, both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            const int steps = 1 << 24;
            float t = generator.Next(steps + 1) / (float)steps;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }
}
