/*
 * Credits screen actions: opening external pages, and starting a game on a randomly picked named
 * island through the main menu.
 */
using System;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class CreditsMenu : UIScreen
    {
        public IslandNames islandNames;
        public MainMenu menu;

        public void Twitter()
        {
            Application.OpenURL("https://social.example/studio");
        }

        public void Itch()
        {
            Application.OpenURL("https://games.example");
        }

        public void ExploreNamedIsland()
        {
            // The integer overload of Random.Range excludes its upper bound, so each picked index
            // lies inside the array.
            int index = UnityEngine.Random.Range(0, islandNames.islandNames.Length);
            menu.StartGameSeeded(islandNames.islandNames[index].Seed);
        }
    }

}
