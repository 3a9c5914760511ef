// Stand-in for UnityEngine.Color: RGBA floats with Unity's statics and Lerp.
using System;
namespace UnityEngine;

[Serializable]
public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    /// <summary>
    /// Only six named colours and no operators exist here; Unity's Color has more of both.
    /// </summary>
    public static Color white => new(1, 1, 1, 1);
    public static Color grey => new(0.5f, 0.5f, 0.5f, 1);
    public static Color red => new(1, 0, 0, 1);
    public static Color green => new(0, 1, 0, 1);
    public static Color magenta => new(1, 0, 1, 1);
    public static Color yellow => new(1, 0.921568632f, 0.0156862754f, 1);
    public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}
