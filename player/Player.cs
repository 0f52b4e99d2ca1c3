/*
 * Drives the game from typed text commands. The constructor resets the engine, registers the
 * prefab templates and the scene builders, loads scene 0 and runs a frame; Main then feeds each
 * console line to Execute. Execute parses one command, acts on objects found by name in the active
 * hierarchy as a pointer, key or input field would, then advances one frame. Every pointer action
 * goes through Hover, which keeps the hovered object as shared state: it sends exit events up the
 * old object's parents and enter events up the new one's. Frame watches the engine's scene-load
 * counter to report each new scene and forget the hovered object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: registers the prefab templates and the scene builders, loads
/// scene 0, then runs typed commands, each followed by one frame.
/// </summary>
public class Player
{
    /// <summary>
    /// Receives every report: command errors, engine exceptions, scene loads and show listings.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// The object the pointer is on; Hover sends it exit events before it is replaced, and Frame
    /// clears it when a scene loads.
    /// </summary>
    GameObject hovered;
    /// <summary>
    /// The engine's scene-load count as of the last Frame; a difference means a scene was loaded
    /// since.
    /// </summary>
    int loads;

    public Player(string dataPath, TextWriter output, string prefsFile = null)
    {
        this.output = output;
        // The engine is reset before anything is registered.
        Engine.Reset();
        if (prefsFile != null) PlayerPrefs.KeepIn(prefsFile);
        // Exceptions the engine reports while running scripts are printed rather than stopping the
        // player.
        Engine.OnException = e => output.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Where(e));
        Application.dataPath = dataPath;
        Engine.Build(Prefabs.Register);
        Scenes.Register();
        // The load comes after both registrations.
        SceneManager.LoadScene(0);
        // loads is still 0 here, so this first load gets the single frame only.
        Frame();
    }

    static string Where(Exception e)
    {
        // Takes the first stack line containing " in ", if any, and shows it in parentheses after
        // the message; with no such line nothing is added.
        var line = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? "";
        return line.Length > 0 ? " (" + line.Trim() + ")" : "";
    }

    public static void Main()
    {
        // PlayerPrefs are kept in a file next to the executable.
        var player = new Player(AppContext.BaseDirectory, Console.Out, Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Console.Out.WriteLine("Player started: scene 0 " + SceneManager.GetActiveScene().name + ". Type 'help' for the commands.");
        string line;
        // Stops at end of input or once a script requests quitting.
        while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
            player.Execute(line);
        if (Engine.QuitRequested) Console.Out.WriteLine("Application.Quit: the player ends.");
    }

    void Frame()
    {
        Engine.Frame();
        if (Engine.SceneLoads != loads)
        {
            // A freshly loaded scene runs its first frame (Start, Update) before the next command.
            if (loads > 0) Engine.Frame();
            loads = Engine.SceneLoads;
            var now = SceneManager.GetActiveScene().buildIndex;
            // The old hovered object belongs to the previous scene; clearing it keeps the next
            // Hover from sending exit events to it.
            hovered = null;
            output.WriteLine("scene " + now + " " + SceneManager.GetActiveScene().name + " loaded");
        }
    }

    /// <summary>Runs one command line, then one frame.</summary>
    public void Execute(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped without running a frame.
        if (line.Length == 0 || line.StartsWith("#")) return;
        try { Run(line); }
        catch (Exception e) when (e is PlayerError || e is FormatException)
        {
            // Only these two exception types are caught and printed; any other exception leaves
            // Execute.
            output.WriteLine(e.Message);
        }
        // No frame runs after a quit request.
        if (!Engine.QuitRequested) Frame();
    }

    class PlayerError : Exception { public PlayerError(string m) : base(m) { } }

    void Run(string line)
    {
        // Only the first space splits; rest keeps its inner spaces for names and text.
        var parts = line.Split(new[] { ' ' }, 2);
        string cmd = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (cmd)
        {
            case "help": output.WriteLine(Help); break;
            case "load": SceneManager.LoadScene(Int(rest)); break;
            case "show": Show(rest.Length > 0 ? Find(rest) : null); break;
            case "click": Click(Find(rest), PointerEventData.InputButton.Left); break;
            case "rclick": Click(Find(rest), PointerEventData.InputButton.Right); break;
            case "hover": Hover(Find(rest)); break;
            case "leave": Hover(null); break;
            case "drag":
                {
                    var item = Name(rest, out var target);
                    if (target.Length == 0) throw new PlayerError("missing argument; type 'help'");
                    Drag(Find(item), Find(target));
                    break;
                }
            case "type":
                {
                    var name = Name(rest, out var text);
                    Type(Find(name), text);
                    break;
                }
            case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
            // Hover(null) sends exit events to the hovered object, so a raw mouse move leaves no
            // UI object pointed at.
            case "mouse": Hover(null); Input.mousePosition = new Vector3(Float(Arg(args, 0)), Float(Arg(args, 1)), 0); break;
            case "point": Point(Find(rest)); break;
            case "press": Input.Press(rest == "1" ? 1 : 0); break;
            case "release": Input.Release(rest == "1" ? 1 : 0); break;
            case "scroll": Input.Scroll(Float(rest)); break;
            case "wait":
                // Runs round(seconds × 60) − 1 frames, since Execute adds one more: "wait 0.5"
                // gives 29 here plus 1 = 30 frames. "wait 0" still gets Execute's one frame.
                for (int i = 1; i < Mathf.RoundToInt(Float(rest) * 60f) && !Engine.QuitRequested; i++) Frame();
                break;
            case "repeat":
                {
                    var words = rest.Split(new[] { ' ' }, 2);
                    // Commands are separated by semicolons; empty pieces are dropped.
                    var commands = (words.Length > 1 ? words[1] : "").Split(';').Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
                    for (int i = 0; i < Int(words[0]) && !Engine.QuitRequested; i++)
                        for (int j = 0; j < commands.Count && !Engine.QuitRequested; j++)
                        {
                            // Errors inside a command propagate and abort the whole repeat.
                            Run(commands[j]);
                            // A frame follows every command but the very last, which gets
                            // Execute's frame: "repeat 2 a; b" runs a, frame, b, frame, a, frame,
                            // b, then one more frame.
                            if (j < commands.Count - 1 || i < Int(words[0]) - 1) Frame();
                        }
                    break;
                }
            default: throw new PlayerError("unknown command '" + cmd + "'; type 'help'");
        }
    }

    const string Help = @"help                       list the commands
load N                     load scene N
show [NAME]                print the active objects (under NAME)
click NAME                 pointer enter + click on a UI object
rclick NAME                the same with the right button
hover NAME / leave NAME    pointer enter / exit
drag NAME TARGET           drag NAME and drop it on TARGET
type NAME TEXT             set an InputField's text and end the edit
key KEYCODE                that key is down for one frame
mouse X Y / point NAME     move the mouse to screen X Y / to where object NAME is on screen
press [1] / release [1]    mouse button 0 (or 1) down / up; held in between
scroll D                   mouse wheel D for one frame
wait SECONDS               run frames
repeat N CMD; CMD; ...     run the commands N times
NAME is an object's name, Parent/Child to tell same-named objects apart, NAME#2 for the second match;
in double quotes (""PanResultList/Godly Steam"") when it holds spaces.";

    static string Arg(string[] args, int i)
    {
        // Raised as PlayerError so Execute prints it instead of failing.
        if (i >= args.Length) throw new PlayerError("missing argument; type 'help'");
        return args[i];
    }
    /// <summary>The first name of <paramref name="s"/>, in double quotes or up to a space, and what follows it.</summary>
    static string Name(string s, out string rest)
    {
        // Example: "\"A B\" C" ends at index 4, giving name "A B" and rest "C"; "A C D" gives "A"
        // and "C D". An unclosed quote takes the whole string as the name.
        int end = s.StartsWith("\"") ? s.IndexOf('"', 1) : s.IndexOf(' ');
        if (end < 0) end = s.Length;
        rest = s.Substring(Math.Min(s.Length, end + 1)).Trim();
        return s.Substring(0, end).Trim('"');
    }
    /// <summary>
    /// Invariant culture makes "0.5" parse the same everywhere; bad text throws FormatException,
    /// which Execute prints.
    /// </summary>
    static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
    static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // ---- finding objects ----

    static IEnumerable<GameObject> Active()
    {
        // Walks from every root transform, in the order FindObjectsOfType returns them.
        var roots = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
        foreach (var root in roots)
            foreach (var go in Tree(root)) yield return go;
    }
    static IEnumerable<GameObject> Tree(GameObject go)
    {
        // An inactive object hides its whole subtree; the walk is depth-first, parents before
        // children.
        if (!go.activeInHierarchy) yield break;
        yield return go;
        foreach (Transform child in go.transform)
            foreach (var x in Tree(child.gameObject)) yield return x;
    }

    /// <summary>The active object called NAME, Parent/Child, or NAME#k for the k-th match.</summary>
    public static GameObject Find(string name)
    {
        name = name.Trim('"');
        int index = 1, hash = name.LastIndexOf('#');
        // "Button#2" means the second match. A # at position 0 or a non-number suffix stays part
        // of the name, and index is reset because a failed TryParse sets it to 0.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
        else index = 1;
        var path = name.Split('/');
        // The path is matched from its last segment upward, so "Parent/Child" finds any Child
        // whose parent is named Parent, at any depth.
        var matches = Active().Where(go => Matches(go.transform, path, path.Length - 1)).Skip(index - 1);
        var found = matches.FirstOrDefault();
        if (found == null) throw new PlayerError("no active object named '" + name + "'" + (index > 1 ? " #" + index : ""));
        return found;
    }
    static bool Matches(Transform t, string[] path, int i)
    {
        // Running out of parents before the path is used up fails the match.
        if (t == null || t.name != path[i]) return false;
        return i == 0 || Matches(t.parent, path, i - 1);
    }

    // ---- pointer ----

    static List<T> Handlers<T>(GameObject go) where T : class
    {
        // Collects every component on this object that implements the handler interface.
        return go.GetComponents<Component>().OfType<T>().ToList();
    }
    /// <summary>The handlers of the object, else of its nearest ancestor that has some, as Unity's event system bubbles.</summary>
    static List<T> Bubbled<T>(GameObject go) where T : class
    {
        for (var t = go.transform; t != null; t = t.parent)
        {
            var list = Handlers<T>(t.gameObject);
            if (list.Count > 0) return list;
        }
        return new List<T>();
    }

    PointerEventData Data(PointerEventData.InputButton button = PointerEventData.InputButton.Left)
    {
        // The event carries the mouse position at the moment it is made.
        return new PointerEventData(EventSystem.current) { button = button, position = Input.mousePosition };
    }

    static Vector3 ScreenPoint(GameObject go)
    {
        // A UI object's position is already in screen pixels; a 3D object is projected through the
        // main camera, or is (0, 0) without one.
        if (go.transform is RectTransform) return go.transform.position;
        return Camera.main != null ? Camera.main.WorldToScreenPoint(go.transform.position) : Vector3.zero;
    }

    void Hover(GameObject go)
    {
        // Hovering the same object again sends no events.
        if (go == hovered) return;
        if (hovered != null)
            for (var t = hovered.transform; t != null; t = t.parent)
                foreach (var h in Handlers<IPointerExitHandler>(t.gameObject)) h.OnPointerExit(Data());
        hovered = go;
        if (EventSystem.current != null) EventSystem.current.pointerOverObject = go;
        if (go == null) return;
        var p = ScreenPoint(go);
        // The mouse is moved onto the object before the enter events, so their data holds its
        // screen point.
        Input.mousePosition = new Vector3(p.x, p.y, 0);
        for (var t = go.transform; t != null; t = t.parent)
            foreach (var h in Handlers<IPointerEnterHandler>(t.gameObject)) h.OnPointerEnter(Data());
    }

    void Point(GameObject go)
    {
        // UI objects are hovered; a 3D object only gets the mouse moved to its projected point,
        // with no enter events.
        if (go.transform is RectTransform) { Hover(go); return; }
        Hover(null);
        var p = ScreenPoint(go);
        Input.mousePosition = new Vector3(p.x, p.y, 0);
    }

    void Click(GameObject go, PointerEventData.InputButton button)
    {
        Hover(go);
        // Only click handlers are called, on the first object up the chain that has any; no press
        // or release events are sent.
        foreach (var h in Bubbled<IPointerClickHandler>(go)) h.OnPointerClick(Data(button));
    }

    void Drag(GameObject item, GameObject target)
    {
        Hover(item);
        // One event object is shared by all four steps; its position stays where the item was.
        var data = Data();
        data.pointerDrag = item;
        foreach (var h in Bubbled<IBeginDragHandler>(item)) h.OnBeginDrag(data);
        // Hovering the target moves the pointer there and sends exit to the item's chain and enter
        // to the target's.
        Hover(target);
        foreach (var h in Bubbled<IDragHandler>(item)) h.OnDrag(data);
        foreach (var h in Bubbled<IDropHandler>(target)) h.OnDrop(data);
        foreach (var h in Bubbled<IEndDragHandler>(item)) h.OnEndDrag(data);
    }

    void Type(GameObject go, string text)
    {
        // The InputField must be on the named object itself, not on a child.
        var field = go.GetComponent<InputField>();
        if (field == null) throw new PlayerError("'" + go.name + "' has no InputField");
        Hover(go);
        field.ActivateInputField();
        // The text is set between activation and deactivation, as a user's edit would be.
        field.text = text;
        field.DeactivateInputField();
    }

    // ---- show ----

    void Show(GameObject under)
    {
        var cursor = UnityEngine.Cursor.current;
        output.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name
            + ", cursor " + (cursor == null ? "default" : cursor.name) + (UnityEngine.Cursor.visible ? "" : " (hidden)")
            + ", pointer on " + (hovered == null ? "nothing" : hovered.name));
        if (under != null) ShowTree(under, 0);
        else
            foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                ShowTree(root.gameObject, 0);
    }

    void ShowTree(GameObject go, int depth)
    {
        // Inactive objects and all their children are left out of the listing.
        if (!go.activeInHierarchy) return;
        // Each depth level indents two spaces.
        output.WriteLine(new string(' ', depth * 2) + Describe(go));
        foreach (Transform child in go.transform) ShowTree(child.gameObject, depth + 1);
    }

    static string Describe(GameObject go)
    {
        // Only values that differ from a default are appended, so a plain object prints just its
        // name and position.
        var s = new StringBuilder(go.name);
        if (go.tag != "Untagged") s.Append(" [" + go.tag + "]");
        var field = go.GetComponent<InputField>();
        var text = go.GetComponent<Text>();
        // An InputField's text is shown in place of its Text component's.
        if (field != null) s.Append(" input=\"" + field.text + "\"");
        else if (text != null) s.Append(" \"" + text.text + "\"");
        if (text != null && text.font != null && text.font.name != "NormalFont") s.Append(" font " + text.font.name);
        var post = go.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
        if (post != null && post.profile != null && post.profile.name != "MenuProfile") s.Append(" profile " + post.profile.name);
        var graphic = go.GetComponent<Graphic>();
        if (graphic != null && graphic.color != Color.white) s.Append(" colour " + graphic.color);
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) s.Append(toggle.isOn ? " on" : " off");
        var selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) s.Append(" (not interactable)");
        var ps = go.GetComponent<ParticleSystem>();
        if (ps != null) s.Append(" particles " + ps.main.startColor.color + (ps.isPlaying ? " playing" : ""));
        // Lists each playing AudioSource as its clip name and volume to two decimals, e.g. "Theme
        // 0.5".
        var sounds = go.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##}", a.clip.name, a.volume));
        if (sounds.Any()) s.Append(" playing: " + string.Join(", ", sounds));
        var p = go.transform.localPosition;
        // Position is always printed, local to the parent, with up to two decimals.
        s.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        var r = go.transform.localEulerAngles;
        if (r != Vector3.zero) s.Append(string.Format(CultureInfo.InvariantCulture, " rotation ({0:0.##}, {1:0.##}, {2:0.##})", r.x, r.y, r.z));
        var k = go.transform.localScale;
        if (k != Vector3.one) s.Append(string.Format(CultureInfo.InvariantCulture, " scale ({0:0.###}, {1:0.###}, {2:0.###})", k.x, k.y, k.z));
        return s.ToString();
    }
}
