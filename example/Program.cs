// The host's part: load Main_page, start the game and run frames; each typed line
// "<object name> <method> [arg]" is sent to that object, "click <object name>" clicks its
// button and "screen" prints the active objects. A second of frames runs after each line.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.LoadScene("Main_page");
Start.TheGame();
StandIn.RunFrames(60);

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
    StandIn.RunFrames(60);
}
