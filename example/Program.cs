// The host's part: load Main_page, start the game and run frames; each typed line
// "<object name> <method> [arg]" is sent to that object, "click <object name>" clicks its
// button and "screen" prints the active objects. A second of frames runs after each line, at
// a player's pace, so that work the game does off the main thread (saving, loading) goes on.
// The scene "Phantom_Assets", which Exit loads, holds the home screen: the game starts again.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.sceneLoaded += (scene, mode) =>
{
    if (scene.name == "Phantom_Assets")
        Start.TheGame();
};
SceneManager.LoadScene("Main_page");
Start.TheGame();
RunSecond();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    if (words[0] == "screen")
        Console.Write(StandIn.Render());
    else if (words[0] == "click")
        GameObject.Find(line.Trim()[6..])?.GetComponent<Button>()?.onClick.Invoke();
    else if (GameObject.Find(words[0]) is { } target && words.Length > 1)
        target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
    else
        Console.WriteLine($"No active object or method: {line}");
    RunSecond();
}

static void RunSecond()
{
    for (int frame = 0; frame < 60; frame++)
    {
        StandIn.RunFrames();
        Thread.Sleep(1000 / 60);
    }
}
