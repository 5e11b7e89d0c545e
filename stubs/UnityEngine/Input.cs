// Stand-in for the game engine: Input, Screen and Time, fed by the host through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static readonly Queue<Vector2> clicks = new Queue<Vector2>();
        internal static readonly Queue<string> texts = new Queue<string>();
        static bool mouse;
        internal static Vector2? guiClick;
        internal static bool clickUsed;
        internal static string typed;
        internal static bool typeUsed;

        // Pixels from the bottom left; stays at the last click.
        public static Vector3 mousePosition { get; private set; }
        public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.Portrait;

        /// <summary>
        /// Only button 0 ever reports a press, while Unity reports buttons 1 and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// A key counts as up in the frame after its down frame, so each press lasts one frame,
        /// unlike Unity, which reports the real release.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        // The host's queued input becomes this frame's input.
        internal static void NextFrame()
        {
            up = down;
            down = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            mouse = false;
            guiClick = null;
            clickUsed = false;
            if (clicks.Count > 0)
            {
                Vector2 c = clicks.Dequeue();
                mouse = true;
                guiClick = c;
                mousePosition = new Vector3(c.x, Screen.height - c.y, 0f);
            }
            typed = texts.Count > 0 ? texts.Dequeue() : null;
            typeUsed = false;
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear(); pendingKeys.Clear(); clicks.Clear(); texts.Clear();
            mouse = false; guiClick = null; typed = null;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 480 by 800 until Set is called, unlike Unity, which reports the real display
        /// size.
        /// </summary>
        public static int width { get; private set; } = 480;
        public static int height { get; private set; } = 800;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Set(int w, int h)
        {
            width = w;
            height = h;
            orientation = h >= w ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
            Input.deviceOrientation = h >= w ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
        }
    }

    public static class Time
    {
        static double t, real;

        public static float time => (float)t;
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }

        internal static double FrameStep => 1.0 / (Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate);

        internal static void Advance()
        {
            double d = FrameStep;
            frameCount++;
            deltaTime = (float)(d * timeScale);
            t += d * timeScale;
            // Real time moves by the same fixed step, not by wall-clock time as in Unity.
            real += d;
        }

        internal static void Reset()
        {
            t = 0; real = 0; deltaTime = 0f; timeScale = 1f; frameCount = 0;
        }
    }
}
