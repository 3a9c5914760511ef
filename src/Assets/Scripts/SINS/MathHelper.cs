/// <summary>
/// Linear remap, not clamped: Remap(5, 0, 10, 100, 200) gives 150.
/// </summary>
public static class MathHelper
{
    public static float Remap(float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);
    }
}
