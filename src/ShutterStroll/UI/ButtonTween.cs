/*
 * Base for button animation components. It keeps a reference to the required Button, which
 * OnValidate fills in the editor. It forwards pointer, selection, press and click events to
 * virtual methods that do nothing unless a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ShutterStroll.UI
{
    [RequireComponent(typeof(Button))]
    public class ButtonTween : MonoBehaviour,
                           IPointerEnterHandler,
                           IPointerExitHandler,
                           ISelectHandler,
                           IDeselectHandler,
                           IPointerDownHandler,
                           IPointerUpHandler
    {
        [SerializeField]
        protected Button m_Button;


        void OnValidate()
        {
            if (m_Button == null)
                m_Button = GetComponent<Button>();
        }

        /// <summary>
        /// The click listener is added on enable and removed on disable, so a disabled component
        /// gets no clicks and re-enabling does not register it twice; m_Button must already be
        /// assigned when this runs.
        /// </summary>
        void OnEnable()
        {
            m_Button.onClick.AddListener(OnClick);
        }

        void OnDisable()
        {
            m_Button.onClick.RemoveListener(OnClick);
        }

        public virtual void OnClick() { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }
}
