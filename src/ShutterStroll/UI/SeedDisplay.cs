/*
 * Writes a seed into a monospaced text field. At Start, unless Init is off, it shows the current
 * game's seed string, or the local date for daily games. The SetSeed methods instead show a seed
 * converted to coordinates. SetSeedMixedColour lays out eight digits as a degrees-and-minutes
 * position, with entered digits in one colour and the rest in grey.
 */
using ShutterStroll.Management;
using System;
using TMPro;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class SeedDisplay : MonoBehaviour
    {
        public TextMeshProUGUI text;
        public bool Init = true;

        private string seed;

        private void Start()
        {
            if (!Init)
            {
                return;
            }

            seed = Game.Instance.GameState.Seed.GetSeedString();
            if (Game.Instance.GameState.Mode == GameState.GameMode.DAILY)
            {
                seed = DateTime.Now.Day.ToString() + "." + DateTime.Now.Month.ToString() + "." + DateTime.Now.Year.ToString();
            }

            text.text = "<mspace=.8em>" + seed;
        }

        public void SetSeed(int seed)
        {
            text.text = "<mspace=.8em>" + Seed.SeedToCoordinates(seed);
        }

        public void SetSeed(string seed)
        {
            // int.Parse throws on text that is not a whole number.
            text.text = "<mspace=.8em>" + Seed.SeedToCoordinates(int.Parse(seed));
        }

        public void SetSeedMixedColour(string seed, int length, Color greyColor, Color fillColor)
        {
            string fullSeed = seed;
            // Short input is padded with zeros to eight digits, for example 123 becomes 12300000;
            // with length 3 the first three digits get fillColor and the remaining five greyColor,
            // rendering 12°30'N 00°00'E.
            fullSeed = fullSeed.PadRight(8, '0');

            string s = "";
            s += ColorText(fullSeed.Substring(0, 1), length > 0 ? fillColor : greyColor);
            s += ColorText(fullSeed.Substring(1, 1), length > 1 ? fillColor : greyColor);
            s += "°";
            s += ColorText(fullSeed.Substring(2, 1), length > 2 ? fillColor : greyColor);
            s += ColorText(fullSeed.Substring(3, 1), length > 3 ? fillColor : greyColor);
            s += "'N ";
            s += ColorText(fullSeed.Substring(4, 1), length > 4 ? fillColor : greyColor);
            s += ColorText(fullSeed.Substring(5, 1), length > 5? fillColor : greyColor);
            s += "°";
            s += ColorText(fullSeed.Substring(6, 1), length > 6 ? fillColor : greyColor);
            s += ColorText(fullSeed.Substring(7, 1), length > 7 ? fillColor : greyColor);
            s += "'E";

            text.text = "<mspace=.8em>" + s;
        }

        string ColorText(string text, Color color)
        {
            // ToHtmlStringRGB drops alpha, so the colour tags carry only the RGB part.
            return "<color=#" + ColorUtility.ToHtmlStringRGB(color) +">" + text + "</color>";
        }
    }
}
