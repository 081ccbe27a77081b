// The tests' way into the game: a fresh engine and data folder, then the start the example makes
// (boot → login → tap start → loading → main).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    public static string DataFolder;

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

    // Unity starts each run with the game's static references empty; a test run keeps one process,
    // so the references to objects, the callbacks and the GetInstance<T>/SingletonMono<T> singletons are emptied here.
    static void ClearStatics()
    {
        Assembly game = typeof(GameManager).Assembly;
        foreach (Type type in game.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            Clear(type);
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                Clear(typeof(GetInstance<>).MakeGenericType(type));
            for (Type b = type.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && !b.ContainsGenericParameters) Clear(b);
        }
    }

    static void Clear(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (f.IsLiteral || f.IsInitOnly) continue;
            Type t = f.FieldType;
            if (typeof(UnityEngine.Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || (t.IsClass && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(GetInstance<>)))
                f.SetValue(null, null);
        }
    }
}
