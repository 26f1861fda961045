/*
 * Gives a button a physical press feel. It grows to 105% scale while the pointer is over it. On
 * press it sinks 5 units and tilts toward the pressed side, and it returns on release. Press
 * tweens last 0.1 seconds and hover tweens 0.15, all with cubic ease-out.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShutterStroll.UI
{
    public class DialogButtonTween : ButtonTween
    {
        private float? height;

        private RectTransform rtx;

        private void Awake()
        {
            // Takes the RectTransform from m_Button, so the serialized button reference must
            // already be set when Awake runs.
            rtx = m_Button.GetComponent<RectTransform>();
        }


        public override void OnPointerDown(PointerEventData eventData)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rtx, eventData.pressPosition, eventData.pressEventCamera, out Vector2 result);
            // The press point's local X divided by the width, times -5, gives the tilt in degrees:
            // with a centred pivot, a press 50 units right of centre on a 200 wide button gives 50
            // / 200 * -5 = -1.25.
            float angle = result.x / rtx.sizeDelta.x * -5;
            // The rest height is read at the first press and restored on each release.
            height ??= m_Button.transform.localPosition.y;

            LeanTween.moveLocalY(m_Button.gameObject, height.Value - 5f, 0.1f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateZ(m_Button.gameObject, angle, 0.1f).setEase(LeanTweenType.easeOutCubic);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            // Relies on a preceding press having set height.
            LeanTween.moveLocalY(m_Button.gameObject, height.Value, 0.1f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateZ(m_Button.gameObject, 0, 0.1f).setEase(LeanTweenType.easeOutCubic);
        }

        /// <summary>
        /// Select and deselect only pass through to the empty base handlers.
        /// </summary>
        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            LeanTween.scale(m_Button.gameObject, Vector3.one * 1.05f, 0.15f).setEase(LeanTweenType.easeOutCubic);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            LeanTween.scale(m_Button.gameObject, Vector3.one, 0.15f).setEase(LeanTweenType.easeOutCubic);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
        }
    }

}
