// Stand-in for Unity (UnityEngine.Time): a fixed step per frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        // The host's frame length: thirty frames a second.
        public const float FrameLength = 1f / 30f;

        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return FrameLength * timeScale; } }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += FrameLength;
        }

        internal static void Reset()
        {
            time = 0f; unscaledTime = 0f; frameCount = 0; timeScale = 1f;
        }
    }
}
