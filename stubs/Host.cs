// Stand-in for Unity's player loop, host-only: runs frames (Start, Update, coroutines, invokes, physics steps, triggers,
// tweens, LateUpdate, end-of-frame coroutines, destroys), dispatches messages by reflection, and resets the process state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double at)> pendingDestroys = new List<(Object, double)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool inFrame, inEndOfFrame;
        internal static double levelLoadTime;
        internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        /// <summary>Seconds of unscaled time per frame (Time.deltaTime = FrameStep * Time.timeScale).</summary>
        public static float FrameStep = 0.02f;
        /// <summary>Exceptions thrown by game code inside messages, coroutines, events and tweens (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Every message logged through Debug.Log/LogWarning/LogError/print.</summary>
        public static readonly List<string> Logs = new List<string>();
        public static bool LogToConsole = true;
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Tick(); }
        public static void RunSeconds(float seconds)
        {
            if (Time.timeScale <= 0) { RunFrames((int)Math.Ceiling(seconds / FrameStep - 1e-4)); return; }
            double end = Time.timeAsDouble + seconds;
            while (Time.timeAsDouble < end - 1e-5) Tick();
        }
        public static void PressKey(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void ReleaseKey(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }
        public static void SetLayer(int layer, string name) => LayerMask.names[layer] = name;
        public static void SetBuildScenes(params string[] scenePaths) => SceneManagement.SceneManager.build = scenePaths.ToList();

        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in comps) c.destroyed = true;
            objects.Clear(); comps.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); contacts.Clear();
            Errors.Clear(); Logs.Clear(); QuitRequested = false; inFrame = inEndOfFrame = false; levelLoadTime = 0;
            Time.Reset(); PlayerPrefs.DeleteAll(); ES3.store.Clear(); DG.Tweening.DOTween.tweens.Clear(); Input.Clear();
            LayerMask.ResetNames(); SceneManagement.SceneManager.ResetScenes(); AudioListener.volume = 1f; AudioListener.pause = false;
            iOSHapticFeedback.Instance.Clear();
        }

        static void Tick()
        {
            inFrame = true;
            Time.Advance();
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in Live()) if (!mb.started && mb.live && !mb.destroyed)
                    {
                        mb.started = any = true;
                        if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                    }
            }
            foreach (var mb in Live()) if (mb.started && mb.live) Send(mb, "Update");
            RunCoroutines(false);
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.timeAsDouble + 1e-6 || !invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat >= 0) i.at += Math.Max(i.repeat, 1e-4f); else invokes.Remove(i);
                Send(i.owner, i.method);
            }
            foreach (var c in comps.ToArray()) if (!(c is MonoBehaviour) && !c.destroyed && c.go.activeInHierarchy) c.Step(Time.deltaTime);
            Triggers();
            DG.Tweening.DOTween.Tick();
            foreach (var mb in Live()) if (mb.started && mb.live) Send(mb, "LateUpdate");
            inEndOfFrame = true; RunCoroutines(true); inEndOfFrame = false;
            var due = pendingDestroys.Where(p => p.at <= Time.timeAsDouble + 1e-6).ToList();
            pendingDestroys.RemoveAll(due.Contains);
            foreach (var p in due) DestroyNow(p.obj);
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
            inFrame = false;
        }
        static IEnumerable<MonoBehaviour> Live() => comps.OfType<MonoBehaviour>().Where(m => m.live).ToArray().Where(m => m.live && !m.destroyed);
        static void RunCoroutines(bool eof)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (c.Ready(eof)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Triggers()
        {
            var cols = comps.OfType<Collider>().Where(c => c.enabled && c.go.activeInHierarchy).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || a.go == b.go || !a.Overlaps(b)) continue;
                    var key = a.id < b.id ? (a, b) : (b, a);
                    now.Add(key);
                    Notify(a, b, contacts.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            foreach (var k in contacts)
                if (!now.Contains(k) && k.Item1 && k.Item2 && k.Item1.go.activeInHierarchy && k.Item2.go.activeInHierarchy) Notify(k.Item1, k.Item2, "OnTriggerExit");
            contacts = now;
        }
        static void Notify(Collider a, Collider b, string msg) { SendAll(a, msg, b); SendAll(b, msg, a); }
        static void SendAll(Collider c, string msg, Collider other)
        {
            foreach (var x in c.go.comps.ToArray()) if (x is MonoBehaviour mb && !mb.destroyed) Send(mb, msg, other);
            var rb = c.attachedRigidbody;
            if (rb && rb.go != c.go) foreach (var x in rb.go.comps.ToArray()) if (x is MonoBehaviour mb && !mb.destroyed) Send(mb, msg, other);
        }

        internal static MethodInfo Find(Type t, string name, int argc = -1)
        {
            if (methods.TryGetValue((t, name, argc), out var m)) return m;
            for (var b = t; m == null && b != null && b != typeof(MonoBehaviour) && b != typeof(ScriptableObject) && b != typeof(object); b = b.BaseType)
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (argc < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == argc));
            return methods[(t, name, argc)] = m;
        }
        internal static object Send(Object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Error(e.InnerException); return null; }
        }
        internal static void Error(Exception e) { Errors.Add(e); Debug.LogException(e); }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true; Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb) { if (mb.live) return; mb.live = true; Send(mb, "OnEnable"); }
        internal static void Disable(MonoBehaviour mb) { if (!mb.live) return; mb.live = false; Send(mb, "OnDisable"); }
        internal static void Activate(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.destroyed) { if (!mb.awoken) Wake(mb); else if (mb.enabled) Enable(mb); }
            }
            foreach (var ch in g.transform.children.ToArray()) if (ch.gameObject.activeSelf && g.activeInHierarchy) Activate(ch.gameObject);
        }
        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) { Disable(mb); foreach (var co in coroutines) if (co.owner == mb) co.done = true; }
            foreach (var ch in g.transform.children.ToArray()) Deactivate(ch.gameObject);
        }
        static void Subtree(GameObject g, List<GameObject> l) { l.Add(g); foreach (var c in g.transform.children) Subtree(c.gameObject, l); }
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            switch (o)
            {
                case GameObject g:
                    var all = new List<GameObject>(); Subtree(g, all);
                    foreach (var x in all) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb) Disable(mb);
                    foreach (var x in all) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                    foreach (var x in all)
                    {
                        foreach (var c in x.comps) { c.destroyed = true; comps.Remove(c); }
                        x.destroyed = true; objects.Remove(x);
                    }
                    g.transform.Attach(null);
                    break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c:
                    if (c is MonoBehaviour m) { Disable(m); if (m.awoken) Send(m, "OnDestroy"); }
                    c.destroyed = true; c.go.comps.Remove(c); comps.Remove(c);
                    break;
                case ScriptableObject s: Send(s, "OnDisable"); Send(s, "OnDestroy"); s.destroyed = true; break;
                default: o.destroyed = true; break;
            }
        }
    }
}
