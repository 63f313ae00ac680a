// The start: builds the game's scene on the stand-in engine, as a Unity scene would, and plays it at
// 60 frames a second from typed commands, one a line.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame is a sixtieth of a second, and wait turns its seconds into a whole count of such
    /// frames.
    /// </summary>
    const float FrameTime = 1f / 60f;
    /// <summary>
    /// This text is printed at start and after any line that is unknown or can't be read.
    /// </summary>
    const string Commands = "commands: wait SECONDS, press KEY, release KEY, mouse X Y, click NAME, touch TRIGGER NAME, look NAME";

    /// <summary>
    /// The scene's objects by name; the black screen stands under two.
    /// </summary>
    public static Dictionary<string, GameObject> objects;

    /// <summary>
    /// Every material that Mesh makes shares this shader.
    /// </summary>
    static readonly Shader standard = new Shader("Standard");

    // Objects that the scripts show and that are not on screen at load.
    static readonly string[] hiddenAtLoad =
    {
        "introCamera", "music", "boom", "whiteScreen", "diaSign2", "creditsInfo", "creditsInfoBackground",
        "enterButton", "creditsButton", "exitButton", "creditsCorner", "ambient", "lightTower", "body",
        "sequenceCamera", "bodyTrigger", "populationChangeTrigger", "foundRadioTalk", "speakText", "lockedText",
        "collider1", "illUnlockSpeech", "youreHereSubtitles", "monsterLight", "bodyStanding", "blackScreen",
        "radioBuzz", "youActuallyCameHereSpeach", "particles1", "particles2", "hands", "monster",
        "youActuallySubtitles", "monsterEndSound", "monsterEatCamera", "boomSound", "endCamera", "thankYouSpeech",
        "thankYouSubtitles", "ambientEndSound", "breatheOutSound", "endCredits", "dumpButton", "headFallStuff",
        "smashSound", "boomSound1"
    };

    // What a click sends, as the scene's buttons do: the object that must be on screen, the receiver
    // and the message.
    static readonly Dictionary<string, (string shown, string receiver, string message)> buttons = new()
    {
        ["enterButton"] = ("enterButton", "intro", "Enter"),
        ["creditsButton"] = ("creditsButton", "intro", "Credits"),
        ["exitButton"] = ("exitButton", "intro", "Exit"),
        ["creditsInfo"] = ("creditsInfo", "intro", "Menu"),
        ["patreonLink"] = ("creditsCorner", "intro", "PatreonLinkFunc"),
        ["discordLink"] = ("creditsCorner", "intro", "DiscordLinkFunc"),
        ["twitterAllalixLink"] = ("creditsCorner", "intro", "TwitterAllalixLinkFunc"),
        ["twitterAbbeyLink"] = ("creditsCorner", "intro", "TwitterAbbeyLinkFunc"),
        ["youtubeLink"] = ("creditsCorner", "intro", "YoutubeLinkFunc"),
        ["websiteLink"] = ("creditsCorner", "intro", "WebsiteLinkFunc"),
        ["dumpButton"] = ("dumpButton", "towerLockedTrigger", "Dump"),
    };

    /// <summary>
    /// Main builds the scene once, then runs one command a line until Application.Quit sets
    /// Host.quit or the input ends. The quit flag is checked only between lines, so a wait still
    /// plays all its frames after a quit.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Commands);
        Build();
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
            Run(line);
    }

    public static void Build()
    {
        // This must come first: it empties the host's object and coroutine lists, which each new
        // GameObject joins. It also resets fog, input, cursor and time, so the fog settings below
        // have to follow it.
        Host.NewScene();
        objects = new Dictionary<string, GameObject>();
        RenderSettings.fog = true;
        RenderSettings.fogDensity = 0.03f;

        // Add gives back the same object for a name it already has, so the repeated Add calls
        // below stack components on one object.
        Add("intro").AddComponent<Intro>();
        Add("player").tag = "Player";
        Add("player").AddComponent<PlayerMovement>();
        Add("player").AddComponent<CharacterController>();
        Add("playerCamera").AddComponent<Camera>().backgroundColor = new Color(0.5f, 0.5f, 0.5f);
        Add("playerCamera").AddComponent<PlayerMouseLook>();
        Add("BlackScreen").tag = "BlackScreen";
        // This is a second name for the same object, so fields named either way get it; Distinct
        // below keeps its scripts from being walked twice.
        objects["blackScreenFading"] = objects["BlackScreen"];
        foreach (string name in new[] { "BlackScreen", "allalixGamesLogo", "border" })
        {
            Add(name).AddComponent<Image>();
            Add(name).AddComponent<FadeControl>();
        }
        Add("screensControl").AddComponent<AudioSource>();
        // Three screen objects, each with a Renderer holding two materials of its own, go to
        // ScreensControl in this order.
        Add("screensControl").AddComponent<ScreensControl>().screens =
            new[] { "screen1", "screen2", "screen3" }.Select(name => Mesh(name, 2).gameObject).ToArray();
        Mesh("diaSign1", 2);
        Mesh("handsMesh", 1);
        Add("music").AddComponent<AudioSource>();
        Add("towerLight").AddComponent<Animation>();

        Add("lightsOutTrigger").AddComponent<LightsOutTrigger>();
        Add("noteSequenceTrigger").AddComponent<NoteSequenceTrigger>();
        Add("radioSequenceTrigger").AddComponent<RadioSequenceTrigger>();
        Add("towerLockedTrigger").AddComponent<TowerLockedTrigger>();
        foreach (string name in new[] { "lightsOutTrigger", "noteSequenceTrigger", "radioSequenceTrigger", "towerLockedTrigger" })
            Add(name).AddComponent<Collider>();
        Add("newPlayerLocation").transform.position = new Vector3(10, 0, 20);

        Add("youreHereSubtitles").AddComponent<VoiceSubtitles>().youreHereLine = true;
        Add("youActuallySubtitles").AddComponent<VoiceSubtitles>().youActuallyLine = true;
        Add("thankYouSubtitles").AddComponent<VoiceSubtitles>().thankYouLine = true;
        Add("foundRadioTalk").AddComponent<VoiceSubtitles>().ifAnyoneLine = true;

        Add("lookAt").transform.position = new Vector3(0, 0, 10);
        Add("lookAt").AddComponent<LookAt>().target = Add("player").transform;
        Add("mouseOff").AddComponent<MouseOff>();
        Add("endCredits").AddComponent<MouseOn>();
        Add("wheel").AddComponent<Rigidbody>();
        Add("wheel").AddComponent<ExampleWheelController>().acceleration = 20;

        // Every public field still empty gets the object of its name, with what its type asks for.
        foreach (MonoBehaviour script in objects.Values.Distinct().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            foreach (FieldInfo field in script.GetType().GetFields())
                if (field.GetValue(script) == null)
                    field.SetValue(script, Fill(field.FieldType, field.Name));
        // Every name here must exist by now, made above or by a field of that name, or the indexer
        // throws. Hiding them before the first frame prints nothing, since Host.Print is silent at
        // frame 0, and their scripts get no Awake, Start or Update until shown.
        foreach (string name in hiddenAtLoad)
            objects[name].SetActive(false);
    }

    /// <summary>
    /// Gets or makes the object of that name; a new GameObject also joins the host's scene list.
    /// </summary>
    static GameObject Add(string name)
    {
        if (!objects.TryGetValue(name, out GameObject gameObject))
            objects[name] = gameObject = new GameObject(name);
        return gameObject;
    }

    // An object with a Renderer that holds that many materials of its own.
    static Renderer Mesh(string name, int count)
    {
        // Each call adds another Renderer, even to an object that already has one; materials are
        // named after the object and their index, such as "screen2 material 1".
        Renderer renderer = Add(name).AddComponent<Renderer>();
        renderer.materials = Enumerable.Range(0, count).Select(i => new Material(standard) { name = $"{name} material {i}" }).ToArray();
        return renderer;
    }

    /// <summary>
    /// A GameObject field gets the named object, and a Texture or AudioClip field gets a new asset
    /// of that name, kept nowhere else. A Renderer field gets a new one-material Renderer. Any
    /// other type is taken as a component, reused from the named object if it has one and added if
    /// not. So a field named music of type AudioSource gets the AudioSource added in Build.
    /// </summary>
    static object Fill(Type type, string name)
    {
        if (type == typeof(GameObject))
            return Add(name);
        if (type == typeof(Texture))
            return new Texture { name = name };
        if (type == typeof(AudioClip))
            return new AudioClip { name = name };
        if (type == typeof(Renderer))
            return Mesh(name, 1);
        return Add(name).GetComponent(type) ?? Add(name).AddComponent(type);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm, and a blank line has no first
        // word, which the null case skips.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    // Seconds become frames by rounding: wait 0.5 plays 30 frames, wait 0.01 plays
                    // 1 (0.6 rounds up), and wait 0.008 plays none (0.48), as does any negative
                    // wait. The culture set by Host.NewScene makes the dot the decimal sign.
                    for (int frames = (int)Math.Round(float.Parse(word[1]) / FrameTime); frames > 0; frames--)
                        Host.Frame(FrameTime);
                    break;
                case "press":
                case "release":
                    // The key changes only when the next frame starts, so a press needs a
                    // following wait to be seen, and the key stays held until a release. A
                    // lower-case key name fails Enum.Parse and lands in the catch.
                    Host.SetKey(Enum.Parse<KeyCode>(word[1]), word[0] == "press");
                    break;
                case "mouse":
                    // The mouse movement counts for the next frame only; the frame after that
                    // reads zero.
                    Host.SetMouse(float.Parse(word[1]), float.Parse(word[2]));
                    break;
                case "click":
                    // A button name not in the table throws KeyNotFoundException, which the catch
                    // reports. The link buttons need only creditsCorner shown, since their own
                    // objects are not checked.
                    var (shown, receiver, message) = buttons[word[1]];
                    // Only the listed object's own flag is tested; if the receiver is hidden,
                    // SendMessage does nothing and prints nothing.
                    if (objects[shown].activeSelf)
                        objects[receiver].SendMessage(message);
                    else
                        Console.WriteLine(word[1] + " is not on screen");
                    break;
                case "touch":
                    GameObject trigger = objects[word[1]];
                    // The second name is the toucher and must carry a Collider, which is passed to
                    // the trigger's OnTriggerEnter; GetComponent gives null where it has none.
                    Collider collider = objects[word[2]].GetComponent<Collider>();
                    if (collider != null && trigger.activeSelf && collider.gameObject.activeSelf)
                        trigger.SendMessage("OnTriggerEnter", collider);
                    else
                        Console.WriteLine($"{word[2]} can't touch {word[1]}: both must be shown, with colliders");
                    break;
                case "look":
                    Look(objects[word[1]]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + line + "; " + Commands);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is KeyNotFoundException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("can't read: " + line + "; " + Commands + " (keys: W, A, S, D, UpArrow, DownArrow)");
        }
    }

    /// <summary>
    /// Prints whether the object is shown, its place and its rotation, then one line for each
    /// component. Renderers, sound sources, texts and images also show the state that matters for
    /// them.
    /// </summary>
    static void Look(GameObject gameObject)
    {
        Console.WriteLine($"{gameObject.name}: {(gameObject.activeSelf ? "shown" : "hidden")}, at {gameObject.transform.position}, rotation {gameObject.transform.eulerAngles}");
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            string held = component switch
            {
                Renderer renderer => string.Join(", ", renderer.materials.Select(material => material.ToString())),
                AudioSource source => $"volume {source.volume:0.00}" + (source.clip ? ", clip " + source.clip.name : ""),
                Text text => $"\"{text.text.Replace("\n", "\\n")}\"",
                Image image => $"alpha {image.color.a:0.00}",
                _ => null
            };
            Console.WriteLine($"  {component.GetType().Name}{(held == null ? "" : ": " + held)}");
        }
    }
}
