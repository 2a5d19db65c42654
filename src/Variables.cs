using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Values the dialogue commands share; the label and choice tables are the game state's own.
/// </summary>
public static class Variables
{
    public static string[] Lines => StoryManager.instance.ParserClass.Cache.GetLines($"{ScenarioController.文脈名}.ks");

    public static string OldHistoryText;

    public static string CurrentHistoryText;

    /// <summary>
    /// The text left to show.
    /// </summary>
    public static string RedactedTextToAdd = "";

    public static float RevealDelay = 0.03f;

    public static float RevealDelayHurry = 0.005f;

    public static Dictionary<string, int> Labels => GameManager.instance.State.Labels;

    public static Dictionary<string, ChoiceData> ChoiceDataDict => GameManager.instance.State.ChoiceDataDict;
}

public static class Functions
{
    /// <summary>
    /// Turns message colour tags (&lt;#rrggbb&gt;) into general ones (&lt;color=#rrggbb&gt;).
    /// </summary>
    public static string ParseText(string text)
    {
        return text == null ? null : Regex.Replace(text, "<#([0-9a-fA-F]{6})>", "<color=#$1>");
    }
}
