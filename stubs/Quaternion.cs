// Stand-in for UnityEngine.Quaternion: real rotation math (Unity's ZXY Euler order, degrees).
using System;
namespace UnityEngine;

[Serializable]
public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new(0, 0, 0, 1);
    Quaternion Norm { get { float m = MathF.Sqrt(Dot(this, this)); return m < 1e-30f ? identity : new(x / m, y / m, z / m, w / m); } }
    public Vector3 eulerAngles
    {
        get
        {
            float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1), g = MathF.Abs(sx) < 0.99999f ? 1 : 0;
            float ey = g == 1 ? MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) : MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
            return new Vector3(Wrap(MathF.Asin(sx)), Wrap(ey), Wrap(g * MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
        }
        set => this = Euler(value);
    }
    static float Wrap(float rad) { float a = (rad * Mathf.Rad2Deg % 360f + 360f) % 360f; return a >= 360f ? 0 : a; }
    public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        axis = axis.normalized; float h = angle * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
        return axis.sqrMagnitude == 0 ? identity : new(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
    }
    static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    public static float Angle(Quaternion a, Quaternion b) { float d = MathF.Min(MathF.Abs(Dot(a, b)), 1f); return d > 0.999999f ? 0f : MathF.Acos(d) * 2f * Mathf.Rad2Deg; }
    public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return new(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t); if (Dot(a, b) < 0) b = new(-b.x, -b.y, -b.z, -b.w);
        return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Norm;
    }
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        float d = Dot(a, b); t = Mathf.Clamp01(t);
        if (d < 0) { d = -d; b = new(-b.x, -b.y, -b.z, -b.w); }
        if (d > 0.9995f) return Lerp(a, b, t);
        float th = MathF.Acos(d), s = MathF.Sin(th), wa = MathF.Sin((1 - t) * th) / s, wb = MathF.Sin(t * th) / s;
        return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).Norm;
    }
    /// <summary>
    /// Slerp clamps t, so a negative maxDegreesDelta leaves from unchanged here. Unity instead
    /// turns away from to until it faces the opposite direction.
    /// </summary>
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) { float a = Angle(from, to); return a == 0 ? to : Slerp(from, to, maxDegreesDelta / a); }
    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 f = forward.normalized, r = Vector3.Cross(Vector3.up, f);
        // A zero forward vector gives identity without any message here. Unity also returns
        // identity but logs that the look rotation viewing vector is zero.
        if (f.sqrMagnitude == 0) return identity;
        if (r.sqrMagnitude < 1e-10f) return AngleAxis(f.y > 0 ? -90 : 90, Vector3.right);
        r = r.normalized; Vector3 u = Vector3.Cross(f, r);
        float tr = r.x + u.y + f.z, s;
        if (tr > 0) { s = MathF.Sqrt(tr + 1) * 2; return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s).Norm; }
        if (r.x > u.y && r.x > f.z) { s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2; return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s).Norm; }
        if (u.y > f.z) { s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2; return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s).Norm; }
        s = MathF.Sqrt(1 + f.z - r.x - u.y) * 2; return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s).Norm;
    }
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
    public override bool Equals(object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
    public override int GetHashCode() => HashCode.Combine(x, y, z, w);
}
