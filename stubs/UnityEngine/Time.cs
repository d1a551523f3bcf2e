// Stand-in for the engine's Time: simulated frames of 1/60 s, with no wall clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float unscaledDeltaTime = 1f / 60f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
        internal static float time;
    }
}
