using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is one for the whole process: the tests play one scene at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Loads the example's scene and runs its first frame, in which every script starts
    public static void Load()
    {
        Scene.Load();
        Engine.Frame();
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // What the scene logs while it plays
    public static string Logs(Action play)
    {
        StringWriter logs = new StringWriter();
        TextWriter output = Console.Out;
        Console.SetOut(logs);
        // The finally restores the console even when an assertion inside play throws; otherwise
        // every later test would log into this writer.
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(output);
        }
        return logs.ToString();
    }
}
