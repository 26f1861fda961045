/*
 * Extension methods on System.Random for child generators, floats in a range and weighted true or
 * false draws.
 */
using System;
using UnityEngine;

namespace NorvaLio.Extensions
{
    public static class RandomExtensions
    {
        public static System.Random Split(this System.Random rnd)
        {
            // The child is seeded from one draw of the parent, so a seeded parent gives
            // reproducible children and advances by one value per call.
            return new System.Random(rnd.Next(int.MaxValue));
        }

        /// <summary>
        /// Samples a random value from 0 to 1
        /// </summary>
        public static float NextFloat(this System.Random random)
        {
            return (float)random.NextDouble();
        }

        public static float NextFloat(this System.Random random, float min, float max)
        {
            return Mathf.Lerp(min, max, random.NextFloat());
        }

        /// <summary>
        /// Takes a chance from 0 to 1
        /// </summary>
        public static bool Chance(this System.Random random, float chance01)
        {
            // NextDouble stays below 1, so a chance of 1 always passes.
            return random.NextFloat() <= chance01;
        }
    }
}
