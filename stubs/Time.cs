// Stand-in for UnityEngine.Time: a fixed frame step (Host.FrameStep, 0.02 s) scaled by timeScale; advanced by Host frames.
namespace UnityEngine;

public class Time
{
    internal static double t, ut; internal static int frames;
    public static float time => (float)t;
    public static float timeScale { get; set; } = 1f;
    public static float deltaTime => Host.FrameStep * timeScale;
    public static float unscaledDeltaTime => Host.FrameStep;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    internal static void Advance() { frames++; t += deltaTime; ut += unscaledDeltaTime; }
    internal static void Reset() { t = ut = 0; frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
}
