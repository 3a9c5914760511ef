// Stand-in for UnityEngine.Component and Behaviour: the parts of a GameObject, component lookup, enabled with OnEnable/OnDisable;
// a destroyed component's transform throws, as in Unity.
namespace UnityEngine;

public class Component : Object
{
    [NoCopy] internal GameObject go;
    /// <summary>
    /// A destroyed component still returns its GameObject and name here. Unity throws
    /// MissingReferenceException for these, as it does for transform.
    /// </summary>
    public GameObject gameObject => go;
    public Transform transform => destroyed ? throw new MissingReferenceException($"The object of type '{GetType().Name}' has been destroyed but you are still trying to access it.") : go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string tag) => go.tag == tag;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>(bool includeInactive = false)
    {
        for (var t = transform; t != null; t = t.parent)
            if (includeInactive || t.gameObject.activeInHierarchy) foreach (var c in t.gameObject.comps) if (c is T r) return r;
        return default;
    }
    internal virtual void Step(float dt) { }
}

public class Behaviour : Component
{
    bool m_Enabled = true;
    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (this is MonoBehaviour mb && go.activeInHierarchy) { if (value) Host.Enable(mb); else Host.Disable(mb); }
        }
    }
    public bool isActiveAndEnabled => m_Enabled && !destroyed && go.activeInHierarchy;
}

public class MissingReferenceException : System.Exception { public MissingReferenceException(string message) : base(message) { } }
