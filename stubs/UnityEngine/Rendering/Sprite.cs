// Stand-in for the engine's UnityEngine.Sprite.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>A sprite showing the texture (the stand-in draws nothing, so the part and pivot are not kept).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}
