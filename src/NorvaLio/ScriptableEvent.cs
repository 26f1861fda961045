/*
 * Asset acting as a shared event channel: components register and unregister parameterless
 * actions, and Invoke runs them in registration order. Registration ignores an action already in
 * the list, so registering the same method on the same object twice still runs it once per Invoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorvaLio
{
    [CreateAssetMenu(
        menuName = "Create ScriptableEvent", fileName = "ScriptableEvent",
        order = 0)]
    public class ScriptableEvent : ScriptableObject
    {
        [SerializeField] private readonly List<Action> events = new();

        public void Register(Action action)
        {
            if (events.Contains(action))
            {
                return;
            }

            events.Add(action);
        }

        public void Unregister(Action action)
        {
            if (!events.Contains(action))
            {
                return;
            }

            events.Remove(action);
        }

        public void Invoke()
        {
            // Runs over a copy, so a handler may register or unregister while the event is invoked.
            foreach (var action in events.ToArray())
            {
                action?.Invoke();
            }
        }
    }
}
