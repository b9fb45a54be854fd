// Stand-in for UnityEngine.Time (Unity engine): the clock is the frames that Engine.Frame runs.
namespace UnityEngine
{
    public static class Time
    {
        static float unscaled;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get { return unscaled; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedTime { get { return time; } }
        /// <summary>
        /// This is the sum of the frame deltas given to Advance, not the wall clock that Unity
        /// reports.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaled; } }
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaled += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void ResetClock()
        {
            unscaled = 0; time = 0; deltaTime = 0; unscaledDeltaTime = 0; frameCount = 0; levelLoadTime = 0; timeScale = 1f;
        }
    }
}
