// Stand-in for Unity's player loop, host-only (the example's and tests' way in): frames, messages, destroy, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine;

public static class Host
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Component> comps = new();
    internal static readonly List<Coroutine> coroutines = new();
    internal static readonly List<(Object obj, double at)> pendingDestroys = new();
    static HashSet<(Collider, Collider)> contacts = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    internal static bool inFrame;
    public static float FrameStep = 0.02f;
    public static readonly List<Exception> Errors = new();
    public static readonly List<string> Logs = new();
    public static bool LogToConsole = true;
    public static IReadOnlyList<GameObject> Objects => objects;

    public static void RunFrames(int n) { for (int i = 0; i < n; i++) Tick(); }
    public static void RunSeconds(float seconds)
    {
        if (Time.timeScale <= 0) RunFrames((int)Math.Ceiling(seconds / FrameStep - 1e-4));
        else for (double end = Time.t + seconds; Time.t < end - 1e-5;) Tick();
    }
    public static void PressKey(KeyCode key) => Input.down.Add(key);
    public static void SetLayer(int layer, string name) => LayerMask.names[layer] = name;
    public static void SetFocus(bool focus) { foreach (var mb in Live()) Send(mb, "OnApplicationFocus", focus); }
    public static void SetBuildScenes(params string[] scenePaths) => SceneManagement.SceneManager.build = scenePaths.ToList();
    public static void Reset()
    {
        foreach (var o in objects.Cast<Object>().Concat(comps)) o.destroyed = true;
        objects.Clear(); comps.Clear(); coroutines.Clear(); pendingDestroys.Clear(); contacts.Clear(); Errors.Clear(); Logs.Clear(); inFrame = false;
        Time.Reset(); PlayerPrefs.DeleteAll(); ES3.store.Clear(); DG.Tweening.DOTween.tweens.Clear(); Input.down.Clear();
        LayerMask.ResetNames(); SceneManagement.SceneManager.ResetScenes(); AudioListener.volume = 1f; iOSHapticFeedback.Instance.LastFeedback = iOSHapticFeedback.iOSFeedbackType.None;
    }

    // One frame: Start, Update, coroutines, rigidbody/agent steps, triggers, tweens, LateUpdate, end-of-frame coroutines, destroys.
    static void Tick()
    {
        inFrame = true;
        Time.Advance();
        for (bool any = true; any;)
        {
            any = false;
            foreach (var mb in Live()) if (!mb.started && mb.live)
                {
                    mb.started = any = true;
                    if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
        }
        // FixedUpdate is never sent here, and rigidbody steps and trigger messages come after
        // Update and the plain coroutines. Unity runs its physics step and trigger callbacks
        // before Update.
        Each("Update");
        RunCoroutines(false);
        foreach (var c in comps.ToArray()) if (!(c is MonoBehaviour) && !c.destroyed && c.go.activeInHierarchy) c.Step(Time.deltaTime);
        Triggers();
        DG.Tweening.DOTween.Tick();
        Each("LateUpdate");
        RunCoroutines(true);
        var due = pendingDestroys.Where(p => p.at <= Time.t + 1e-6).ToList();
        pendingDestroys.RemoveAll(due.Contains);
        foreach (var p in due) DestroyNow(p.obj);
        Input.down.Clear();
        inFrame = false;
        SceneManagement.SceneManager.LoadPending();
    }
    static MonoBehaviour[] Live() => comps.OfType<MonoBehaviour>().Where(m => m.live).ToArray();
    static void Each(string msg) { foreach (var mb in Live()) if (mb.started && mb.live) Send(mb, msg); }
    static void RunCoroutines(bool eof)
    {
        foreach (var c in coroutines.ToArray())
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
            if (c.Ready(eof)) c.Step();
        }
        coroutines.RemoveAll(c => c.done);
    }

    // Enter/Stay/Exit go to both objects whenever one of two overlapping colliders is a trigger (Unity also wants a Rigidbody).
    static void Triggers()
    {
        var cols = comps.OfType<Collider>().Where(c => c.enabled && c.go.activeInHierarchy).ToArray();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < cols.Length; i++)
            for (int j = i + 1; j < cols.Length; j++)
            {
                Collider a = cols[i], b = cols[j];
                if (!(a.isTrigger || b.isTrigger) || a.go == b.go || !a.Overlaps(b)) continue;
                now.Add((a, b));
                Notify(a, b, contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
        foreach (var (a, b) in contacts) if (!now.Contains((a, b)) && a && b && a.go.activeInHierarchy && b.go.activeInHierarchy) Notify(a, b, "OnTriggerExit");
        contacts = now;
    }
    static void Notify(Collider a, Collider b, string msg)
    {
        foreach (var (c, o) in new[] { (a, b), (b, a) })
            foreach (var x in c.go.comps.ToArray()) if (x is MonoBehaviour mb && !mb.destroyed) Send(mb, msg, o);
    }

    internal static object Send(Object target, string name, object arg = null)
    {
        var t = target.GetType();
        if (!methods.TryGetValue((t, name), out var m))
            for (var b = t; m == null && b != typeof(MonoBehaviour) && b != typeof(ScriptableObject); b = b.BaseType)
                methods[(t, name)] = m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
        if (m == null) return null;
        try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
        catch (TargetInvocationException e) { Error(e.InnerException); return null; }
    }
    internal static void Error(Exception e) { Errors.Add(e); Debug.LogError(e); }

    internal static void Wake(MonoBehaviour mb)
    {
        mb.awoken = true; Send(mb, "Awake");
        if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Enable(mb);
    }
    internal static void Enable(MonoBehaviour mb) { if (!mb.live) { mb.live = true; Send(mb, "OnEnable"); } }
    internal static void Disable(MonoBehaviour mb) { if (mb.live) { mb.live = false; Send(mb, "OnDisable"); } }
    internal static void Activate(GameObject g)
    {
        foreach (var c in g.comps.ToArray())
            if (g.activeInHierarchy && c is MonoBehaviour mb && !mb.destroyed) { if (!mb.awoken) Wake(mb); else if (mb.enabled) Enable(mb); }
        foreach (var ch in g.transform.children.ToArray()) if (ch.gameObject.activeSelf && g.activeInHierarchy) Activate(ch.gameObject);
    }
    internal static void Deactivate(GameObject g)
    {
        foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) { Disable(mb); mb.StopAllCoroutines(); }
        foreach (var ch in g.transform.children.ToArray()) Deactivate(ch.gameObject);
    }
    static IEnumerable<GameObject> Subtree(GameObject g) => g.transform.children.SelectMany(c => Subtree(c.gameObject)).Prepend(g);
    internal static void DestroyNow(Object o)
    {
        if (!o) return;
        if (o is GameObject g)
        {
            var all = Subtree(g).ToList(); var mbs = all.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in mbs) Disable(mb);
            foreach (var mb in mbs) if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
            foreach (var x in all) { foreach (var c in x.comps) { c.destroyed = true; comps.Remove(c); } x.destroyed = true; objects.Remove(x); }
            g.transform.Attach(null);
        }
        else if (o is Component c && !(o is Transform))
        {
            if (c is MonoBehaviour m) { Disable(m); if (m.awoken) Send(m, "OnDestroy"); }
            c.destroyed = true; c.go.comps.Remove(c); comps.Remove(c);
        }
        else if (!(o is Transform)) o.destroyed = true;
    }
}
