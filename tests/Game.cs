// Starts a scene as play does, in this process, and drives it with play's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static Game() => Scenes.Register();

    /// <summary>A fresh start of the scene with its own save folder; what the game prints is kept in Log.</summary>
    public static void Start(string scene, int seed = 1, bool keepSave = false)
    {
        if (!keepSave)
            Environment.SetEnvironmentVariable("GAMES_DATA", Directory.CreateTempSubdirectory("games").FullName);
        Log = new StringWriter();
        Console.SetOut(Log);
        Engine.Clear();
        UnityEngine.Random.InitState(seed);
        Assert.True(Engine.Load(scene));
    }

    public static StringWriter Log;

    /// <summary>Runs play's commands, one a line.</summary>
    public static void Do(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length != 0) Program.Command(w);
        }
    }

    public static T Get<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();
}
