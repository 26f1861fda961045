// Stand-in for the engine's UnityEngine.SceneManagement (Scene, SceneManager, LoadSceneMode) and its scene loading.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded = true;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
    }

    public static class SceneManager
    {
        /// <summary>Unloads every scene but DontDestroyOnLoad and loads this one, at the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Scenes.Queue(sceneName, false, true);
        }

        /// <summary>Loads at the next frames; progress stops at 0.9 while allowSceneActivation is false.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Scenes.Queue(sceneName, false, mode == LoadSceneMode.Single);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Unity refuses to unload a scene that is not loaded, or the last loaded scene; here
            // both are queued, and a missing name is skipped without error.
            return Scenes.Queue(sceneName, true, false);
        }

        public static Scene GetActiveScene() => new Scene(Scenes.Active);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                return false;
            Scenes.active = scene.data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(Scenes.loaded.Find(s => s.name == name));
    }

    internal static class Scenes
    {
        sealed class Operation
        {
            internal AsyncOperation op;
            internal string name;
            internal bool unload;
            internal bool single;
        }

        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly Queue<Operation> operations = new Queue<Operation>();
        internal static SceneData active;
        static SceneData dontDestroyOnLoad;
        internal static SceneData BuildingScene;

        internal static bool Building => BuildingScene != null;

        /// <summary>New objects land here; with no scene loaded yet, in an untitled one.</summary>
        internal static SceneData Active
        {
            get
            {
                if (active == null)
                {
                    active = new SceneData { name = "Untitled" };
                    loaded.Add(active);
                }
                return active;
            }
        }

        internal static SceneData DontDestroyOnLoad => dontDestroyOnLoad ?? (dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad" });

        internal static AsyncOperation Queue(string name, bool unload, bool single)
        {
            var operation = new Operation { op = new AsyncOperation(), name = name, unload = unload, single = single };
            operations.Enqueue(operation);
            return operation.op;
        }

        /// <summary>At the start of a frame, in order; a load waiting for activation holds the ones after it.</summary>
        internal static void ProcessOperations()
        {
            while (operations.Count > 0)
            {
                var next = operations.Peek();
                if (!next.unload)
                {
                    // Progress jumps to 0.9 at once here, where Unity's rises over the frames of
                    // the load.
                    next.op.progress = 0.9f;
                    if (!next.op.allowSceneActivation)
                        return;
                }
                operations.Dequeue();
                if (next.unload)
                    Unload(loaded.Find(s => s.name == next.name));
                else
                    Load(next.name, next.single);
                next.op.Finish();
            }
        }

        static void Load(string name, bool single)
        {
            if (!builders.TryGetValue(name, out var build))
                throw new ArgumentException($"Scene '{name}' is not registered with EngineHost.RegisterScene.");
            if (single)
                foreach (var scene in loaded.ToArray())
                    Unload(scene);
            var data = new SceneData { name = name };
            loaded.Add(data);
            if (active == null)
                active = data;
            BuildingScene = data;
            try
            {
                build();
            }
            finally
            {
                BuildingScene = null;
            }
            Engine.AwakenLoaded();
        }

        static void Unload(SceneData scene)
        {
            if (scene == null)
                return;
            foreach (var go in Engine.gameObjects.ToArray())
                if (go.m_Scene == scene && go.transform.parent == null)
                    Engine.DestroyNow(go);
            scene.loaded = false;
            loaded.Remove(scene);
            if (active == scene)
                active = loaded.Count > 0 ? loaded[0] : null;
        }

        internal static void Clear()
        {
            loaded.Clear();
            operations.Clear();
            active = null;
            dontDestroyOnLoad = null;
            BuildingScene = null;
        }
    }
}
