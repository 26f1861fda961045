// Stand-in for the engine's UnityEngine.Cursor, CursorLockMode and CursorMode.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware,
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;

        /// <summary>No pointer is drawn here, so the image has nothing to change.</summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }
}
