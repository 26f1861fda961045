// Stand-in for the engine's UnityEngine.EventSystems.ExecuteEvents: sends an event to the handlers on one object.
namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, e) => h.OnPointerExit((PointerEventData)e);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, e) => h.OnSelect(e);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, e) => h.OnDeselect(e);

        /// <summary>
        /// Calls the functor on every component of the target that implements T and is active and
        /// enabled; true when any handled it.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null)
                return false;

            var handled = false;
            foreach (var component in target.GetComponents<Component>())
            {
                if (component is T handler && (!(component is Behaviour behaviour) || behaviour.isActiveAndEnabled))
                {
                    functor(handler, eventData);
                    handled = true;
                }
            }
            return handled;
        }
    }
}
