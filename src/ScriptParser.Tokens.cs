global using static ScriptParser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public enum TokenType
{
    LineStartName,
}

public partial class ScriptParser
{
    /// <summary>
    /// Game command names, longest first, so a name that stands inside another is tried last.
    /// </summary>
    static readonly string[] CommandNames = typeof(GameCommandAttribute).Assembly.GetTypes()
        .SelectMany(type => type.GetMethods())
        .Select(method => method.GetCustomAttribute<GameCommandAttribute>() is { } attribute ? CommandInvoker.CommandName(method, attribute) : null)
        .Where(name => name != null)
        .Distinct()
        .OrderByDescending(name => name.Length)
        .ToArray();

    /// <summary>
    /// The script cache.
    /// </summary>
    public ScriptCache Cache = new();

    readonly CommandInvoker invoker = new();

    public static void DebugOut(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// One line-start token per game command; its action runs the line's own command.
    /// </summary>
    public IEnumerable<(TokenType type, string name, Action<string> action)> Tokens()
    {
        return CommandNames.Select(name => (TokenType.LineStartName, name, (Action<string>)RunCommandLine));
    }

    /// <summary>
    /// Runs "[Command arg ...]": the first word is the command, double quotes keep spaces and ']' ends the line.
    /// </summary>
    void RunCommandLine(string line)
    {
        DebugOut($"  run: {line}");

        string[] words = Regex.Matches(line[1..], "\"([^\"]*)\"|(\\])|[^\\s\"\\]]+")
            .TakeWhile(match => !match.Groups[2].Success)
            .Select(match => match.Groups[1].Success ? match.Groups[1].Value : match.Value)
            .ToArray();

        invoker.InvokeAsync(words[0], words[1..]).GetAwaiter().GetResult();
    }
}

/// <summary>
/// Script lines read once from StreamingAssets; each "*label" line is recorded in the game state's labels.
/// </summary>
public class ScriptCache
{
    readonly Dictionary<string, string[]> scripts = new();

    public string[] GetLines(string name)
    {
        if (!scripts.TryGetValue(name, out var lines))
            scripts[name] = lines = FileManager.ReadTextFile(name).ToArray();

        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].StartsWith('*'))
                GameManager.instance.State.Labels[lines[i][1..].Trim()] = i;
        }
        return lines;
    }
}
