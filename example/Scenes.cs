// The start's part of the engine: Unity's scenes are not written, so each scene is built from
// example/scenes/<name>.scene, lines of the .prefab syntax (add/set) with paths from a scene root.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityHost;

public static class Scenes
{
    public static string Folder = Path.Combine(AppContext.BaseDirectory, "scenes");

    // The time server's address that WTime asks (a setting: this machine's time server stand-in).
    public static string TimeUrl;

    // Builds a scene as Unity loads one: every object of the scene exists with its fields set
    // before the first Awake, so the roots stay inactive while the lines are applied.
    public static void Build(string name)
    {
        string file = Path.Combine(Folder, name + ".scene");
        if (!File.Exists(file))
        {
            Debug.Log("no scene " + name);
            return;
        }
        var lines = new List<string>();
        var roots = new List<string>();
        foreach (string raw in File.ReadAllLines(file))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            lines.Add(line);
            string[] words = line.Split(' ');
            string root = words[1].Split('/')[0];
            if (words[0] == "add" && !roots.Contains(root))
            {
                roots.Add(root);
                Engine.Apply(null, "add " + root);
                Engine.Apply(null, "set " + root + " GameObject.active false");
            }
        }
        var named = new List<GameObject>();
        foreach (string root in roots) named.Add(Engine.Find(root));
        foreach (string line in lines)
        {
            Engine.Apply(null, line);
            string[] words = line.Split(' ');
            if (words[0] == "set" && words.Length > 2 && words[2] == "GameObject.active" && !words[1].Contains("/"))
                named[roots.IndexOf(words[1])] = null;
        }
        foreach (GameObject go in named)
        {
            if (go != null) go.SetActive(true);
        }
        if (TimeUrl != null && WTime.instance != null)
        {
            WTime.instance.timeURL = TimeUrl;
        }
    }
}
