using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in fresh folders, and keeps what it logs.
/// </summary>
static class Play
{
    public static readonly List<string> Log = new();

    static Play() => Application.logMessageReceived += (message, stack, type) => Log.Add($"{type}: {message}");

    /// <summary>A new empty folder.</summary>
    public static string Folder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "novel-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Starts the game; with script lines, ClassRoom1.ks is those lines in a streaming assets folder of its own.</summary>
    public static void Begin(params string[] script)
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder());
        string streaming = null;
        if (script.Length > 0)
        {
            streaming = Folder();
            File.WriteAllLines(Path.Combine(streaming, "ClassRoom1.ks"), script);
            File.WriteAllText(Path.Combine(streaming, "シナリオＤ＋"), "");
        }
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", streaming);
        PartialSpriteManager.ImageLoaded = false;
        Clock.Pause = false;
        SceneManager.LoadScene("Main_page");
        Start.TheGame();
        Log.Clear();
        Frames(5);
    }

    public static void Frames(int count) => StandIn.RunFrames(count);

    public static void Seconds(float seconds) => StandIn.RunFrames((int)(seconds * 60) + 2);

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static bool Logged(string text) => Log.Exists(line => line.Contains(text));
}
