// The example: does the engine's part that Unity does for the game. It builds the two scenes in code, with
// the scripts wired as their serialized fields would be (an object per field, named after it), registers
// the line prefabs, runs the frame loop and plays the scenes from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EaseTools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Every command that changes the game plays at least one frame afterwards, so new Starts, destroys
/// and scene loads have happened before the next line is read.
/// </summary>
public static class Host
{
    /// <summary>
    /// Frames turns seconds into a count of these frames, so 0.5 s is 30 frames.
    /// </summary>
    const float FrameLength = 1f / 60;

    public static void Main()
    {
        Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Registers the scenes and prefabs, opens scene 0 and plays its first frame.</summary>
    public static void Boot()
    {
        // Cleared first, so a second Boot still holds two scenes: the menu at build index 0 and
        // the game at 1.
        Engine.scenes.Clear();
        Engine.scenes.Add(("main", Menu));
        Engine.scenes.Add(("game", Game));
        // Each of the ten prefabs is tagged parentline and has two children, line and diamond,
        // each tagged with its own name; Hit and CannonMovment tell them apart by these tags.
        foreach (var name in new[] { "a", "ai", "b", "bi", "c", "ci", "d", "di", "e", "ei" })
        {
            var prefab = new GameObject(name) { tag = "parentline" };
            prefab.AddComponent<LineController>();
            foreach (var part in new[] { "line", "diamond" })
                Child(part, prefab.transform, typeof(MeshRenderer), typeof(Collider)).tag = part;
            // A prefab is taken out of the object list, so nothing finds or updates it until it is
            // cloned.
            Engine.AddPrefab(name, prefab);
        }
        // LoadScene builds the menu and runs its Starts; one frame then plays the first Update
        // before any command is read.
        Engine.LoadScene(0);
        Engine.Frame(FrameLength);
    }

    static void Menu()
    {
        var menu = Add<menu_Controller>("menu_Controller");
        menu.ads = Shared();
        menu.audio = menu.gameObject.AddComponent<AudioSource>();
        Wire(menu, null, "Main_Menu", "Hoop_Menu");
        Wire(menu, menu.Main_Menu.transform, "title", "playBtn", "no_ads", "share", "rate", "vol_on", "vol_off");
        Wire(menu, menu.Hoop_Menu.transform, "select", "buy", "back");
        // These are set before the last Wire, which skips fields already set, so soundOn and
        // soundOff stay the vol_on and vol_off objects; the off icon starts hidden.
        menu.soundOn = menu.vol_on.gameObject;
        menu.soundOff = menu.vol_off.gameObject;
        menu.soundOff.SetActive(false);
        Wire(menu);

        // The scroll command sets this x, and Position.hoops keeps the order tiger, zebra, snake,
        // giraffe.
        var carousel = Child("carousel", menu.Hoop_Menu.transform, typeof(RectTransform));
        carousel.transform.localPosition = new Vector3(412, 0);
        var position = carousel.AddComponent<Position>();
        position.hoops = new[] { "tiger", "zebra", "snake", "giraffe" }
            .Select(hoop => (RectTransform)Child(hoop, carousel.transform, typeof(RectTransform)).transform).ToArray();
        position.selectBtn = menu.select.gameObject;
        position.unlockBtn = menu.buy.gameObject;
        Add<Hoop_Selection>("Hoop_Selection");

        // These are set by hand because Wire fills only objects, components and audio clips.
        var store = Add<UnityIAP>("UnityIAP");
        store.removeAds = "remove_ads";
        store.buyCoins100 = "coins_100";
        Wire(Add<UIManager>("UIManager"));
    }

    static void Game()
    {
        var game = Add<Game_Manager>("Game_Manager");
        game.audioSource = game.gameObject.AddComponent<AudioSource>();
        game.hoop = Add<CannonMovment>("hoop").gameObject;
        // The child names match those that CannonMovment.Start compares with the saved selected
        // pref.
        foreach (var skin in new[] { "Tiger", "Zebra", "Snake", "Giraffe" }) Child(skin, game.hoop.transform);
        game.lineGen = Add<LineGenerator>("lineGen").gameObject;
        Wire(game, null, "revivalAds", "scoreText");
        Wire(game, game.revivalAds.transform, "loader");
        Wire(game, game.scoreText.transform, "_scoreText");
        Wire(game);
        // The clone is made during the build, so its LineController's Start runs in this same
        // LoadScene, after the hoop and lineGen fields above are set.
        Object.Instantiate(Resources.Load("d") as GameObject, new Vector3(0, 0, 41.962f), Quaternion.Euler(0, -90, 0));
        Shared();
    }

    static AdsManager Shared()
    {
        Wire(Add<unityads>("unityads"));
        var navigator = Add<Navigator>("Navigator");
        navigator.gameObject.AddComponent<AudioSource>();
        navigator.audio = new AudioClip("click");
        navigator.androidPath = "market://details?id=APP_ID_PLACEHOLDER";
        navigator.iOsPath = "itms-apps://itunes.apple.com/app/idAPP_ID_PLACEHOLDER";
        return Add<AdsManager>("AdsManager");
    }

    static GameObject Child(string name, Transform parent, params Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.parent = parent;
        return child;
    }

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>Sets each unset public field (all, or the named ones) to a new object named after it, under parent.</summary>
    static void Wire(object target, Transform parent = null, params string[] names)
    {
        // Only public instance fields are filled, and a field that already holds a value is kept,
        // so repeated Wire calls never replace an earlier object.
        foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = field.FieldType;
            if (field.GetValue(target) != null || names.Length > 0 && !names.Contains(field.Name)) continue;
            // A GameObject field gets a child named after the field, an AudioClip field gets a
            // clip of that name, and a Component field gets a child carrying that component type;
            // fields of any other type stay unset.
            if (type == typeof(GameObject)) field.SetValue(target, Child(field.Name, parent));
            else if (type == typeof(AudioClip)) field.SetValue(target, new AudioClip(field.Name));
            else if (typeof(Component).IsAssignableFrom(type)) field.SetValue(target, Child(field.Name, parent).AddComponent(type));
        }
    }

