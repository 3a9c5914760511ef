/*
 * A piecewise cubic Bezier: each segment runs from anchor a with handle a.p1 to anchor b, whose
 * incoming handle is b.p1 mirrored through b.p0. Moving an end point shifts its handle by the same
 * offset.
 */
using System;
using UnityEngine;

[Serializable]
public class BezierCurve
{
    [Serializable]
    public struct BezierPoint
    {
        public Vector3 p0;
        public Vector3 p1;
    }

    // Anchors p0 with their handles p1 (world space); the handle points along the curve, the incoming side mirrors it.
    public BezierPoint[] bezierPoints;

    public Vector3 startPoint
    {
        get => bezierPoints[0].p0;
        set => MovePoint(0, value);
    }

    public Vector3 targetPoint
    {
        get => bezierPoints[bezierPoints.Length - 1].p0;
        set => MovePoint(bezierPoints.Length - 1, value);
    }

    private void MovePoint(int index, Vector3 position)
    {
        bezierPoints[index].p1 += position - bezierPoints[index].p0;
        bezierPoints[index].p0 = position;
    }

    public Vector3 Evaluate(float t)
    {
        int segments = bezierPoints.Length - 1;
        // Needs at least two points. With four there are three segments: t = 0.5 gives s = 1.5,
        // segment 1, u = 0.5; t = 1 stays in the last segment with u = 1, on the last anchor.
        float s = Mathf.Clamp(t, 0f, 1f) * segments;
        int i = Mathf.Min(Mathf.FloorToInt(s), segments - 1);
        float u = s - i, v = 1f - u;
        BezierPoint a = bezierPoints[i], b = bezierPoints[i + 1];

        return v * v * v * a.p0 + 3f * v * v * u * a.p1 + 3f * v * u * u * (2f * b.p0 - b.p1) + u * u * u * b.p0;
    }
}
