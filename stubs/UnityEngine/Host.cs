// Stand-in for the game engine: the host's controls, standing in for the engine's player loop and the device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 1f / 60f;

        public static void registerScene(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Builds the scene now: old roots (not kept on load) go, the builder runs, then Awake/OnEnable and Start.</summary>
        public static void loadScene(string name) => Engine.BuildScene(name);

        /// <summary>One frame of frameTime unscaled seconds.</summary>
        public static void runFrame() => Engine.RunFrame();

        /// <summary>Frames until that much unscaled time has passed, rounded to whole frames.</summary>
        public static void runSeconds(float seconds)
        {
            long frames = (long)Math.Round(seconds * 60.0, MidpointRounding.AwayFromZero);
            for (long i = 0; i < frames; i++) Engine.RunFrame();
        }

        /// <summary>Next frame: one touch, phase Began at (x, y).</summary>
        public static void touchDown(float x, float y) => Input.Queue(Input.Command.Down, new Vector2(x, y));

        /// <summary>Next frame: phase Moved at (x, y).</summary>
        public static void touchMove(float x, float y) => Input.Queue(Input.Command.Move, new Vector2(x, y));

        /// <summary>Next frame: phase Ended at the last position; no touch after that frame.</summary>
        public static void touchUp() => Input.Queue(Input.Command.Up, default);

        /// <summary>GetKeyDown(key) is true during the next frame only.</summary>
        public static void pressKey(KeyCode key) => Input.Press(key);

        /// <summary>Every live GameObject, depth-first from the roots in creation order.</summary>
        public static List<GameObject> objects() => Engine.SceneOrder(activeOnly: false);

        /// <summary>A copy of every saved PlayerPrefs int.</summary>
        public static Dictionary<string, int> prefs() => PlayerPrefs.Snapshot();

        /// <summary>Forgets the world at once (no messages) and starts time again; scene registrations stay.</summary>
        public static void reset(int seed)
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Random.Reseed(seed);
            PlayerPrefs.Reload();
        }

        /// <summary>Runs the action at the start of the next frame, before everything else, even while paused.</summary>
        internal static void post(Action action) => Engine.Post(action);
    }
}
