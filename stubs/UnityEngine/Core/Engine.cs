// Stand-in for the engine's native side: the object registry, lifecycle messages, destroys and the frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool cloning;
        internal static bool running = true;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Engine messages are found by name on the type or its bases, at any access level.</summary>
        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found))
                return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message if the target has it; like the engine, an exception is logged, not thrown on.</summary>
        internal static void Send(object target, string name, object arg = null)
        {
            var method = FindMethod(target.GetType(), name);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.m_Enabled;

        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!c.live && IsEnabled(c) && c.gameObject.activeInHierarchy)
            {
                c.live = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c is MonoBehaviour mb)
                Coroutines.StopAll(mb);
            if (c.live)
            {
                c.live = false;
                Send(c, "OnDisable");
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (go.activeInHierarchy && !c.destroyed)
                    Activate(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    ActivateTree(child.gameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                Deactivate(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    DeactivateTree(child.gameObject);
        }

        /// <summary>Objects built while a scene loads or a clone is made get their messages afterwards.</summary>
        internal static void AwakenLoaded()
        {
            var loaded = gameObjects.FindAll(g => g.m_Loading && !g.destroyed);
            var tops = loaded.FindAll(g => g.transform.m_Parent == null || !g.transform.m_Parent.gameObject.m_Loading);
            foreach (var go in loaded)
                go.m_Loading = false;
            foreach (var go in tops)
                if (go.activeInHierarchy)
                    ActivateTree(go);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.m_Loading)
                    DeactivateTree(go);
                go.transform.parent?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                Deactivate(c);
                if (c.awoken)
                    Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        /// <summary>Every OnDestroy of the hierarchy runs while its other components still exist.</summary>
        static void DestroyTree(GameObject go)
        {
            var tree = go.GetComponentsInChildren<Transform>(true);
            foreach (var t in tree)
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                        Coroutines.StopAll(mb);
                    if (c.awoken)
                        Send(c, "OnDestroy");
                }
            foreach (var t in tree)
            {
                foreach (var c in t.gameObject.components)
                    c.destroyed = true;
                t.gameObject.destroyed = true;
            }
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var obj in list)
                    DestroyNow(obj);
            }
            gameObjects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static bool DestroyPending(Component c) => c.destroyPending || c.gameObject.destroyPending;

        static void CallStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var c in components.ToArray())
                    if (c.live && !c.started && !c.destroyed && !DestroyPending(c))
                    {
                        c.started = true;
                        any = true;
                        Send(c, "Start");
                    }
            }
        }

        static void CallAll(string message)
        {
            foreach (var c in components.ToArray())
                if (c.live && c.started && !c.destroyed)
                    Send(c, message);
        }

        internal static void Frame()
        {
            Time.BeginFrame();
            Scenes.ProcessOperations();
            CallStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.m_Time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            CallAll("Update");
            MainLoopContext.Instance.RunPending();
            Coroutines.Resume(false);
            CallAll("LateUpdate");
            Coroutines.Resume(true);
            // Queued destroys are carried out only here, after the end-of-frame coroutines. Unity
            // performs them before rendering, so its WaitForEndOfFrame code no longer meets those
            // objects.
            FlushDestroys();
        }

        /// <summary>Destroys every object and scene and forgets the engine's own state.</summary>
        internal static void Reset()
        {
            foreach (var go in gameObjects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            pendingDestroy.Clear();
            FlushDestroys();
            Coroutines.Clear();
            Scenes.Clear();
            MainLoopContext.Instance.Clear();
            Time.Reset();
            Physics.ResetState();
            Shader.ResetGlobals();
            running = true;
        }
    }
}
