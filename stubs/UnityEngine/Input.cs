// Stand-in for the game engine: one finger and the keyboard, fed by the host one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    }

    public static class Input
    {
        internal enum Command { Down, Move, Up }

        static Touch[] current = new Touch[0];
        static bool fingerDown;
        static Vector2 fingerAt;
        static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static readonly Queue<(Command, Vector2)> commands = new Queue<(Command, Vector2)>();

        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();

        /// <summary>Mirrors the first touch's position (the last one once the finger lifts).</summary>
        public static Vector3 mousePosition => new Vector3(fingerAt.x, fingerAt.y, 0);

        /// <summary>True during the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key);

        internal static void Queue(Command command, Vector2 at) => commands.Enqueue((command, at));
        internal static void Press(KeyCode key) => keysNext.Add(key);

        /// <summary>Applies the next queued finger command (one per frame) and the keys pressed since the last frame.</summary>
        internal static void BeginFrame()
        {
            keysNow = keysNext;
            keysNext = new HashSet<KeyCode>();
            TouchPhase? phase = fingerDown ? TouchPhase.Stationary : null;
            if (commands.Count > 0)
            {
                var (command, at) = commands.Dequeue();
                switch (command)
                {
                    case Command.Down:
                        fingerDown = true;
                        fingerAt = at;
                        phase = TouchPhase.Began;
                        break;
                    case Command.Move:
                        fingerDown = true;
                        fingerAt = at;
                        phase = TouchPhase.Moved;
                        break;
                    case Command.Up:
                        fingerDown = false;
                        phase = TouchPhase.Ended;
                        break;
                }
            }
            // There is at most one touch, always with fingerId 0, so touchCount never goes above
            // 1; under Unity a multi-touch device reports several touches.
            current = phase == null ? new Touch[0]
                : new[] { new Touch { fingerId = 0, position = fingerAt, phase = phase.Value } };
        }

        internal static void Reset()
        {
            current = new Touch[0];
            fingerDown = false;
            fingerAt = Vector2.zero;
            keysNow.Clear();
            keysNext.Clear();
            commands.Clear();
        }
    }
}
