// Stand-in for Unity's Screen: a landscape phone screen of fixed size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
