// Stand-in for the Unity engine, not the engine: the UI text and image, kept as state.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        string content = string.Empty;

        public string text
        {
            get => content;
            set => Host.Change(ref content, value, $"{gameObject.name}: \"{value.Replace("\n", "\\n")}\"");
        }
    }

    public class Image : Component
    {
        Color shade = new Color(1, 1, 1);

        /// <summary>
        /// Printed when the alpha reaches 0 or 1, not on every step of a fade.
        /// </summary>
        public Color color
        {
            get => shade;
            set
            {
                if (value.a != shade.a && (value.a == 0 || value.a == 1))
                    Host.Print(gameObject.name + (value.a == 0 ? " image clear" : " image opaque"));
                shade = value;
            }
        }
    }
}
