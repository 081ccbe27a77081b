// The start: does the engine's part (Unity's player) and no more. It sets the data folder and the time
// server's address, loads the first scene, then runs frames and reads typed commands from standard input.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// Runs the game from a script of text commands. Main sets the paths and the scene builder, then
/// feeds each input line to Run, whose handlers find objects by path through Find and print their
/// state through Show, Members and Value.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // The flag wins over the environment variable, which wins over a "data" folder under the
        // current directory. CreateDirectory leaves an existing folder as it is, and the path
        // becomes persistentDataPath before any scene loads.
        string data = Setting(args, "--data", "CATGAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        // Scenes.TimeUrl must be set before LoadScene, because Scenes.Build copies it into WTime
        // while building the scene. When no address is given, the local TimeServer is started and
        // the string it returns is used; it is stopped after the command loop.
        Scenes.TimeUrl = Setting(args, "--time-url", "CATGAME_TIME_URL") ?? TimeServer.Start();
        Engine.SceneBuilder = Scenes.Build;
        Engine.Reset();
        Engine.LoadScene("boot");
        Engine.Step(2);

        string line;
        // The loop ends at end of input, on "quit" (Run returns false), or when the engine
        // requests quit.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped without echo, so Run always gets
            // at least one word.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                if (!Run(line)) break;
            }
            catch (Exception e)
            {
                // A failing command (unknown path, bad number, missing word) prints its message,
                // and the loop goes on with the next line.
                Console.WriteLine("error: " + e.Message);
            }
            // Checked after every command, including one that failed.
            if (Engine.QuitRequested) break;
        }
        TimeServer.Stop();
        return 0;
    }

    /// <summary>
    /// Returns the word after the flag, else the environment variable, else null so that the
    /// caller's ?? default applies; an empty variable counts as unset. Example: args ["--data"] has
    /// no word after the flag (0 + 1 is not below 1), so the variable is read instead.
    /// </summary>
    static string Setting(string[] args, string flag, string env)
    {
        int i = Array.IndexOf(args, flag);
        if (i >= 0 && i + 1 < args.Length) return args[i + 1];
        string value = Environment.GetEnvironmentVariable(env);
        return string.IsNullOrEmpty(value) ? null : value;
    }

    static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        // Turns a missing object into an exception that Main prints as "error: no object <path>".
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    // One typed command; false ends the start.
    static bool Run(string line)
    {
        // Runs of spaces count as one separator, so "tap  Cat" gives ["tap", "Cat"]; words beyond
        // those a command reads are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "tap":
                // A third word makes it a tap at an offset from the object instead of on the
                // object itself.
                if (words.Length > 2) TapBeside(Find(words[1]), words[2]); else Engine.Tap(Find(words[1]));
                break;
            case "drag": Engine.Drag(Find(words[1]), Find(words[2])); break;
            // The key name must match a KeyCode member exactly, and the duration is parsed with
            // the invariant culture, so "0.5" reads the same in any locale.
            case "key": Engine.Key(Enum.Parse<KeyCode>(words[1]), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "wait": Engine.Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": Show(words.Length > 1 ? Find(words[1]) : null); break;
            case "add":
            // "add" and "set" lines go whole to Engine.Apply, the same call Scenes.Build makes for
            // each scene-file line.
            case "set": Engine.Apply(null, line); break;
            case "quit": return false;
            // Unknown words print the command list and keep the loop going.
            default: Console.WriteLine("commands: tap, drag, key, wait, show, add, set, quit"); break;
        }
        return true;
    }

    // A tap on the object at an offset "x,y,z" from its centre (a spot on a wide floor).
    static void TapBeside(GameObject go, string offset)
    {
        // Example: an object at (2, 0, 0) with offset "1,-0.5" is tapped at (3, -0.5, 0). z
        // defaults to 0, and fewer than two numbers throws, which Main reports.
        float[] f = offset.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        Engine.TapAt(go, go.transform.position + new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0));
    }

    // Without a path: the scene's root objects. With one: its active state, components with their public fields, Text, children.
    static void Show(GameObject go)
    {
        if (go == null)
        {
            foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
                Console.WriteLine(root.name);
            return;
        }
        // activeSelf and activeInHierarchy differ when the object itself is on but a parent is
        // off.
        Console.WriteLine(go.name + " active=" + go.activeSelf + " inHierarchy=" + go.activeInHierarchy + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles);
        foreach (Component c in go.GetComponents<Component>())
        {
            Type type = c.GetType();
            string fields = string.Join(", ", Members(type).Select(m => m.Name + "=" + Value(c, m)));
            Console.WriteLine("  " + type.Name + (fields.Length > 0 ? ": " + fields : ""));
            // Text and RectTransform are engine types, so Members lists none of their values;
            // their text and size are printed here instead.
            if (c is Text text) Console.WriteLine("    text: " + text.text);
            if (c is RectTransform rect) Console.WriteLine("    sizeDelta: " + rect.sizeDelta);
        }
        // Enumerating a Transform yields only its direct children.
        foreach (Transform child in go.transform)
            Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
    }

    // The component's own public fields and readable properties, up to the engine's types.
    static MemberInfo[] Members(Type type)
    {
        var list = new System.Collections.Generic.List<MemberInfo>();
        // Walks from the component's type up its base types and stops at the first type whose
        // namespace starts with "UnityEngine"; types without a namespace count. Example: AI stops
        // at MonoBehaviour, giving allNeeds, mainState, subState and curOPName. Avatar goes on
        // through AvatarBase and Entity, so it also lists databaseID and OBJ.
        for (Type t = type; t != null && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")); t = t.BaseType)
        {
            // DeclaredOnly on each level keeps an inherited member from being listed twice.
            list.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // Indexers and write-only properties are left out, as they cannot be read without
            // arguments.
            list.AddRange(t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.CanRead && p.GetIndexParameters().Length == 0));
        }
        return list.ToArray();
    }

    static string Value(Component c, MemberInfo m)
    {
        object v;
        // A getter that throws shows as "?" instead of ending the show command.
        try { v = m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c); }
        catch (Exception) { return "?"; }
        // Engine objects are tested first, because a destroyed one compares equal to null while
        // the reference is not null; live ones print their name.
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v == null) return "null";
        if (v is string s) return s;
        // Collections print only their count, so allNeeds holding two needs prints "[2]". The next
        // check covers other types with an int Count property.
        if (v is ICollection col) return "[" + col.Count + "]";
        if (v.GetType().GetProperty("Count")?.GetValue(v) is int count) return "[" + count + "]";
        return v.ToString();
    }
}
