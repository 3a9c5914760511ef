/*
 * Inclusive distance test that compares squared lengths, so no square root is taken, plus a Remap
 * forwarded to MathHelper.
 */
using UnityEngine;

public static class VectorFunctions
{
    public static bool IsWithinDistance(Vector3 a, Vector3 b, float distance)
    {
        return (a - b).sqrMagnitude <= distance * distance;
    }

    public static float Remap(float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return MathHelper.Remap(value, fromMin, fromMax, toMin, toMax);
    }
}
