// Stand-in for UnityEngine.Physics, RaycastHit and LayerMask: casts and overlaps computed from the shapes of enabled colliders
// on active objects whose layer is in the mask (triggers included, as Unity's default).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine;

public struct RaycastHit { public Vector3 point, normal; public float distance; public Collider collider; }

[Serializable]
public struct LayerMask
{
    internal static string[] names;
    static LayerMask() => ResetNames();
    /// <summary>
    /// Only Unity's built-in layer names are set and the other slots stay null, so NameToLayer of a
    /// layer defined in project settings gives -1 unless names is changed.
    /// </summary>
    internal static void ResetNames() => names = new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.Concat(new string[26]).ToArray();
    int m_Mask;
    public int value { get => m_Mask; set => m_Mask = value; }
    public static implicit operator int(LayerMask m) => m.m_Mask;
    public static implicit operator LayerMask(int i) => new() { m_Mask = i };
    public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
}

public class Physics
{
    static IEnumerable<Collider> In(int mask) => Host.comps.OfType<Collider>().Where(c => c.enabled && c.go.activeInHierarchy && (mask & 1 << c.go.layer) != 0);
    static bool Cast(Vector3 o, float radius, Vector3 dir, out RaycastHit hit, float max, int mask)
    {
        dir = dir.normalized; hit = default; bool any = false;
        foreach (var c in In(mask))
            if (c.Cast(o, dir, radius, out float d, out Vector3 n) && d <= max && (!any || d < hit.distance))
                (any, hit) = (true, new RaycastHit { collider = c, distance = d, normal = n, point = o + dir * d - n * radius });
        return any;
    }
    /// <summary>
    /// No QueryTriggerInteraction parameter exists here, though Unity's casts and overlaps take
    /// one.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5) => Cast(origin, 0, direction, out _, maxDistance, layerMask);
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5) => Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
    public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5) => Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) => In(layerMask).Where(c => c.OverlapsSphere(position, radius)).ToArray();
    public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = -1)
    {
        var all = OverlapSphere(position, radius, layerMask); int n = Math.Min(all.Length, results.Length);
        Array.Copy(all, results, n); return n;
    }
}
