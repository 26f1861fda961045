// Stand-in for the engine's UnityEngine.Shader: property ids and the global shader values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, object> globals = new Dictionary<int, object>();

        /// <summary>The same name always gives the same id.</summary>
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids.Add(name, id);
            }
            return id;
        }

        public static void SetGlobalColor(int nameID, Color value) => globals[nameID] = value;
        public static void SetGlobalColor(string name, Color value) => SetGlobalColor(PropertyToID(name), value);
        public static void SetGlobalFloat(int nameID, float value) => globals[nameID] = value;
        public static void SetGlobalFloat(string name, float value) => SetGlobalFloat(PropertyToID(name), value);

        /// <summary>Unset values read as the default (black, 0).</summary>
        public static Color GetGlobalColor(int nameID) => globals.TryGetValue(nameID, out var v) && v is Color c ? c : default;
        public static Color GetGlobalColor(string name) => GetGlobalColor(PropertyToID(name));
        public static float GetGlobalFloat(int nameID) => globals.TryGetValue(nameID, out var v) && v is float f ? f : 0f;
        public static float GetGlobalFloat(string name) => GetGlobalFloat(PropertyToID(name));

        /// <summary>Engine reset (EngineHost.Reset): drops the global values.</summary>
        internal static void ResetGlobals() => globals.Clear();
    }
}
