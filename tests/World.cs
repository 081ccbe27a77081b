// The tests' way into the game: a fresh engine and data folder, then the start the example makes
// (boot → login → tap start → loading → main).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    public static string DataFolder;

    // The time server stand-in and WWW's requests run on the thread pool, which grows slowly while tests keep the CPU busy.
    static World() { System.Threading.ThreadPool.SetMinThreads(32, 32); }

    // A new machine: empty data folder, no objects, no leftovers of the last test in the game's statics.
    public static void Reset()
    {
        DataFolder = Path.Combine(Path.GetTempPath(), "catgame-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataFolder);
        Restart();
    }

    // The same machine started again: the data folder stays, everything in memory goes.
    public static void Restart()
    {
        Application.persistentDataPath = DataFolder;
        Scenes.TimeUrl = TimeServer.Start();
        Engine.SceneBuilder = Scenes.Build;
        Engine.Reset();
        KBEngine.Event.clear();
        AndroidBridge.AnswerPaid = false;
        ADManager.MakeReady(false, false);
        ClearStatics();
    }

    // The start flow up to the cat in its room; returns the player's avatar.
    public static Avatar StartGame()
    {
        Engine.LoadScene("boot");
        Engine.Step(3);
        Engine.Tap(Engine.Find("Canvas/startBtn"));
        Engine.Wait(3f);
        Engine.Step(3);
        Assert.NotNull(Map_xinshoucun_Manager.instance);
        return (Avatar)GameManager.entityManager.Player;
    }

    // Unity starts each run with fresh statics; a test run keeps one process, so the game's static fields
    // (the GetInstance<T>/SingletonMono<T> singletons too) go back to the values they had before the first test.
    static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

    [ModuleInitializer]
    internal static void KeepFirstValues()
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters || IsEngine(type)) continue;
            Keep(type);
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                Keep(typeof(GetInstance<>).MakeGenericType(type));
            for (Type b = type.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && !b.ContainsGenericParameters && !IsEngine(b)) Keep(b);
        }
    }

    static bool IsEngine(Type type)
    {
        string ns = type.Namespace ?? "";
        return ns.StartsWith("UnityEngine") || ns.StartsWith("UnityHost") || ns.StartsWith("DG.") || ns.StartsWith("Mono.");
    }

    static void Keep(Type type)
    {
        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
    }

    static void ClearStatics()
    {
        foreach (var first in firstValues)
        {
            object value = first.Value;
            if (value is ICollection c && c.Count == 0 && !(value is Array)) value = Activator.CreateInstance(value.GetType());
            first.Key.SetValue(null, value);
        }
    }
}
