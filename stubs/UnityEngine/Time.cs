// Stand-in for UnityEngine.Time: clocks that advance only by the stand-in's frames.
namespace UnityEngine
{
    public static class Time
    {
        internal static float timeValue;
        internal static float deltaTimeValue;
        internal static float unscaledDeltaTimeValue;
        internal static float realtimeValue;
        internal static int frameCountValue;
        internal static float timeScaleValue = 1f;
        internal static float fixedDeltaTimeValue = 0.02f;
        internal static bool inFixedStep;

        public static float time { get { return timeValue; } }

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTimeValue : deltaTimeValue; } }

        public static float unscaledDeltaTime { get { return unscaledDeltaTimeValue; } }

        /// <summary>
        /// This clock moves only when this stub advances a frame, unlike Unity, where
        /// realtimeSinceStartup follows real wall-clock time even while the game is paused.
        /// </summary>
        public static float realtimeSinceStartup { get { return realtimeValue; } }

        public static int frameCount { get { return frameCountValue; } }

        public static float timeScale
        {
            get { return timeScaleValue; }
            set { timeScaleValue = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return fixedDeltaTimeValue; }
            set { fixedDeltaTimeValue = value; }
        }

        internal static void Reset()
        {
            timeValue = 0f;
            deltaTimeValue = 0f;
            unscaledDeltaTimeValue = 0f;
            realtimeValue = 0f;
            frameCountValue = 0;
            timeScaleValue = 1f;
            fixedDeltaTimeValue = 0.02f;
            inFixedStep = false;
        }
    }
}
