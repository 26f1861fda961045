/*
 * Fills the two text lines of the photo watermark each time the object is enabled, picking a daily
 * or a regular layout from the game mode. A regular island shows the seed string. When the seed
 * has a stored name, the caption shows that name and the greeting line shows the seed string.
 */
using ShutterStroll.Management;
using System;
using TMPro;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class CameraWatermark : MonoBehaviour
    {
        public TextMeshProUGUI greetingsText;
        public TextMeshProUGUI seedText;
        public IslandNames islandNames;
        private Seed seed;

        public string dailyGreetings = "- daily island -";
        public string namedGreetings = "- welcome to -";
        public string regularGreetings = "- greetings from -";

        private void OnEnable()
        {
            seed = Game.Instance.GameState.Seed;

            if (Game.Instance.GameState.Mode == GameState.GameMode.DAILY)
            {
                DrawDailyWatermark();
            }
            else
            {
                DrawRegularWatermark();
            }
        }

        void DrawRegularWatermark()
        {
            string greeting = regularGreetings;
            string seedCaption = seed.GetSeedString();

            if (islandNames.HasName(seed.GetSeed()))
            {
                greeting = namedGreetings + " " + seed.GetSeedString();
                seedCaption = islandNames.GetName(seed.GetSeed());
            }

            greetingsText.text = greeting;
            seedText.text = seedCaption;
        }

        void DrawDailyWatermark()
        {
            string greeting = dailyGreetings;
            // Day, month and year are joined with dots and no zero padding, so single-digit days
            // and months stay one digit long.
            string seedCaption = DateTime.Now.Day.ToString() + "." + DateTime.Now.Month.ToString() + "." + DateTime.Now.Year.ToString();

            greetingsText.text = greeting;
            seedText.text = seedCaption;
        }
    }
}
