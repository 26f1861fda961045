// Stand-in for the engine's UnityEngine.Texture, TextureWrapMode and FilterMode.
namespace UnityEngine
{
    /// <summary>
    /// Unity also defines Mirror and MirrorOnce.
    /// </summary>
    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }
}
