// Stand-in for the engine's UnityEngine.Object (fake null, Destroy, Instantiate, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal string m_Name = "";
        internal bool destroyed;
        internal bool destroyPending;

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set
            {
                if (this is Component c)
                    c.gameObject.m_Name = value;
                else
                    m_Name = value;
            }
        }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null || lhs.destroyed;
            bool rhsNull = (object)rhs == null || rhs.destroyed;
            if (lhsNull || rhsNull)
                return lhsNull && rhsNull && ((object)lhs == null || (object)rhs == null || ReferenceEquals(lhs, rhs));
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) => CompareBaseObjects(x, y);
        public static bool operator !=(Object x, Object y) => !CompareBaseObjects(x, y);
        public static implicit operator bool(Object exists) => !CompareBaseObjects(exists, null);
        public override bool Equals(object other) => other is Object o ? CompareBaseObjects(this, o) : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            obj.destroyPending = true;
            Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.m_Scene = Scenes.DontDestroyOnLoad;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        /// <summary>The copy is placed at that world position and rotation under the parent.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Cloner.Clone(original, parent);
            var transform = clone is GameObject go ? go.transform : ((Component)clone).transform;
            transform.SetPositionAndRotation(position, rotation);
            return (T)clone;
        }

        /// <summary>Components of active objects only.</summary>
        public static Object FindObjectOfType(Type type)
        {
            // Only components are searched, so asking for GameObject finds nothing here or in
            // FindObjectsOfType, unlike Unity, which can return GameObjects.
            foreach (var c in Engine.components)
                if (!c.destroyed && type.IsInstanceOfType(c) && !c.gameObject.m_Loading && c.gameObject.activeInHierarchy)
                    return c;
            return null;
        }

        /// <summary>Components of active objects only.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var c in Engine.components)
                if (c is T t && !c.destroyed && !c.gameObject.m_Loading && c.gameObject.activeInHierarchy)
                    found.Add(t);
            return found.ToArray();
        }
    }
}
