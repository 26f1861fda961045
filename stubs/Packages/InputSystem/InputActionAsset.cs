// Stand-in for the Input System package's UnityEngine.InputSystem.InputActionAsset.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : ScriptableObject
    {
        private readonly List<InputActionMap> m_Maps = new List<InputActionMap>();

        public IReadOnlyList<InputActionMap> actionMaps => m_Maps;

        /// <summary>
        /// The package's setup call.
        /// </summary>
        public InputActionMap AddActionMap(string name)
        {
            var map = new InputActionMap(name);
            m_Maps.Add(map);
            return map;
        }

        /// <summary>
        /// Case-insensitive; with throwIfNotFound an absent map throws ArgumentException.
        /// </summary>
        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            var map = m_Maps.Find(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase));
            if (map == null && throwIfNotFound)
                throw new ArgumentException($"Cannot find action map '{nameOrId}' in '{name}'", nameof(nameOrId));
            return map;
        }
    }
}
