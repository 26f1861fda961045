// Stand-in for the engine's UnityEngine.UI.Slider.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's wholeNumbers rounding and SetValueWithoutNotify are missing, so every change made
    /// here notifies listeners.
    /// </summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue
        {
            get => m_MinValue;
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get => m_MaxValue;
            set { m_MaxValue = value; Set(m_Value); }
        }

        /// <summary>
        /// Clamped to minValue..maxValue; a change invokes onValueChanged.
        /// </summary>
        public float value
        {
            get => m_Value;
            set => Set(value);
        }

        private void Set(float input)
        {
            var clamped = Math.Max(m_MinValue, Math.Min(m_MaxValue, input));
            if (clamped == m_Value)
                return;

            m_Value = clamped;
            onValueChanged.Invoke(clamped);
        }
    }
}
