// Stand-in for the engine's UnityEngine.Vector2Int.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2Int
    {
        /// <summary>
        /// These are plain fields here, while Unity's Vector2Int exposes x and y as properties.
        /// </summary>
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2Int zero => new Vector2Int(0, 0);

        public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);
    }
}
