// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable), tag, layer, scene, Find.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NoCopy] internal List<Component> comps = new List<Component>();
        [NoCopy] internal SceneManagement.Scene sceneRef;
        bool m_Active = true;
        string m_Tag = "Untagged";
        public int layer;
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Transform()) { Host.objects.Add(this); Host.comps.Add(transform); }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, Transform t) { this.name = name; t.go = this; comps.Add(t); sceneRef = SceneManagement.SceneManager.active; }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool CompareTag(string tag) => m_Tag == tag;
        public SceneManagement.Scene scene => transform.root.gameObject.sceneRef;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy; m_Active = value;
            if (was && !value) Host.Deactivate(this);
            else if (!was && activeInHierarchy) Host.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return null;
                var old = transform; var nt = (Transform)Activator.CreateInstance(type, true);
                nt.go = this; nt.CopyFrom(old); comps[0] = nt; Host.comps.Remove(old); Host.comps.Add(nt); old.destroyed = true;
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is MonoBehaviour) FillSerialized(c, 0);
            c.go = this; comps.Add(c); Host.comps.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb) Host.Wake(mb);
            return c;
        }

        // As Unity's serializer: null serialized strings, arrays, lists and [Serializable] classes of a new script start filled.
        static void FillSerialized(object o, int depth)
        {
            for (var t = o.GetType(); depth < 7 && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    if (f.GetValue(o) != null || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
                        : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(ft)
                        : ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : null;
                    if (v == null) continue;
                    f.SetValue(o, v);
                    if (!(v is string) && !(v is System.Collections.IList)) FillSerialized(v, depth + 1);
                }
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(comps.OfType<T>()); }
        public Component[] GetComponents(Type type) => comps.Where(type.IsInstanceOfType).ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(this, includeInactive, l); return l.ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); Collect(this, includeInactive, results); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren<Component>(includeInactive).FirstOrDefault(type.IsInstanceOfType);
        static void Collect<T>(GameObject g, bool inactive, List<T> l)
        {
            if (!inactive && !g.activeInHierarchy) return;
            l.AddRange(g.comps.OfType<T>());
            foreach (var ch in g.transform.children) Collect(ch.gameObject, inactive, l);
        }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var l = new List<T>();
            for (var t = transform; t != null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.comps.OfType<T>());
            return l.ToArray();
        }
        public void SendMessage(string methodName) { foreach (var c in comps.ToArray()) if (c is MonoBehaviour m) Host.Send(m, methodName); }
        public void SendMessage(string methodName, object value) { foreach (var c in comps.ToArray()) if (c is MonoBehaviour m) Host.Send(m, methodName, value); }
        public void BroadcastMessage(string methodName) { foreach (var m in GetComponentsInChildren<MonoBehaviour>()) Host.Send(m, methodName); }

        public static GameObject Find(string name)
        {
            string p = name.TrimStart('/');
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && (!name.Contains("/") ? g.name == name : Path(g) == p || !name.StartsWith("/") && Path(g).EndsWith("/" + p)));
        }
        static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.m_Tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeInHierarchy && g.m_Tag == tag).ToArray();
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Capsule) g.AddComponent<CapsuleCollider>();
            else g.AddComponent<BoxCollider>();
            return g;
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
