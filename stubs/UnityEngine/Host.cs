// Stand-in for the Unity engine, not the engine. Nothing here is Unity's API: these are the calls a
// host makes where Unity's player would run the scene (a fresh scene, one frame, the input), and
// the printing that shows what a player would see or hear.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity's: runs the one scene frame by frame.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int frame;
        internal static double time;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quit;

        public static void NewScene()
        {
            frame = 0;
            time = 0;
            quit = false;
            objects.Clear();
            routines.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
            RenderSettings.fog = false;
            RenderSettings.fogDensity = 0.01f;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Plays one frame: Awake and Start where due, Update, then the coroutines that are due.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            time += seconds;
            Time.time = (float)time;
            Time.deltaTime = seconds;
            Input.NextFrame();
            List<MonoBehaviour> live = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in live.Where(s => !s.awake))
            {
                script.awake = true;
                Call(script, "Awake");
            }
            foreach (MonoBehaviour script in live.Where(s => !s.started && s.gameObject.activeSelf))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in live.Where(s => s.gameObject.activeSelf))
                Call(script, "Update");
            foreach (Coroutine routine in routines.ToList())
                if (routines.Contains(routine) && frame > routine.frame && time >= routine.until - 1e-6)
                    routine.Step();
        }

        /// <summary>
        /// The key goes down or up for the next frame.
        /// </summary>
        public static void SetKey(KeyCode key, bool down) => (down ? Input.pressed : Input.released).Add(key);

        /// <summary>
        /// The "Mouse X" and "Mouse Y" axes for the next frame.
        /// </summary>
        public static void SetMouse(float x, float y) => (Input.nextMouseX, Input.nextMouseY) = (x, y);

        // Calls a script's method by name, private ones too, with the value converted to its
        // parameter's type; an IEnumerator it returns runs as a coroutine. False where it has none.
        internal static bool Call(MonoBehaviour script, string name, object value = null)
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = parameters.Length == 0 ? null
                : new[] { parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType) };
            try
            {
                if (method.Invoke(script, arguments) is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Print($"error in {script.GetType().Name}.{name}: {e.InnerException.Message}");
            }
            return true;
        }

        // Sets a field and prints the line where that changes it.
        internal static void Change<T>(ref T field, T value, string line)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
                Print(line);
            field = value;
        }

        // One line a change, with the game time; nothing while the host builds the scene.
        internal static void Print(string line)
        {
            if (frame > 0)
                Console.WriteLine($"{time,7:0.00}  {line}");
        }
    }
}
