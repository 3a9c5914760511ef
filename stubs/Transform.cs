// Stand-in for UnityEngine.Transform and RectTransform: parent/children hierarchy, local and world position, rotation, scale.
using System.Collections.Generic;
namespace UnityEngine;

/// <summary>
/// Keeps pose relative to the parent and derives world values up the parent chain on each read;
/// SetParent re-solves local values and reports active-state changes to Host.
/// </summary>
public enum Space { World, Self }

public class Transform : Component
{
    [NoCopy] internal Transform m_Parent;
    [NoCopy] internal List<Transform> children = new();
    public Vector3 localPosition, localScale = Vector3.one;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Vector3 position
    {
        get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
        set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
        set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
    public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
    static Vector3 Div(Vector3 a, Vector3 s) => new(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
    {
        var q = Quaternion.Euler(eulers);
        if (relativeTo == Space.Self) localRotation *= q; else rotation = q * rotation;
    }
    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition) { if ((worldPosition - position).sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(worldPosition - position); }

    public Transform parent { get => m_Parent; set => SetParent(value); }
    public Transform root => m_Parent == null ? this : m_Parent.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        if (p == m_Parent) return;
        bool was = go.activeInHierarchy;
        Vector3 pos = position, sc = lossyScale; Quaternion rot = rotation;
        Attach(p);
        if (worldPositionStays) { position = pos; rotation = rot; localScale = p == null ? sc : Div(sc, p.lossyScale); }
        bool now = go.activeInHierarchy;
        if (was && !now) Host.Deactivate(go); else if (!was && now) Host.Activate(go);
    }
    internal void Attach(Transform p) { m_Parent?.children.Remove(this); m_Parent = p; p?.children.Add(this); }
    internal void CopyFrom(Transform o)
    {
        (localPosition, localRotation, localScale, m_Parent, children) = (o.localPosition, o.localRotation, o.localScale, o.m_Parent, o.children);
        if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(o)] = this;
        foreach (var c in children) c.m_Parent = this;
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta = new(100, 100);
    /// <summary>
    /// Unlike Unity, which measures anchoredPosition from the anchor reference point, this stub
    /// reads and writes plain local x and y.
    /// </summary>
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
}
