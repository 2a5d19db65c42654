using System.Collections.Generic;
using UnityEngine;

public partial class StoryManager
{
    public static StoryManager instance;

    public ScriptParser ParserClass = new();

    /// <summary>
    /// How many characters of the candidate text are shown.
    /// </summary>
    public float DeltaValue;

    public float AlphaDeltaValue;

    /// <summary>
    /// The text being shown.
    /// </summary>
    public string CurrentCandidateText = "";

    /// <summary>
    /// The music key last played.
    /// </summary>
    public PlayingMusic プレイ中の音楽 = new();

    void Awake()
    {
        if (StoryManager.instance == null)
            StoryManager.instance = this;
    }
}

public class PlayingMusic
{
    public string Value;

    public bool IsExists => Value.IsExists();
}

public static class ScenarioController
{
    public static string 文脈名 => GameManager.instance.State.CurrentScript;
}

public static class GlobalFlags
{
    public static bool GlobalInitialized => GameManager.instance != null && GameManager.instance.isLoaded;

    public static bool DisplayCtrlCandidate;
}

public static class OptFilter
{
    public static Dictionary<string, int> JumpTable => GameManager.instance.State.Labels;
}
