// The start's part of the engine: Unity's scenes are not written, so each scene is built from
// example/scenes/<name>.scene, lines of the .prefab syntax (add/set) with paths from a scene root.
using System;
using System.IO;
using UnityEngine;
using UnityHost;

public static class Scenes
{
    public static string Folder = Path.Combine(AppContext.BaseDirectory, "scenes");

    // The time server's address that WTime asks (a setting: this machine's time server stand-in).
    public static string TimeUrl;

    // The engine wakes the scene's objects once every line is applied, as Unity loads a scene.
    public static void Build(string name)
    {
        string file = Path.Combine(Folder, name + ".scene");
        if (!File.Exists(file))
        {
            Debug.Log("no scene " + name);
            return;
        }
        Debug.Log("scene " + name);
        // WTime is made here with the address set, before GameManager.Awake asks for it and before its Start asks the time.
        if (TimeUrl != null)
        {
            WTime.GetInstance().timeURL = TimeUrl;
        }
        foreach (string line in File.ReadAllLines(file))
        {
            Engine.Apply(null, line);
        }
    }
}
