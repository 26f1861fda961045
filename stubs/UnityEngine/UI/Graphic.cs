// Stand-in for the engine's UnityEngine.UI Graphic, Image and RawImage (nothing is drawn).
using System;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Math.Max(0f, Math.Min(1f, value));
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
