/*
 * Stores the ActivityController passed to Init and declares app identifiers and a rich-presence
 * key, with AppID aliasing gameID.
 */
using NorvaLio.DevConsole;
using Steamworks;
using Steamworks.Data;
using UnityEngine;


namespace ShutterStroll.Management
{
    public class SteamController : MonoBehaviour
    {
        ActivityController Activity;

        private const int gameID = 0;
        private const int demoID = 0;
        private const int AppID = gameID;

        private const string richPresenceKey = "steam_display";



        public void Init(ActivityController activity)
        {
            Activity = activity;
        }



    }
}
