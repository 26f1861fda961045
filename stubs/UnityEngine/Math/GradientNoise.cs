// Stand-in for the engine's noise behind Mathf.PerlinNoise: own 2D gradient noise.
using System;

namespace UnityEngine
{
    internal static class GradientNoise
    {
        private static readonly int[] perm = BuildPermutation();

        private static int[] BuildPermutation()
        {
            // A fixed shuffle, so the noise is the same on every run.
            var table = new int[512];
            var order = new int[256];
            for (int i = 0; i < 256; i++)
            {
                order[i] = i;
            }
            uint state = 0x9E3779B9u;
            for (int i = 255; i > 0; i--)
            {
                state ^= state << 13;
                state ^= state >> 17;
                state ^= state << 5;
                int j = (int)(state % (uint)(i + 1));
                (order[i], order[j]) = (order[j], order[i]);
            }
            for (int i = 0; i < 512; i++)
            {
                table[i] = order[i & 255];
            }
            return table;
        }

        private static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

        private static float Gradient(int hash, float x, float y)
        {
            // One of eight unit directions around the circle.
            double angle = (hash & 7) * Math.PI / 4;
            return (float)(Math.Cos(angle) * x + Math.Sin(angle) * y);
        }

        public static float Sample(float x, float y)
        {
            int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
            float xf = x - xi, yf = y - yi;
            int X = xi & 255, Y = yi & 255;
            float n00 = Gradient(perm[perm[X] + Y], xf, yf);
            float n10 = Gradient(perm[perm[X + 1] + Y], xf - 1, yf);
            float n01 = Gradient(perm[perm[X] + Y + 1], xf, yf - 1);
            float n11 = Gradient(perm[perm[X + 1] + Y + 1], xf - 1, yf - 1);
            float u = Fade(xf), v = Fade(yf);
            float nx0 = n00 + (n10 - n00) * u;
            float nx1 = n01 + (n11 - n01) * u;
            float n = nx0 + (nx1 - nx0) * v;
            // Unit gradients keep n within about +-0.71; stretch that to 0..1.
            return Mathf.Clamp01(0.5f + n * 0.7071f);
        }
    }
}
