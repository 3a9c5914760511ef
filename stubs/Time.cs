// Stand-in for UnityEngine.Time: a fixed frame step (Host.FrameStep, 0.02 s) scaled by timeScale; advanced by Host frames.
namespace UnityEngine
{
    public class Time
    {
        internal static double t, ut; internal static int frames;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Host.FrameStep * timeScale;
        public static float unscaledDeltaTime => Host.FrameStep;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float time => (float)t;
        public static double timeAsDouble => t;
        public static float fixedTime => (float)t;
        public static float unscaledTime => (float)ut;
        public static double unscaledTimeAsDouble => ut;
        public static float realtimeSinceStartup => (float)ut;
        public static double realtimeSinceStartupAsDouble => ut;
        public static float timeSinceLevelLoad => (float)(t - Host.levelLoadTime);
        public static int frameCount => frames;
        internal static void Advance() { frames++; t += deltaTime; ut += unscaledDeltaTime; }
        internal static void Reset() { t = ut = 0; frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }
}
