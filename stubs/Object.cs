// Stand-in for UnityEngine.Object and ScriptableObject: names, fake null, Instantiate (deep hierarchy copy), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] internal sealed class NoCopyAttribute : Attribute { }

    public class Object
    {
        internal static int nextId;
        [NoCopy] internal int id = ++nextId;
        [NoCopy] internal bool destroyed;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value; }
        public HideFlags hideFlags;
        public int GetInstanceID() => id;
        internal virtual void OnCloned() { }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object b ? this == b : o == null && destroyed;
        public override int GetHashCode() => id;
        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, default, default, true);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, default, default, false);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, false, default, default, instantiateInWorldSpace);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation, true);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation, true);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj) Host.pendingDestroys.Add((obj, Time.timeAsDouble + t)); }
        public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g) g.transform.root.gameObject.sceneRef = SceneManagement.Scene.ddol;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static T FindFirstObjectByType<T>() where T : Object => FindObjectOfType<T>();
        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var r = new List<Object>();
            foreach (var g in Host.objects)
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (var c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
    }

    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var s = (ScriptableObject)Activator.CreateInstance(type, true);
            Host.Send(s, "Awake"); Host.Send(s, "OnEnable"); return s;
        }
    }

    // Copies objects the way Unity's Instantiate does: GameObjects with all components and children, serialized fields copied,
    // references into the copied hierarchy remapped to the copies. Delegates and non-serializable collections are not copied.
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly object Skip = new object();

        internal static Object Clone(Object orig, Transform parent, bool pose, Vector3 pos, Quaternion rot, bool worldStays)
        {
            if (!orig) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = orig as GameObject ?? (orig as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                var c = (Object)memberwise.Invoke(orig, null); c.id = ++Object.nextId; c.destroyed = false;
                CopyFields(orig, c, map); c.OnCloned(); c.name = orig.name + "(Clone)"; return c;
            }
            var root = Tree(src, map);
            foreach (var kv in map.ToArray()) if (kv.Key is Object) CopyFields(kv.Key, kv.Value, map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform, st = src.transform;
            if (parent != null) t.SetParent(parent, worldStays);
            if (pose) { t.position = pos; t.rotation = rot; }
            else if (parent == null || worldStays) { t.position = st.position; t.rotation = st.rotation; }
            Register(root);
            if (root.activeInHierarchy) Host.Activate(root);
            return (Object)map[orig];
        }
        static GameObject Tree(GameObject g, Dictionary<object, object> map)
        {
            var n = new GameObject(g.name, (Transform)Activator.CreateInstance(g.transform.GetType(), true)); map[g] = n;
            map[g.transform] = n.transform;
            foreach (var c in g.comps)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true); nc.go = n; n.comps.Add(nc); map[c] = nc;
            }
            foreach (Transform ch in g.transform.children) Tree(ch.gameObject, map).transform.Attach(n.transform);
            return n;
        }
        static void Register(GameObject g)
        {
            Host.objects.Add(g); foreach (var c in g.comps) Host.comps.Add(c);
            foreach (var ch in g.transform.children) Register(ch.gameObject);
        }
        static FieldInfo[] Fields(Type t)
        {
            if (fields.TryGetValue(t, out var f)) return f;
            var l = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (var fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!fi.IsDefined(typeof(NoCopyAttribute)) && !typeof(Delegate).IsAssignableFrom(fi.FieldType)) l.Add(fi);
            return fields[t] = l.ToArray();
        }
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType()))
            {
                var v = Remap(f.GetValue(src), map);
                if (v != Skip) f.SetValue(dst, v);
            }
        }
        internal static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Type) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Delegate d)
            {
                Delegate r = null;
                foreach (var x in d.GetInvocationList())
                    r = Delegate.Combine(r, x.Target != null && map.TryGetValue(x.Target, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x);
                return r;
            }
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length); map[v] = n;
                for (int i = 0; i < a.Length; i++) { var e = Remap(a.GetValue(i), map); if (e != Skip) n.SetValue(e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t); map[v] = n;
                foreach (var x in (IList)v) { var e = Remap(x, map); n.Add(e == Skip ? null : e); }
                return n;
            }
            if (t.IsValueType && (t.Assembly == typeof(Object).Assembly || t.Namespace != null && t.Namespace.StartsWith("System"))) return v;
            if (t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly)
            {
                var n = t.IsValueType ? memberwise.Invoke(v, null) : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                if (!t.IsValueType) map[v] = n;
                CopyFields(v, n, map); return n;
            }
            return Skip;
        }
    }
}
