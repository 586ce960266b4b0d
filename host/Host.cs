// The start: plays the part of the Unity player and of the scene files, and takes a person's input from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Marks a method that builds the scene of that name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
    /// <summary>
    /// Start pairs this name with a call to the marked method in Player.scenes; the method is
    /// invoked with no arguments, so a scene method must take none.
    /// </summary>
    public readonly string name;
    public SceneAttribute(string name) { this.name = name; }
}

/// <summary>Marks a method that runs an input command: the method takes the rest of the line.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class CommandAttribute : Attribute
{
    /// <summary>
    /// The first word of an input line; Do looks it up in commands, and the marked method receives
    /// everything after that word as one string.
    /// </summary>
    public readonly string name;
    public CommandAttribute(string name) { this.name = name; }
}

public static partial class Host
{
    /// <summary>
    /// Filled only by Start, so before Start runs Do reports every line as an unknown command.
    /// </summary>
    static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>();
    /// <summary>Start options: "blackjack" builds the Splash scene of the BlackJack app (Blackjack_Splash).</summary>
    public static readonly HashSet<string> options = new HashSet<string>();

    /// <summary>
    /// The process arguments become the start options; reading stops at the end of input or once
    /// Player.quit is set, which is checked before each read.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Player.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Loads the first scene, Splash, as the player would.</summary>
    public static void Start(params string[] args)
    {
        // Everything Start fills is cleared first, so calling it again rebuilds the scene list
        // instead of appending a second copy of each entry.
        Player.Reset();
        options.Clear();
        options.UnionWith(args);
        Player.scenes.Clear();
        commands.Clear();
        // Only Host's own static methods are scanned; Host is partial, so the methods from every
        // Host file count. Unmarked overloads such as the table Key helper are passed over.
        foreach (MethodInfo m in typeof(Host).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            SceneAttribute scene = m.GetCustomAttribute<SceneAttribute>();
            // Each foreach iteration has its own m, so every lambda calls its own scene method.
            if (scene != null) Player.scenes.Add((scene.name, () => m.Invoke(null, null)));
            CommandAttribute command = m.GetCustomAttribute<CommandAttribute>();
            // If a command name repeats, the method the scan reaches last is kept.
            if (command != null) commands[command.name] = m;
        }
        // Splash is loaded, then one frame runs with the same 1/30 second step that Do uses after
        // each command.
        Player.LoadNow("Splash");
        Player.Frame(1f / 30f);
    }

    /// <summary>Runs one input line, then one frame.</summary>
    public static void Do(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        int space = line.IndexOf(' ');
        string name = space < 0 ? line : line.Substring(0, space);
        // Example: "type Canvas/Name  Bob " gives the name "type" and the rest "Canvas/Name  Bob",
        // which Split turns into the path "Canvas/Name" and the text "Bob".
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        if (!commands.TryGetValue(name, out MethodInfo m)) { Console.WriteLine("unknown command: " + name); return; }
        // An exception thrown inside the command arrives wrapped by Invoke; only its inner message
        // is printed, and the frame below still runs.
        try { m.Invoke(null, new object[] { rest }); }
        catch (TargetInvocationException e) { Console.WriteLine("error: " + e.InnerException.Message); }
        if (!Player.quit) Player.Frame(1f / 30f);
    }

    /// <summary>
    /// With no space, the whole string comes back with an empty rest: "1.5 2" gives ("1.5", "2")
    /// and "7" gives ("7", "").
    /// </summary>
    static (string first, string rest) Split(string args)
    {
        int space = args.IndexOf(' ');
        return space < 0 ? (args, "") : (args.Substring(0, space), args.Substring(space + 1).Trim());
    }

    /// <summary>The active object at a hierarchy path, or an error.</summary>
    public static GameObject At(string path)
    {
        // GameObject.Find returns only active objects, so a hidden panel is reported as missing.
        GameObject go = GameObject.Find(path);
        if (go == null) throw new ArgumentException("no active object at " + path);
        return go;
    }

    [Command("click")]
    static void Click(string path)
    {
        GameObject go = At(path);
        PointerEventData data = new PointerEventData { pointerPress = go };
        IPointerClickHandler[] handlers = go.GetComponents<IPointerClickHandler>();
        if (handlers.Length == 0) throw new ArgumentException(path + " takes no click");
        foreach (IPointerClickHandler h in handlers)
            if (!(h is Behaviour b) || b.isActiveAndEnabled) h.OnPointerClick(data);
    }

    [Command("type")]
    static void Type(string args)
    {
        var (path, text) = Split(args);
        At(path).GetComponent<InputField>().text = text;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse as half a second whatever the machine's locale; Do
    /// then adds its usual frame.
    /// </summary>
    [Command("wait")]
    static void Wait(string seconds) => Player.Run(float.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture));

    [Command("quit")]
    static void Quit(string args) => Application.Quit();

    [Command("show")]
    static void Show(string path)
    {
        // With no path, every active root object is printed except those that Player.IsKept
        // reports.
        IEnumerable<GameObject> tops = path.Length == 0 ? Player.AllGameObjects().Where(g => g.transform.parent == null && g.activeSelf && !Player.IsKept(g)) : new[] { At(path) };
        foreach (GameObject go in tops) Print(go, 0);
    }

    /// <summary>One line an active object: its name and what it shows.</summary>
    public static string Describe(GameObject go)
    {
        List<string> parts = new List<string> { go.name };
        Text text = go.GetComponent<Text>();
        // Example: a blink image from the timed Baccarat scene prints as "Blink <blink>". A Text
        // is quoted only while it is enabled, and an input field's text goes in brackets.
        if (text != null && text.enabled) parts.Add("\"" + text.text + "\"");
        InputField field = go.GetComponent<InputField>();
        if (field != null) parts.Add("[" + field.text + "]");
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) parts.Add("<" + image.sprite.name + ">");
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) parts.Add(toggle.isOn ? "(on)" : "(off)");
        Selectable selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) parts.Add("(disabled)");
        return string.Join(" ", parts);
    }

    static void Print(GameObject go, int depth)
    {
        // A hidden object hides its whole subtree, and each level is indented by two spaces.
        if (!go.activeSelf) return;
        Console.WriteLine(new string(' ', depth * 2) + Describe(go));
        foreach (Transform child in go.transform) Print(child.gameObject, depth + 1);
    }
}
