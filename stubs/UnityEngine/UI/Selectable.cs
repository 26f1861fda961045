// Stand-in for the engine's UnityEngine.UI.Selectable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Makes this object the EventSystem's selection (OnDeselect to the old one, OnSelect here).
        /// </summary>
        public virtual void Select()
        {
            var eventSystem = EventSystem.current;
            if (eventSystem == null || eventSystem.alreadySelecting)
                return;

            eventSystem.SetSelectedGameObject(gameObject);
        }

        /// <summary>
        /// Interactable itself and not inside an enabled CanvasGroup that blocks interaction.
        /// </summary>
        public virtual bool IsInteractable()
        {
            if (!interactable)
                return false;

            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                    return false;
            }
            return true;
        }
    }
}
