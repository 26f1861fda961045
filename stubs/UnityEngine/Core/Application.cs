// Stand-in for the engine's UnityEngine.Application.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static string version => EngineHost.Version;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>No browser here: the URL is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>Sends OnApplicationQuit to all behaviours and ends the loop.</summary>
        public static void Quit()
        {
            foreach (var go in Engine.gameObjects.ToArray())
                if (!go.destroyed)
                    go.SendMessage("OnApplicationQuit");
            Engine.running = false;
        }
    }
}
