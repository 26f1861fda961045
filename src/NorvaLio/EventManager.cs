/*
 * Routes parameterless events by enum type: each type maps to a UnityEvent created on its first
 * listener, listeners are added or removed per type, and triggering a type invokes its listeners.
 * Triggering, stopping or clearing a type that never had a listener does nothing, because those
 * paths act only when the dictionary already holds an entry.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace NorvaLio
{
    public class EventManager
    {
        #region Event List

        public enum EventType
        {
            NONE,

            CAMERA_OPEN,
            CAMERA_CLOSE,
            TAKE_PICTURE,
            ENTER_BOAT,

            PAUSE,
            UNPAUSE,

            TO_MENU,
            TO_ISLAND,
            RESTART_SCENE,
            LOAD_FINISHED,

            UI_OPEN,
            UI_CLOSE,

            GAME_STATE_CHANGED
        }

        #endregion

        private readonly Dictionary<EventType, UnityEvent> eventDictionary;

        public EventManager()
        {
            if (eventDictionary == null)
            {
                eventDictionary = new Dictionary<EventType, UnityEvent>();
            }
        }

        public void TriggerEvent(EventType type)
        {
            if (eventDictionary.TryGetValue(type, out var thisEvent))
            {
                thisEvent.Invoke();
            }
        }

        public void StartListening(EventType eventName, UnityAction listener)
        {
            UnityEvent thisEvent = null;
            if (eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                // Removing before adding keeps a listener registered at most once per type, so
                // calling StartListening twice with the same delegate does not make it fire twice.
                thisEvent.RemoveListener(listener);
                thisEvent.AddListener(listener);
            }
            else
            {
                // First listener for this type: create its event and store it.
                thisEvent = new UnityEvent();
                thisEvent.RemoveListener(listener);
                thisEvent.AddListener(listener);
                eventDictionary.Add(eventName, thisEvent);
            }
        }

        public void StopListening(EventType eventName, UnityAction listener)
        {
            UnityEvent thisEvent = null;
            if (eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.RemoveListener(listener);
            }
        }

        /// <summary>
        /// Drops every listener of the type but keeps its entry, so later StartListening calls
        /// reuse the same event.
        /// </summary>
        internal void ClearEventListeners(EventType eventName)
        {
            UnityEvent thisEvent = null;
            if (eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.RemoveAllListeners();
            }
        }
    }
}
