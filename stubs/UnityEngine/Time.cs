// Stand-in for Unity's Time (engine not rebuilt): advanced by Host.Frame; time and deltaTime are scaled
// by timeScale, realtimeSinceStartup is not.
namespace UnityEngine {
    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static int frameCount { get; set; }   // frames run so far
        public static float timeScale = 1f;

        internal static void Advance(float dt) {
            frameCount++;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset() {
            time = deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
