// Stand-in for the engine's UnityEngine.LayerMask and the project's layer names.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // The engine's built-in layers and the project's own (the project settings' layer table).
        private static readonly string[] layerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Grass"
        };

        private int m_Mask;

        /// <summary>-1 for a name the layer table does not hold.</summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName);
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }
}
