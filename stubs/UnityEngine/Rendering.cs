// Stand-in for the Unity engine, not the engine: rendering kept as state, nothing drawn.
namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly List<Shader> made = new List<Shader>();
        static readonly List<string> properties = new List<string>();

        /// <summary>
        /// Not Unity's: the host makes the shaders that Find finds.
        /// </summary>
        public Shader(string name)
        {
            this.name = name;
            made.Add(this);
        }

        public static Shader Find(string name) => made.FirstOrDefault(shader => shader.name == name);

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name))
                properties.Add(name);
            return properties.IndexOf(name);
        }

        internal static string PropertyName(int nameID) => properties[nameID];
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();

        /// <summary>
        /// The shader argument is ignored in this stub, so the material keeps no shader, unlike
        /// Unity, where the constructor sets Material.shader to it.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public float GetFloat(string name) => values.TryGetValue(Shader.PropertyToID(name), out object value) ? (float)value : 0;
        public Texture GetTexture(string name) => values.TryGetValue(Shader.PropertyToID(name), out object value) ? (Texture)value : null;

        public void SetTexture(string name, Texture value)
        {
            values[Shader.PropertyToID(name)] = value;
            Host.Print($"{this.name}: {name} {value?.name}");
        }

        public override string ToString() =>
            $"{name} ({string.Join(", ", values.Select(pair => Shader.PropertyName(pair.Key) + " " + (pair.Value is float f ? f.ToString("0.###") : ((Texture)pair.Value)?.name)))})";
    }

    public class Renderer : Component
    {
        Material[] own = new Material[0];

        /// <summary>
        /// A new array of this renderer's own materials.
        /// </summary>
        public Material[] materials
        {
            get => (Material[])own.Clone();
            set => own = (Material[])value.Clone();
        }

        /// <summary>
        /// Gives the stored first material itself, unlike Unity, which makes a copy of the material
        /// for this renderer on first access; an empty array throws here.
        /// </summary>
        public Material material => own[0];
    }

    public class Camera : Component
    {
        Color background;

        public Color backgroundColor
        {
            get => background;
            set
            {
                background = value;
                Host.Print($"{gameObject.name} background {value}");
            }
        }
    }

    public static class RenderSettings
    {
        static bool fogOn;
        static float density;

        public static bool fog
        {
            get => fogOn;
            set => Host.Change(ref fogOn, value, value ? "fog on" : "fog off");
        }

        public static float fogDensity
        {
            get => density;
            set => Host.Change(ref density, value, $"fog density {value}");
        }
    }
}
