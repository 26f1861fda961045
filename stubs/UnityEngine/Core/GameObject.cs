// Stand-in for the engine's UnityEngine.GameObject.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal SceneData m_Scene;
        internal bool m_ActiveSelf = true;
        // Built while a scene loads or a copy is made: its messages wait until that is done.
        internal bool m_Loading;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// No range check here, unlike Unity, which takes only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            m_Loading = Scenes.Building || Engine.cloning;
            m_Scene = Scenes.Building ? Scenes.BuildingScene : Scenes.Active;
            Engine.gameObjects.Add(this);
            m_Transform = (Transform)CreateComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components)
                if (type != typeof(RectTransform))
                    AddComponent(type);
        }

        public Transform transform => m_Transform;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        /// <summary>Activation sends Awake (first time) and OnEnable down the hierarchy; deactivation OnDisable.</summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (m_Loading || was == activeInHierarchy)
                return;
            if (value)
                Engine.ActivateTree(this);
            else
                Engine.DeactivateTree(this);
        }

        internal Component CreateComponent(Type type)
        {
            Component.constructingFor = this;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                Component.constructingFor = null;
            }
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
                return m_Transform as RectTransform ?? RectTransform.Replace(m_Transform);
            var c = CreateComponent(type);
            if (!m_Loading && activeInHierarchy)
                Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found && !c.destroyed)
                    return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed)
                    found.Add(t);
            return found.ToArray();
        }

        /// <summary>Depth first through this object and its children; inactive ones only when asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (includeInactive || activeInHierarchy)
            {
                var own = GetComponent<T>();
                if (own != null)
                    return own;
            }
            foreach (var child in m_Transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            AddComponentsInChildren(found, includeInactive);
            return found.ToArray();
        }

        void AddComponentsInChildren<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
                found.AddRange(GetComponents<T>());
            foreach (var child in m_Transform.children)
                child.gameObject.AddComponentsInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Calls the method on every enabled MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Disabled MonoBehaviours are skipped here, unlike Unity, where SendMessage also
            // reaches disabled scripts.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Enabled && !mb.destroyed)
                    Engine.Send(mb, methodName, value);
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name)
        {
            return Engine.gameObjects.Find(g => g.m_Name == name && !g.destroyed && !g.m_Loading && g.activeInHierarchy);
        }

        /// <summary>Active objects only.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown tag just gives null here, unlike Unity, which throws for a tag that is
            // not defined.
            return Engine.gameObjects.Find(g => g.tag == tag && !g.destroyed && !g.m_Loading && g.activeInHierarchy);
        }
    }
}
