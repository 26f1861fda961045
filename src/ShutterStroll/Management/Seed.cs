/*
 * Holds one island seed, random from 0 to 99999998 by default, and formats it as a
 * coordinate-style string by splitting its eight zero-padded digits into degree and minute pairs.
 */
using UnityEngine;
using ShutterStroll.UI;

namespace ShutterStroll.Management
{
    public class Seed
    {
        private int seed;

        public Seed()
        {
            seed = Random.Range(0, 99999999);
        }

        public int GetSeed()
        {
            return seed;
        }

        public void SetSeed(int newSeed)
        {
            this.seed = newSeed;
        }

        public string GetSeedString()
        {
            return SeedToCoordinates(seed);
        }

        public static string SeedToCoordinates(int seed)
        {
            //Subfunction for pretty seed numbers (eg. 00000445 to 00°00'N 04°45'E)
            string outputString = seed.ToString("D8");
            outputString = outputString.PadRight(8, '0');
            // For example, 12345678 becomes 12°34'N 56°78'E; minutes can exceed 59 because the
            // digits are used as they are.
            outputString = outputString.Substring(0, 2) + "°" + outputString.Substring(2, 2) + "'N " + outputString.Substring(4, 2) + "°" + outputString.Substring(6, 2) + "'E";
            return outputString;
        }
    }
}
