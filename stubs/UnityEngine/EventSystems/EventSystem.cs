// Stand-in for the engine's UnityEngine.EventSystems.EventSystem: the current selection.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Tracks enabled event systems in the order they were enabled and holds one selected object;
    /// unlike Unity's EventSystem, it has no Update and runs no input module, so no input is
    /// processed here.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        private GameObject m_CurrentSelected;

        /// <summary>
        /// The first enabled event system.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                s_Enabled.RemoveAll(system => system == null);
                return s_Enabled.Count > 0 ? s_Enabled[0] : null;
            }
        }

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        public bool alreadySelecting { get; private set; }

        private void OnEnable()
        {
            s_Enabled.Add(this);
        }

        private void OnDisable()
        {
            s_Enabled.Remove(this);
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        /// <summary>
        /// Sends OnDeselect to the old selection, then OnSelect to the new one; selecting the
        /// current selection again sends nothing.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (alreadySelecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            alreadySelecting = true;
            if (selected != m_CurrentSelected)
            {
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            alreadySelecting = false;
        }
    }
}
