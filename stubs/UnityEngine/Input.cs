// Stand-in for the Unity engine, not the engine: time, keys, mouse, cursor and application.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only six keys exist here; Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static float mouseX, mouseY;
        internal static float nextMouseX, nextMouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// An axis name other than the two mouse axes gives 0 here, while Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;

        // What the host set since the last frame becomes this frame's input.
        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            up.Clear();
            up.UnionWith(released);
            held.UnionWith(pressed);
            held.ExceptWith(released);
            pressed.Clear();
            released.Clear();
            (mouseX, mouseY, nextMouseX, nextMouseY) = (nextMouseX, nextMouseY, 0, 0);
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            NextFrame();
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        static bool shown = true;
        static CursorLockMode mode;

        public static bool visible
        {
            get => shown;
            set => Host.Change(ref shown, value, value ? "cursor shown" : "cursor hidden");
        }

        public static CursorLockMode lockState
        {
            get => mode;
            set => Host.Change(ref mode, value, value == CursorLockMode.Locked ? "cursor locked" : value == CursorLockMode.Confined ? "cursor confined to the window" : "cursor freed");
        }
    }

    public static class Screen
    {
        // Unity's older switch for Cursor.lockState.
        public static bool lockCursor
        {
            get => Cursor.lockState == CursorLockMode.Locked;
            set => Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Host.Print("opens " + url);

        public static void Quit()
        {
            Host.Print("quits");
            Host.quit = true;
        }
    }
}
