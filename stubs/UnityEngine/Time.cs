// Stand-in for the game engine: scaled frame time and the fixed step.
namespace UnityEngine
{
    public static class Time
    {
        const double Epsilon = 1e-9;
        static double frameNow, fixedNow;
        static float frameDelta, scale = 1f;
        static bool inFixedStep;

        /// <summary>Scaled seconds since the start; inside FixedUpdate, the fixed step's time.</summary>
        public static float time => (float)Now;

        /// <summary>Scaled seconds of this frame; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;

        /// <summary>0 pauses FixedUpdate, Invoke and WaitForSeconds; Update still runs with deltaTime 0.</summary>
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static double Now => inFixedStep ? fixedNow : frameNow;

        internal static void BeginFrame(float unscaled)
        {
            frameDelta = unscaled * scale;
            frameNow += frameDelta;
        }

        /// <summary>Enters the next fixed step if one is due by the frame's scaled time.</summary>
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0 || fixedNow + fixedDeltaTime > frameNow + Epsilon) return false;
            fixedNow += fixedDeltaTime;
            inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() => inFixedStep = false;

        internal static void Reset()
        {
            frameNow = fixedNow = 0;
            frameDelta = 0;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }
}
