// Stand-in for the engine's Instantiate copy: serialized fields copied, references inside the copy pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        // Their state is copied by hand; fields of all other types are copied by the rules below.
        static readonly HashSet<Type> core = new HashSet<Type>
        {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(Transform), typeof(RectTransform), typeof(ScriptableObject), typeof(GameObject),
        };

        internal static Object Clone(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            if (original is GameObject || original is Component)
            {
                var source = original as GameObject ?? ((Component)original).gameObject;
                Engine.cloning = true;
                GameObject copy;
                try
                {
                    copy = CloneTree(source, map);
                    foreach (var pair in map)
                        if (pair.Key is Component c && !(c is Transform))
                        {
                            if (c is Behaviour b)
                                ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
                            CopyFields(c, pair.Value, map);
                        }
                }
                finally
                {
                    Engine.cloning = false;
                }
                copy.m_Name = source.m_Name + "(Clone)";
                if (parent != null)
                    copy.transform.SetParent(parent, false);
                if (!Scenes.Building)
                    Engine.AwakenLoaded();
                return map[original];
            }
            var clone = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, clone, map);
            clone.m_Name = original.m_Name + "(Clone)";
            if (clone is ScriptableObject so)
                ScriptableObject.Awaken(so);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = source.transform is RectTransform
                ? new GameObject(source.m_Name, typeof(RectTransform))
                : new GameObject(source.m_Name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            foreach (var c in source.components)
                if (!(c is Transform))
                    map[c] = copy.CreateComponent(c.GetType());
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Script fields follow the engine's serialization (public or [SerializeField], not readonly or
        /// [NonSerialized]); the engine's own component types keep all their data.
        /// </summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = source.GetType(); !core.Contains(t); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var field in t.GetFields(flags))
                {
                    if (!engineType && (field.IsInitOnly || field.IsNotSerialized
                        || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false))))
                        continue;
                    if (TryCopy(field.GetValue(source), map, out var value))
                        field.SetValue(target, value);
                }
            }
        }

        /// <summary>False for values the engine doesn't serialize (delegates, dictionaries...): the copy keeps its own.</summary>
        static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            switch (value)
            {
                case null:
                case string _:
                case ValueType _:
                    return true;
                case Object o:
                    copy = map.TryGetValue(o, out var mapped) ? mapped : o;
                    return true;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        if (TryCopy(array.GetValue(i), map, out var element))
                            newArray.SetValue(element, i);
                    copy = newArray;
                    return true;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        newList.Add(TryCopy(item, map, out var itemCopy) ? itemCopy : null);
                    copy = newList;
                    return true;
                case Delegate _:
                    return false;
            }
            var type = value.GetType();
            if (!type.IsSerializable || type.Assembly == typeof(object).Assembly)
                return false;
            copy = Activator.CreateInstance(type, true);
            // Every field not marked NonSerialized is copied here, private and readonly ones
            // included. Unity's serializer copies only the public or [SerializeField] fields of a
            // nested serializable class, as CopyFields does for scripts.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var field in type.GetFields(flags))
                if (!field.IsNotSerialized && TryCopy(field.GetValue(value), map, out var fieldCopy))
                    field.SetValue(copy, fieldCopy);
            return true;
        }
    }
}
