// Stand-in for the Unity engine: frame time, advanced a fixed step per frame by EngineLoop.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; } = EngineLoop.FrameStep;

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; } = EngineLoop.FrameStep;

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        internal static int frameCount { get; private set; }

        /// <summary>
        /// Takes effect from the next frame on.
        /// </summary>
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
            frameCount++;
        }

        internal static void ResetTime()
        {
            timeScale = 1f;
            time = 0f;
            unscaledTime = 0f;
            deltaTime = EngineLoop.FrameStep;
            unscaledDeltaTime = EngineLoop.FrameStep;
            frameCount = 0;
        }
    }
}
