// Stand-in for Unity (UnityEngine.Screen): a fixed portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static float dpi = 320f;
        public static bool fullScreen = true;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
