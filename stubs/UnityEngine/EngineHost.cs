// Stand-in for what the engine's player does for a game: scenes, the frame loop and the player's settings (host only).
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static Resolution hostScreen = new Resolution { width = Screen.width, height = Screen.height };

        public static string PersistentDataPath { get; set; }
        public static string Version { get; set; }
        public static bool IsRunning => Engine.running;

        /// <summary>`build` creates that scene's objects; it runs while that scene is the one being loaded.</summary>
        public static void RegisterScene(string name, Action build)
        {
            MainLoopContext.Install();
            Scenes.builders[name] = build;
        }

        public static void SetScreen(int width, int height, Resolution[] resolutions)
        {
            hostScreen = new Resolution { width = width, height = height };
            Screen.SetResolution(width, height, true);
            Screen.m_Resolutions = resolutions;
        }

        /// <summary>
        /// One frame: scene loads and activations, Start, fixed steps (FixedUpdate then Physics.Simulate),
        /// Update, posted await continuations, coroutines, LateUpdate, end-of-frame coroutines, destroys.
        /// </summary>
        public static void Frame()
        {
            MainLoopContext.Install();
            if (Engine.running)
                Engine.Frame();
        }

        /// <summary>Frames for that many seconds of real time, at most 60 a second.</summary>
        public static void Run(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        /// <summary>Frames until the condition holds (true), or the time is up or the game quit (false).</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (!IsRunning || clock.Elapsed.TotalSeconds >= timeoutSeconds)
                    return false;
                var frameStart = clock.Elapsed.TotalSeconds;
                Frame();
                int rest = (int)((frameStart + 1.0 / 60 - clock.Elapsed.TotalSeconds) * 1000);
                if (rest > 0)
                    Thread.Sleep(rest);
            }
            return true;
        }

        /// <summary>Tests: destroys all objects and scenes and clears the engine's state; registered scenes stay.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Application.targetFrameRate = -1;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            QualitySettings.vSyncCount = 0;
            QualitySettings.SetQualityLevel(0);
            Screen.SetResolution(hostScreen.width, hostScreen.height, true);
            Physics.ResetState();
            Shader.ResetGlobals();
        }
    }
}
