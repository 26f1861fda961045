// Stand-in for the engine's UnityEngine.Component and UnityEngine.Behaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        internal static GameObject constructingFor;
        internal readonly GameObject m_GameObject;
        internal bool awoken;   // Awake sent
        internal bool live;     // OnEnable sent, no OnDisable since
        internal bool started;  // Start sent

        protected Component()
        {
            // The owner is whatever constructingFor holds at construction, null if unset; in Unity
            // only AddComponent attaches a component, and the engine sets its gameObject.
            m_GameObject = constructingFor;
        }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool isActiveAndEnabled => live;

        /// <summary>On an active object, enabling sends OnEnable and disabling OnDisable.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                m_Enabled = value;
                if (!awoken || gameObject.m_Loading || !gameObject.activeInHierarchy || live == value)
                    return;
                live = value;
                Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
