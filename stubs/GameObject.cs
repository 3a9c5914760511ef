// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable), tag, layer, scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine;

public sealed class GameObject : Object
{
    [NoCopy] internal List<Component> comps = new();
    [NoCopy] internal SceneManagement.Scene sceneRef;
    bool m_Active = true;
    /// <summary>
    /// Any string is accepted as a tag here. Unity throws when a tag is set that the project does
    /// not define.
    /// </summary>
    public string tag = "Untagged";
    /// <summary>
    /// Any int is kept here, while Unity accepts only layers 0 to 31.
    /// </summary>
    public int layer;
    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, new Transform()) { Host.objects.Add(this); Host.comps.Add(transform); }
    internal GameObject(string name, Transform t) { this.name = name; t.go = this; comps.Add(t); sceneRef = SceneManagement.SceneManager.active; }
    public Transform transform => (Transform)comps[0];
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
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        if (c is Transform nt)
        {
            var old = transform; nt.CopyFrom(old); comps[0] = nt; Host.comps.Remove(old); Host.comps.Add(nt); old.destroyed = true;
            return nt;
        }
        comps.Add(c); Host.comps.Add(c);
        if (c is MonoBehaviour mb) { FillSerialized(c, 0); if (activeInHierarchy) Host.Wake(mb); }
        return c;
    }

    // As Unity's serializer: null serialized strings, arrays, lists and [Serializable] classes of a new script start filled.
    static void FillSerialized(object o, int depth)
    {
        // Nested serializable classes are filled only to seven levels of fields here, while
        // Unity's serializer goes to a depth of ten.
        for (var t = o.GetType(); depth < 7 && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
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

    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
        includeInactive || activeInHierarchy ? comps.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray() : new T[0];
}
