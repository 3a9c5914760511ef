// Stand-in for UnityEngine.SceneManagement: one active scene; LoadScene (at the end of the frame when called in one) destroys
// the objects not kept by DontDestroyOnLoad and makes the new scene active. Build list: Host.SetBuildScenes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name, path;
    internal Scene(string path) { this.path = path; name = Path.GetFileNameWithoutExtension(path); }
}

public static class SceneManager
{
    internal static List<string> build;
    internal static Scene active;
    static string pending;
    static SceneManager() => ResetScenes();
    internal static void ResetScenes() { build = new() { "Assets/Scenes/Game.unity" }; pending = null; active = new Scene(build[0]); }
    public static Scene GetActiveScene() => active;
    public static void LoadScene(string sceneName)
    {
        pending = build.FirstOrDefault(p => Path.GetFileNameWithoutExtension(p) == sceneName) ?? "Assets/Scenes/" + sceneName + ".unity";
        if (!Host.inFrame) LoadPending();
    }
    internal static void LoadPending()
    {
        if (pending == null) return;
        foreach (var g in Host.objects.Where(g => g.transform.parent == null && g.sceneRef.name != "DontDestroyOnLoad").ToArray()) Host.DestroyNow(g);
        active = new Scene(pending); pending = null;
    }
}

public static class SceneUtility
{
    public static int GetBuildIndexByScenePath(string scenePath) => SceneManager.build.IndexOf(scenePath);
}
