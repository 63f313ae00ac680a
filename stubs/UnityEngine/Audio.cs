// Stand-in for the Unity engine, not the engine: sound and animation, kept as state and printed.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        float level = 1;

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp(value, 0, 1);
        }

        public void Play()
        {
            // Here isPlaying stays true once set, while in Unity it turns false when the clip
            // ends.
            isPlaying = true;
            Host.Print($"{gameObject.name} plays {(clip ? clip.name : "its sound")}");
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Host.Print($"{clip.name} plays at {position}, volume {volume}");
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public bool GetBool(string name) => values.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            values[name] = value;
            Host.Print($"{gameObject.name}: {name} {value}");
        }
    }

    public class Animation : Component
    {
        public void Play() => Host.Print(gameObject.name + " plays its animation");
    }
}
