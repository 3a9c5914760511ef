// Stand-in for UnityEngine.AnimationCurve and Keyframe: keys evaluated with Hermite interpolation by their tangents.
using System;
namespace UnityEngine;

[Serializable]
public struct Keyframe
{
    public float time, value, inTangent, outTangent;
    public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
}

[Serializable]
public class AnimationCurve
{
    /// <summary>
    /// keys is a plain field holding the array given, so editing an element changes the curve;
    /// Unity's keys property returns and takes copies.
    /// </summary>
    public Keyframe[] keys = new Keyframe[0];
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
    public float Evaluate(float t)
    {
        var k = keys; int n = k.Length, i = 1;
        if (n == 0) return 0;
        if (t <= k[0].time || n == 1) return k[0].value;
        if (t >= k[n - 1].time) return k[n - 1].value;
        while (k[i].time < t) i++;
        Keyframe a = k[i - 1], b = k[i];
        float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
        return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
    }
    public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
    {
        float s = t0 == t1 ? 0 : (v1 - v0) / (t1 - t0);
        return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0));
    }
}
