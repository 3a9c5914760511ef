// Stand-in for UnityEngine.Collider (Box, Sphere) and Rigidbody: world bounds from the transform, empty when the collider
// is disabled or its object inactive, as in Unity; a non-kinematic Rigidbody moves its transform by velocity each frame
// (no gravity, no collision response).
using System;
namespace UnityEngine;

public class Collider : Component
{
    public bool enabled = true, isTrigger;
    public Bounds bounds => enabled && go.activeInHierarchy ? Box : default; // Unity: empty when disabled or inactive
    internal virtual Bounds Box => new(transform.position, Vector3.zero);
    internal virtual bool OverlapsSphere(Vector3 c, float r) => (bounds.ClosestPoint(c) - c).sqrMagnitude <= r * r;
    /// <summary>
    /// Two boxes overlap here whenever their axis-aligned world bounds intersect, so rotated boxes
    /// touch sooner than in Unity, which tests the actual shapes.
    /// </summary>
    internal bool Overlaps(Collider o) => o is SphereCollider s ? OverlapsSphere(s.WorldCenter, s.WorldRadius) : this is SphereCollider m ? o.OverlapsSphere(m.WorldCenter, m.WorldRadius) : bounds.Intersects(o.bounds);
    internal virtual bool Cast(Vector3 o, Vector3 dir, float radius, out float dist, out Vector3 normal)
    {
        var b = bounds; b.extents += Vector3.one * radius; normal = -dir;
        if (!b.IntersectRay(o, dir, out dist)) return false;
        Vector3 p = o + dir * dist - b.center, e = b.extents, q = new(p.x / MathF.Max(e.x, 1e-6f), p.y / MathF.Max(e.y, 1e-6f), p.z / MathF.Max(e.z, 1e-6f));
        float ax = MathF.Abs(q.x), ay = MathF.Abs(q.y), az = MathF.Abs(q.z);
        if (dist > 0) normal = ax >= ay && ax >= az ? new(MathF.Sign(q.x), 0, 0) : ay >= az ? new(0, MathF.Sign(q.y), 0) : new(0, 0, MathF.Sign(q.z));
        return true;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center, size = Vector3.one;
    internal override Bounds Box
    {
        get
        {
            Vector3 s = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f, e = Vector3.zero;
            foreach (var ax in new[] { new Vector3(s.x, 0, 0), new Vector3(0, s.y, 0), new Vector3(0, 0, s.z) }) e += Abs(transform.rotation * ax);
            return new Bounds(transform.TransformPoint(center), e * 2);
        }
    }
    internal static Vector3 Abs(Vector3 v) => new(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));
}

public class SphereCollider : Collider
{
    public Vector3 center; public float radius = 0.5f;
    internal Vector3 WorldCenter => transform.TransformPoint(center);
    internal float WorldRadius { get { var s = transform.lossyScale; return radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z))); } }
    internal override Bounds Box => new(WorldCenter, Vector3.one * WorldRadius * 2);
    internal override bool OverlapsSphere(Vector3 c, float r) => (c - WorldCenter).magnitude <= r + WorldRadius;
    internal override bool Cast(Vector3 o, Vector3 dir, float radius, out float dist, out Vector3 normal)
    {
        float R = WorldRadius + radius; Vector3 m = o - WorldCenter; float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - R * R, disc = b * b - c;
        dist = 0; normal = -dir;
        if (c > 0 && b > 0 || disc < 0) return false;
        dist = MathF.Max(0, -b - MathF.Sqrt(disc));
        if (c > 0) normal = (o + dir * dist - WorldCenter).normalized;
        return true;
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    /// <summary>
    /// Only velocity moves the body; Unity's Rigidbody also falls under gravity, with useGravity on
    /// by default, and responds to collisions.
    /// </summary>
    internal override void Step(float dt) { if (!isKinematic) transform.position += velocity * dt; }
}
