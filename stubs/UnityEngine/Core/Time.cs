// Stand-in for Unity's engine (UnityEngine.Time): fixed frames of 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; private set; } = Step;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Step;
            unscaledTime += Step;
            deltaTime = Step * timeScale;
            // The fixed step here follows the scaled frame step, whereas Unity's fixedDeltaTime is
            // its own settable interval, 0.02 s by default.
            fixedDeltaTime = deltaTime;
            time += deltaTime;
        }
        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = Step;
            frameCount = 0;
        }
    }
}
