// Stand-in for UnityEngine.Screen: a portrait 640x1136 screen that SetResolution changes.
namespace UnityEngine
{
    public static class Screen
    {
        private static int widthValue = 640;
        private static int heightValue = 1136;

        public static int width { get { return widthValue; } }

        public static int height { get { return heightValue; } }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = widthValue, height = heightValue }; }
        }

        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity, which also switches the window
        /// mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            widthValue = width;
            heightValue = height;
        }

        internal static void Reset()
        {
            widthValue = 640;
            heightValue = 1136;
        }
    }
}
