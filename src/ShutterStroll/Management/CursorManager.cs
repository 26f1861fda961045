/*
 * Sets the assigned texture as the cursor at startup, with hotspot as its click point; without a
 * texture, the system cursor stays.
 */
using UnityEngine;

namespace ShutterStroll.Management
{
    public class CursorManager : IManager
    {
        [SerializeField] private Texture2D cursor;
        [SerializeField] private Vector2 hotspot = Vector2.zero;

        public override void Initialize(Game manager)
        {
            if (cursor == null)
                return;

            Cursor.SetCursor(cursor, hotspot, CursorMode.Auto);
        }

    }
}
