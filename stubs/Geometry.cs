// Stand-in for UnityEngine.Bounds and Ray: axis-aligned box and ray math.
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
    static bool In(float v, float a, float b) => v >= a && v <= b;
    public bool Contains(Vector3 p) => In(p.x, min.x, max.x) && In(p.y, min.y, max.y) && In(p.z, min.z, max.z);
    public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    public void Encapsulate(Vector3 p)
    {
        Vector3 a = min, b = max;
        a = new(MathF.Min(a.x, p.x), MathF.Min(a.y, p.y), MathF.Min(a.z, p.z)); b = new(MathF.Max(b.x, p.x), MathF.Max(b.y, p.y), MathF.Max(b.z, p.z));
        extents = (b - a) * 0.5f; center = a + extents;
    }
    public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
    public Vector3 ClosestPoint(Vector3 p) => new(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
    public bool IntersectRay(Ray r, out float distance)
    {
        float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity; distance = 0;
        float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z }, a = { min.x, min.y, min.z }, b = { max.x, max.y, max.z };
        for (int i = 0; i < 3; i++)
        {
            if (MathF.Abs(d[i]) < 1e-9f) { if (o[i] < a[i] || o[i] > b[i]) return false; continue; }
            float u = (a[i] - o[i]) / d[i], v = (b[i] - o[i]) / d[i];
            t0 = MathF.Max(t0, MathF.Min(u, v)); t1 = MathF.Min(t1, MathF.Max(u, v));
            if (t0 > t1) return false;
        }
        distance = MathF.Max(0, t0); return t1 >= 0;
    }
    public override string ToString() => $"Center: {center}, Extents: {extents}";
}

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    public Vector3 GetPoint(float distance) => origin + direction * distance;
}
