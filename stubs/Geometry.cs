// Stand-in for UnityEngine.Bounds: axis-aligned box math.
using System;
namespace UnityEngine;

[Serializable]
public struct Bounds
{
    public Vector3 center, extents;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
    public bool Contains(Vector3 p) => ClosestPoint(p) == p;
    public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    public void Encapsulate(Bounds b)
    {
        Vector3 a = new(MathF.Min(min.x, b.min.x), MathF.Min(min.y, b.min.y), MathF.Min(min.z, b.min.z)), c = new(MathF.Max(max.x, b.max.x), MathF.Max(max.y, b.max.y), MathF.Max(max.z, b.max.z));
        extents = (c - a) * 0.5f; center = a + extents;
    }
    public void Encapsulate(Vector3 point) => Encapsulate(new Bounds(point, Vector3.zero));
    public Vector3 ClosestPoint(Vector3 p) => new(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
    /// <summary>
    /// Unity's public IntersectRay takes a Ray; this internal form takes origin and direction, and
    /// an origin inside the box gives distance 0.
    /// </summary>
    internal bool IntersectRay(Vector3 origin, Vector3 dir, out float distance)
    {
        float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity; distance = 0;
        float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, a = { min.x, min.y, min.z }, b = { max.x, max.y, max.z };
        for (int i = 0; i < 3; i++)
        {
            if (MathF.Abs(d[i]) < 1e-9f) { if (o[i] < a[i] || o[i] > b[i]) return false; continue; }
            float u = (a[i] - o[i]) / d[i], v = (b[i] - o[i]) / d[i];
            t0 = MathF.Max(t0, MathF.Min(u, v)); t1 = MathF.Min(t1, MathF.Max(u, v));
            if (t0 > t1) return false;
        }
        distance = MathF.Max(0, t0); return t1 >= 0;
    }
}
