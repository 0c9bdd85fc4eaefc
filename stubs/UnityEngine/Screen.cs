// Stand-in for Unity (UnityEngine.Screen): a fixed portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }
}
