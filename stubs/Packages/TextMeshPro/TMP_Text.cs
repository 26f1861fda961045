// Stand-in for TextMeshPro's TMPro.TMP_Text and TextMeshProUGUI (text is kept, not drawn).
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public string text { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
