// Stand-in for UnityEngine.SceneManagement (Unity engine). Scenes are not written: a scene is a
// name whose objects and scripts the host lists in SceneManager.scenes (the format is in
// View.Scene); loading one destroys the current scene's objects (not the DontDestroyOnLoad ones)
// and creates those objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
        public bool IsValid() { return name != null; }
    }

    public static class SceneManager
    {
        /// <summary>The scene table: scene name to its objects and their scripts (see View.Scene).</summary>
        public static readonly Dictionary<string, string> scenes = new Dictionary<string, string>();

        /// <summary>Stand-in only: fills the scene table from a file of "name=objects" lines ("#" starts a comment).</summary>
        public static void LoadTable(string file)
        {
            scenes.Clear();
            foreach (var line in System.IO.File.ReadAllLines(file))
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("#")) continue;
                var parts = l.Split('=', 2);
                scenes[parts[0].Trim()] = parts[1].Trim();
            }
        }

        static Scene active;
        static string pending;
        static AsyncOperation pendingOp;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }

        static string NameOf(string scene) { return System.IO.Path.GetFileNameWithoutExtension(scene); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pending = NameOf(sceneName);
            if (!Engine.InFrame) ProcessPendingLoad();
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            pending = NameOf(sceneName);
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void ProcessPendingLoad()
        {
            if (pending == null) return;
            string name = pending;
            var op = pendingOp;
            pending = null;
            pendingOp = null;
            if (!scenes.TryGetValue(name, out var script))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            Scene old = active;
            Engine.UnloadScene();
            if (old.name != null) sceneUnloaded?.Invoke(old);
            active = new Scene { name = name };
            Time.LevelLoaded();
            Debug.Log("Scene loaded: " + name);
            View.Scene(script);
            activeSceneChanged?.Invoke(old, active);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            op?.Complete();
        }

        internal static void ResetState() { active = default(Scene); pending = null; pendingOp = null; }
    }
}
