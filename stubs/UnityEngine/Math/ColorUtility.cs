// Stand-in for the engine's UnityEngine.ColorUtility.
namespace UnityEngine
{
    public static class ColorUtility
    {
        /// <summary>"RRGGBB" in upper-case hex.</summary>
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return $"{c.r:X2}{c.g:X2}{c.b:X2}";
        }
    }
}
