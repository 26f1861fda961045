// Stand-in for the Input System package's UnityEngine.InputSystem.InputActionMap.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public sealed class InputActionMap
    {
        private readonly List<InputAction> m_Actions = new List<InputAction>();

        public InputActionMap(string name = null)
        {
            this.name = name;
        }

        public string name { get; }

        /// <summary>
        /// True while any of its actions is enabled.
        /// </summary>
        public bool enabled => m_Actions.Exists(action => action.enabled);

        public InputAction this[string actionNameOrId] =>
            FindAction(actionNameOrId) ?? throw new KeyNotFoundException($"Cannot find action '{actionNameOrId}' in map '{name}'");

        /// <summary>
        /// The package's setup call; the type only matters to real devices.
        /// </summary>
        public InputAction AddAction(string name, InputActionType type = default)
        {
            // The package rejects an empty or duplicate name; this stub adds any name.
            var action = new InputAction(name);
            m_Actions.Add(action);
            return action;
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            // Matches by name only; the package also accepts an action's id.
            var action = m_Actions.Find(a => string.Equals(a.name, actionNameOrId, StringComparison.OrdinalIgnoreCase));
            if (action == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in '{name}'", nameof(actionNameOrId));
            return action;
        }

        public void Enable()
        {
            m_Actions.ForEach(action => action.Enable());
        }

        public void Disable()
        {
            m_Actions.ForEach(action => action.Disable());
        }
    }
}
