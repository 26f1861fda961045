// Stand-in for the engine's UnityEngine.UI.Toggle.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>
        /// A change invokes onValueChanged.
        /// </summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value)
                    return;

                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// A left click flips isOn while the toggle is active and interactable.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable())
                return;

            isOn = !isOn;
        }
    }
}
