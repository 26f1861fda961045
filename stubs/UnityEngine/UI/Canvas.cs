// Stand-in for the engine's UnityEngine Canvas and CanvasGroup (UI module; nothing is drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
