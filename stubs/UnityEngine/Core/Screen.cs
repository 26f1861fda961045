// Stand-in for the engine's UnityEngine.Screen and UnityEngine.Resolution.
namespace UnityEngine
{
    /// <summary>Plain value; the default equality compares width and height, so Array.IndexOf finds it.</summary>
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        internal static Resolution[] m_Resolutions = { new Resolution { width = 1920, height = 1080 } };

        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;

        /// <summary>A new array each time, as in the engine.</summary>
        public static Resolution[] resolutions => (Resolution[])m_Resolutions.Clone();

        public static Resolution currentResolution => new Resolution { width = width, height = height };

        /// <summary>No window here: the size is kept, fullscreen has nothing to change.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
