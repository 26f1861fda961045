// Stand-in for the engine's UnityEngine.EventSystems BaseEventData and PointerEventData.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, unlike Unity, which keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Camera pressEventCamera { get; set; }
        public InputButton button { get; set; }
    }
}
