/*
 * Runs the game from standard input. Main picks the save folder, loads content, registers the
 * scenes, loads Persistent and steps once, then reads one command per line until end of input or a
 * quit line. Commands that act on the game are followed by one Engine.Step so their effects land
 * before the next line; errors print with a leading "!" and the loop goes on. Trigger contacts
 * opened by enter are replayed as OnTriggerStay on every frame update until exit, or until either
 * object is gone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the engine's part. It loads the content and the first scene, runs the frames and
/// takes one typed command a line (tap, call, key, enter, exit, wait, show, quit).
/// Usage: dotnet run --project host [-- --save DIR]
/// </summary>
public static class Program
{
    static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();

    public static void Main(string[] args)
    {
        Engine.Reset();
        int save = Array.IndexOf(args, "--save");
        // --save DIR sets the folder; without it, or when --save is the last argument, saves go to
        // a save folder under the current directory.
        Application.persistentDataPath = save >= 0 && save + 1 < args.Length ? args[save + 1] : Path.Combine(Directory.GetCurrentDirectory(), "save");
        Engine.Output = Console.WriteLine;
        // Iterates a copy because Touch removes pairs whose objects were destroyed.
        Engine.FrameUpdate += dt => { foreach (var (a, b) in contacts.ToList()) Touch(a, b, "OnTriggerStay"); };
        Content.Load();
        Scenes.Register();
        Engine.LoadScene("Persistent");
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            // Reflection wraps a called method's exception in TargetInvocationException, so the
            // general handler prints the inner one; ArgumentException marks the host's own usage
            // errors and prints just the message.
            try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (ArgumentException e) { Console.WriteLine("! " + e.Message); }
            catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e)); }
        }
        Engine.Reset();
    }

    /// <summary>
    /// words always has at least one entry because blank lines are skipped; a command missing its
    /// arguments throws IndexOutOfRangeException, which the general handler reports.
    /// </summary>
    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap": Tap(words[1]); Engine.Step(); break;
            case "call": Call(words[1], words.Skip(2).ToArray()); Engine.Step(); break;
            case "key": Engine.TapKey(Enum.Parse<KeyCode>(words[1], true)); Engine.Step(); break;
            case "enter": Contact(words[1], words[2], true); Engine.Step(); break;
            case "exit": Contact(words[1], words[2], false); Engine.Step(); break;
            // Parsed with the invariant culture, so wait 0.5 means half a second on any locale.
            case "wait": Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            default: Console.WriteLine("! commands: tap NAME, call Type.Method [args], key NAME, enter A B, exit A B, wait SECONDS, show, quit"); break;
        }
    }

    /// <summary>Presses the button on that active object, as a player's tap does.</summary>
    static void Tap(string name)
    {
        // GameObject.Find only sees active objects, so a button under a hidden panel cannot be
        // tapped.
        GameObject go = GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
        Button button = go.GetComponent<Button>() ?? throw new ArgumentException(name + " is not a button");
        if (!button.interactable) throw new ArgumentException(name + " is not interactable");
        button.onClick.Invoke();
    }

    /// <summary>What the billing sold is handed out only through the billing's answer.</summary>
    static readonly Type[] billingOnly = { typeof(IAPManager), typeof(InAppResults) };

    /// <summary>Calls a public method on the active component of that game type, as a wired button would.</summary>
    static void Call(string target, string[] args)
    {
        string[] parts = target.Split('.');
        // The first Component type in the game assembly whose simple name matches is used; call
        // MainMenuScript.LoadScene Aquarium splits into type MainMenuScript and method LoadScene.
        Type type = typeof(DataManager).Assembly.GetTypes()
            .FirstOrDefault(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t)) ?? throw new ArgumentException("no game component type " + parts[0]);
        if (billingOnly.Contains(type)) throw new ArgumentException(parts[0] + " hands out only what the billing sold");
        Object component = Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + parts[0]);
        // Overloads are told apart only by parameter count. Each argument is converted with
        // Convert.ChangeType, so a string parameter gets the word as is and a numeric one gets the
        // parsed number.
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length) ?? throw new ArgumentException("no method " + target);
        object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    static void Contact(string first, string second, bool enter)
    {
        GameObject a = GameObject.Find(first) ?? throw new ArgumentException("no active object " + first);
        GameObject b = GameObject.Find(second) ?? throw new ArgumentException("no active object " + second);
        // Keeps at most one entry per ordered pair; enter B A is a separate pair from enter A B.
        contacts.RemoveAll(c => c.a == a && c.b == b);
        if (enter) contacts.Add((a, b));
        Touch(a, b, enter ? "OnTriggerEnter" : "OnTriggerExit");
    }

    static void Touch(GameObject a, GameObject b, string message)
    {
        // Unity's bool conversion is false for destroyed objects, so such pairs are dropped
        // instead of messaged.
        if (!a || !b) { contacts.RemoveAll(c => c.a == a && c.b == b); return; }
        a.SendMessage(message, ColliderOf(b), SendMessageOptions.DontRequireReceiver);
        b.SendMessage(message, ColliderOf(a), SendMessageOptions.DontRequireReceiver);
    }

    static Collider ColliderOf(GameObject go) => go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>();

    static void Show()
    {
        Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        string[] kinds = { "Panel", "Dialog", "Screen", "Popup" };
        var open = Object.FindObjectsOfType<GameObject>().Where(g => kinds.Any(k => g.name.EndsWith(k))).Select(g => g.name);
        Console.WriteLine("open: " + string.Join(", ", open));
        // Newlines become " | " so each text prints on one line, prefixed by its parent's name.
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0))
            Console.WriteLine("  " + text.transform.parent?.name + "/" + text.name + ": " + text.text.Replace("\n", " | "));
    }
}
