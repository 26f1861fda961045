// Stand-in for the engine's UnityEngine.ScreenCapture.
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        /// <summary>Nothing is rendered here: writes a blank PNG of the screen size (placeholder art).</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }
}
