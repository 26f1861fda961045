/*
 * Holds the shared paused flag, reset to false at Start, and toggles pause by firing PAUSE or
 * UNPAUSE according to it; the pause menu's handlers set the flag, this class does not.
 */
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class PauseMenuControls : MonoBehaviour
    {
        public static bool paused;

        public void Start()
        {
            paused = false;
        }

        public void TogglePause()
        {
            if (!paused)
            {
                Game.Instance.events.TriggerEvent(EventManager.EventType.PAUSE);
            }
            else
            {
                Game.Instance.events.TriggerEvent(EventManager.EventType.UNPAUSE);
            }
        }
    }
}
