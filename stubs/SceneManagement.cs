// Stand-in for UnityEngine.SceneManagement: one active scene; LoadScene destroys objects not kept by DontDestroyOnLoad,
// switches the active scene and raises sceneLoaded (the host builds the new scene's objects there). Build list: Host.SetBuildScenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal static readonly Scene ddol = new Scene { m_Name = "DontDestroyOnLoad", m_Path = "", m_Index = -1, m_Handle = -1 };
        internal string m_Name, m_Path; internal int m_Index, m_Handle;
        public string name => m_Name;
        public string path => m_Path;
        public int buildIndex => m_Index;
        public int handle => m_Handle;
        public bool isLoaded => m_Handle != 0 && (this == SceneManager.active || m_Handle == -1);
        public bool IsValid() => m_Handle != 0;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() { var s = this; return Host.objects.Where(g => g.transform.parent == null && g.sceneRef == s).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene o) => m_Handle == o.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal static List<string> build;
        internal static Scene active;
        static string pending;
        static int handles;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        static SceneManager() => ResetScenes();
        internal static void ResetScenes() { build = new List<string> { "Assets/Scenes/Game.unity" }; pending = null; active = Make("Assets/Scenes/Game.unity"); }
        static Scene Make(string path) => new Scene { m_Name = Path.GetFileNameWithoutExtension(path), m_Path = path, m_Index = build.IndexOf(path), m_Handle = ++handles };
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => build.Count;
        public static Scene GetActiveScene() => active;
        public static Scene GetSceneAt(int index) => active;
        public static Scene GetSceneByName(string name) => active.name == name ? active : default;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= build.Count) { Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded."); return; }
            Request(build[sceneBuildIndex]);
        }
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) =>
            Request(build.FirstOrDefault(p => p == sceneName || Path.GetFileNameWithoutExtension(p) == sceneName) ?? "Assets/Scenes/" + sceneName + ".unity");
        static void Request(string path) { pending = path; if (!Host.inFrame) LoadPending(); }
        internal static void LoadPending()
        {
            if (pending == null) return;
            string p = pending; pending = null;
            var old = active;
            foreach (var g in Host.objects.Where(g => g.transform.parent == null && g.sceneRef != Scene.ddol).ToArray()) Host.DestroyNow(g);
            active = Make(p); Host.levelLoadTime = Time.timeAsDouble;
            sceneUnloaded?.Invoke(old);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }

    public static class SceneUtility
    {
        public static int GetBuildIndexByScenePath(string scenePath) => SceneManager.build.IndexOf(scenePath);
        public static string GetScenePathByBuildIndex(int buildIndex) => buildIndex >= 0 && buildIndex < SceneManager.build.Count ? SceneManager.build[buildIndex] : "";
    }
}
