/*
 * Animates a menu entry's highlight when the pointer hovers it or keyboard or gamepad navigation
 * selects it, and plays interface sounds for selection and clicks. Pointer enter and select share
 * one path: it plays the select sound, slides the highlight to local X 15 and fades it in. Pointer
 * exit and deselect share the reverse path, which slides it back to 0 and fades it out. Each tween
 * lasts 0.12 seconds. The audio source comes from the game singleton and is cached, and it is
 * fetched again whenever the cache is null.
 */
using ShutterStroll.Management;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShutterStroll.UI
{
    public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public UIAudio MenuAudio
        {
            get
            {
                if (_menuAudio != null)
                {
                    return _menuAudio;
                }
                _menuAudio = Game.Instance.audioManager.uiAudio;
                return _menuAudio;
            }
        }

        public RectTransform highlightTransform;
        public CanvasGroup highlightCanvasGroup;

        [Header("Highlight Settings")]
        [SerializeField] private Color selectionColor;
        private Color _baseColor;

        private const float HorizontalMovement = 15f;
        private const float AnimationDuration = 0.12f;

        private UIAudio _menuAudio;
        private TextMeshProUGUI _text;

        private void Awake()
        {
            _menuAudio = Game.Instance.audioManager.uiAudio;
            // Awake needs highlightTransform to be assigned, since it is dereferenced here without
            // a check; the text component on it is optional and only its starting colour is read.
            _text = highlightTransform.GetComponent<TextMeshProUGUI>();

            if ( _text)
            {
                _baseColor = _text.color;
            }
        }

   

        public void OnDeselect(BaseEventData eventData)
        {
            Deselect();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Select();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Deselect();
        }

        public void OnSelect(BaseEventData eventData)
        {
            Select();
        }

        public void OnClick()
        {
            // Reads the audio through the singleton each time instead of the cache; when the audio
            // source is null the click sound is skipped.
            Game.Instance.audioManager.uiAudio?.OnClick();
        }

        void Select()
        {
            if (_menuAudio == null)
            {
                _menuAudio = Game.Instance.audioManager.uiAudio;
            }

            _menuAudio?.OnSelect();

            if (highlightTransform != null)
            {
                // Tweens to an absolute local X of 15, not an offset from the current position, so
                // the highlight is expected to rest at X 0, where Deselect returns it.
                LeanTween.moveLocalX(highlightTransform.gameObject, HorizontalMovement, AnimationDuration).setEaseOutQuint();
            }

            if (highlightCanvasGroup != null)
            {
                LeanTween.alphaCanvas(highlightCanvasGroup, 1f, AnimationDuration);
            }
        }

        void Deselect()
        {
            if (highlightTransform != null)
            {
                LeanTween.moveLocalX(highlightTransform.gameObject, 0f, AnimationDuration).setEaseOutQuint();
            }

            if (highlightCanvasGroup != null)
            {
                LeanTween.alphaCanvas(highlightCanvasGroup, 0, AnimationDuration);
            }
        }
    }
}
