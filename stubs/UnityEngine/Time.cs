// Stand-in for Unity's Time: each frame lasts a fixed 1/30 s of real time, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
        public static float realtimeSinceStartup;

        internal static void Step()
        {
            deltaTime = Engine.FrameStep * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Engine.FrameStep;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = 0;
            time = 0;
            realtimeSinceStartup = 0;
        }
    }
}
