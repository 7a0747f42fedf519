// Stand-in for UnityEngine.SceneManagement: scenes are built in code by builders the host registers by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public bool IsValid() => handle != 0;
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return EngineLoop.AllObjects().Where(g => g.transform.parent == null && g.scene.handle == h).ToArray();
        }
        public override bool Equals(object obj) => obj is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        private static int nextHandle = 2;
        private static Scene active;
        private static Scene? building;

        internal static readonly Scene DontDestroyOnLoadScene = new Scene { handle = 1, name = "DontDestroyOnLoad" };
        internal static Scene SceneForNewObjects => building ?? active;

        /// <summary>The host's part: the code that builds the named scene's objects.</summary>
        public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;

        public static Scene GetActiveScene() => active;
        public static IReadOnlyList<Scene> LoadedScenes => loaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadNow(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException($"Scene '{sceneName}' is not registered.");
            // The load finishes at the end of the next frame, as a short async load would.
            EngineLoop.RunAtEndOfFrame(() =>
            {
                op.progress = 0.9f;
                EngineLoop.RunAtEndOfFrame(() =>
                {
                    LoadNow(sceneName, mode);
                    op.progress = 1f;
                    op.isDone = true;
                });
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            EngineLoop.RunAtEndOfFrame(() =>
            {
                foreach (var scene in loaded.Where(s => s.name == sceneName).ToList()) Unload(scene);
                op.progress = 1f;
                op.isDone = true;
            });
            return op;
        }

        private static void LoadNow(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var scene in loaded.ToList()) Unload(scene);
            var newScene = new Scene { handle = nextHandle++, name = sceneName };
            loaded.Add(newScene);
            if (mode == LoadSceneMode.Single || !active.IsValid()) active = newScene;
            building = newScene;
            try { EngineLoop.Build(builders[sceneName]); }
            finally { building = null; }
        }

        private static void Unload(Scene scene)
        {
            foreach (var go in scene.GetRootGameObjects()) EngineLoop.DestroyNow(go);
            loaded.RemoveAll(s => s.handle == scene.handle);
            if (active == scene) active = loaded.FirstOrDefault();
        }

        internal static void Reset()
        {
            loaded.Clear();
            active = default;
            building = null;
        }
    }
}