    /// <summary>
    /// At least one frame is played, even for 0 seconds: 0.01 s rounds 0.6 up to 1. The loop stops
    /// early once Engine.quit is set.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds / FrameLength)); i > 0 && !Engine.quit; i--) Engine.Frame(FrameLength);
    }

    /// <summary>Plays one typed command.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // This is the optional number of seconds for press; without it the key is held for 0
        // seconds, which is still one frame.
        float Number() => words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0;
        try
        {
            switch (words[0])
            {
                case "wait": Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "press":
                    // Key names ignore case. GetKeyDown sees the key only in the first of the
                    // frames it is held.
                    var key = Enum.Parse<KeyCode>(words[1], true);
                    Engine.keys.Add(key);
                    Frames(Number());
                    Engine.keys.Remove(key);
                    break;
                case "click": Click(words[1].Split('.')); break;
                case "hit": Hit(words[1]); break;
                case "scroll":
                    var carousel = Object.FindObjectOfType<Position>();
                    if (carousel == null) { Console.WriteLine("No carousel in sight"); break; }
                    carousel.GetComponent<RectTransform>().localPosition.x = float.Parse(words[1], CultureInfo.InvariantCulture);
                    Frames(0);
                    break;
                // Only on or off match here; another word gives Unknown command, and a missing
                // word gives Cannot read.
                case "net" when words[1] is "on" or "off":
                    Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    break;
                case "show": Show(); break;
                case "prefs":
                    foreach (var pref in Engine.prefs) Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
        {
            // A bad number, an unknown key name or a missing word is reported and skipped; any
            // other exception ends the program.
            Console.WriteLine("Cannot read: " + line);
        }
    }

    static void Click(string[] what)
    {
        // The type is found by its full name in Game_Manager's assembly, and the target is its
        // first instance on an active object.
        var type = typeof(Game_Manager).Assembly.GetType(what[0]);
        var target = type == null ? null : Object.FindObjectOfType(type);
        var method = type?.GetMethod(what[1], Type.EmptyTypes);
        if (target == null || method == null) { Console.WriteLine("Nothing to click: " + string.Join(".", what)); return; }
        // Without DoNotWrapExceptions, an error in the game's method would arrive wrapped in a
        // TargetInvocationException.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        Frames(0);
    }

    /// <summary>The hoop touches the first active object with the tag, as the physics would.</summary>
    static void Hit(string tag)
    {
        // The first active object with the tag, in creation order, is what the hoop touches, and
        // OnTriggerEnter gets that object's Collider.
        var touched = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
        var hoop = Object.FindObjectOfType<CannonMovment>();
        if (touched == null || hoop == null) { Console.WriteLine("Nothing to hit: " + tag); return; }
        hoop.gameObject.SendMessage("OnTriggerEnter", touched.GetComponent<Collider>());
        Frames(0);
    }

    /// <summary>
    /// Rotation and scale are printed only for rect transforms and for objects with EaseUI, which
    /// turns and scales them.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
        foreach (var transform in Object.FindObjectsOfType<Transform>())
        {
            var text = transform.GetComponent<Text>();
            var image = transform.GetComponent<Image>();
            Console.WriteLine("  " + transform.name
                + (text != null && text.enabled ? " \"" + text.text + "\"" : "")
                + (image != null ? " fill " + image.fillAmount.ToString("F2") : "")
                + " at " + transform.localPosition
                + (transform is RectTransform || transform.GetComponent<EaseUI>() != null ? " turned " + transform.rotation + " scale " + transform.localScale : ""));
        }
    }
}
