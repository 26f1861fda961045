// Stand-in for the engine's UnityEngine.Light.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }
}
