// Stand-in for UnityEngine.Object and ScriptableObject: names, fake null, Instantiate (deep hierarchy copy), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)] internal sealed class NoCopyAttribute : Attribute { }

public class Object
{
    static int nextId;
    [NoCopy] internal int id = ++nextId;
    [NoCopy] internal bool destroyed;
    string m_Name = "";
    public virtual string name { get => m_Name; set => m_Name = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    static bool IsNull(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);
    internal virtual void OnCloned() { }

    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) { if (obj) Host.pendingDestroys.Add((obj, Time.t + t)); }
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject g = target as GameObject ?? (target as Component)?.gameObject;
        if (g) g.transform.root.gameObject.sceneRef = new SceneManagement.Scene { name = "DontDestroyOnLoad", path = "" };
    }
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g)).OfType<T>().ToArray();

    // As Unity: fields copied, references into the copy remapped; delegates and non-serializable objects keep the new script's values.
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new();
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly object Skip = new();
        internal static Object Clone(Object orig, Transform parent, bool pose, Vector3 pos, Quaternion rot)
        {
            if (!orig) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = orig as GameObject ?? (orig as Component)?.gameObject;
            if (src == null)
            {
                var c = (Object)memberwise.Invoke(orig, null); c.id = ++nextId; c.destroyed = false;
                CopyFields(orig, c, map); c.OnCloned(); c.name = orig.name + "(Clone)"; return c;
            }
            var root = Tree(src, map);
            foreach (var kv in map.ToArray()) CopyFields(kv.Key, kv.Value, map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null) t.SetParent(parent, false);
            if (pose) { t.position = pos; t.rotation = rot; }
            else if (parent == null) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            foreach (var o in map.Values) if (o is GameObject g) Host.objects.Add(g); else if (o is Component c) Host.comps.Add(c);
            if (root.activeInHierarchy) Host.Activate(root);
            return (Object)map[orig];
        }
        static GameObject Tree(GameObject g, Dictionary<object, object> map)
        {
            var n = new GameObject(g.name, (Transform)Activator.CreateInstance(g.transform.GetType(), true)); map[g] = n;
            foreach (var c in g.comps)
                if (c is Transform) map[c] = n.transform;
                else { var nc = (Component)Activator.CreateInstance(c.GetType(), true); nc.go = n; n.comps.Add(nc); map[c] = nc; }
            foreach (var ch in g.transform.children) Tree(ch.gameObject, map).transform.Attach(n.transform);
            return n;
        }
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            var t = src.GetType();
            if (!fields.TryGetValue(t, out var fs))
            {
                var l = new List<FieldInfo>();
                // Every instance field is copied here, including private and [NonSerialized] ones.
                // Unity's Instantiate copies only serialized fields, so there, private fields
                // without SerializeField keep the new script's initial values.
                for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                    l.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsDefined(typeof(NoCopyAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                fields[t] = fs = l.ToArray();
            }
            foreach (var f in fs) { var v = Remap(f.GetValue(src), map); if (v != Skip) f.SetValue(dst, v); }
        }
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Type) return v;
            // A [Serializable] class instance that two fields share stays shared in the copy
            // through this map. Unity's serializer stores such instances inline by value, so after
            // Instantiate each field holds its own copy.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Delegate d)
                return d.GetInvocationList().Aggregate((Delegate)null, (r, x) => Delegate.Combine(r,
                    x.Target != null && map.TryGetValue(x.Target, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x));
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
            if (t.IsValueType && (t.Assembly == typeof(Object).Assembly || t.Namespace?.StartsWith("System") == true)) return v;
            // Only reference types are checked for [Serializable] here. A user struct without the
            // attribute is still deep-copied, while Unity's serializer skips non-serializable
            // structs.
            if (!t.IsValueType && ((t.Attributes & TypeAttributes.Serializable) == 0 || t.Assembly == typeof(object).Assembly)) return Skip;
            var c = t.IsValueType ? memberwise.Invoke(v, null) : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = c;
            CopyFields(v, c, map); return c;
        }
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject
    {
        var s = (T)Activator.CreateInstance(typeof(T), true);
        Host.Send(s, "Awake"); Host.Send(s, "OnEnable"); return s;
    }
}
