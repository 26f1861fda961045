/*
 * Enables the save-file console commands at startup and writes every save file when the app pauses
 * or quits.
 */
using NorvaLio.Savefiles;
using UnityEngine;

namespace ShutterStroll.Management
{
    public class SaveManager : IManager
    {
        public override void Initialize(Game manager)
        {
            SaveFileCommands.ActivateCommands();
        }
        public void OnApplicationPause()
        {
            SaveFiles.SaveAll();
        }

        public void OnApplicationQuit()
        {
            SaveFiles.SaveAll();
        }
    }
}
