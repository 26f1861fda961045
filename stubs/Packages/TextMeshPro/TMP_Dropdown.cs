// Stand-in for TextMeshPro's TMPro.TMP_Dropdown.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        private int m_Value;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        /// <summary>
        /// Index into options, clamped to the list; a change invokes onValueChanged.
        /// </summary>
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || options.Count == 0)
                    return;

                // Unlike TextMeshPro's setter, no caption text is refreshed here; only the index
                // and the event change.
                m_Value = Math.Max(0, Math.Min(options.Count - 1, value));
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
