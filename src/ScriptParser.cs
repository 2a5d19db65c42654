/*
 * Executes script lines. ExecuteScript gives a line that starts with '[' and contains a line-start
 * token's name to that token's action, and passes any other line to ExecuteLine. ExecuteLine trims
 * the line, strips the first token it extracts and logs the token that follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class ScriptParser
{

    public void ExecuteLine(string line)
    {
        DebugOut($"   do: {line}");

        // Removing "\r" handles CRLF script text split on "\n".
        string skipSpacesLine = line.Trim().Replace("\r", "");

        if (skipSpacesLine.IsExists(out var tagToken))
        {
            skipSpacesLine = skipSpacesLine.Remove(0, tagToken.Length).Trim();

        }

        if (skipSpacesLine.IsExists(out var textToken))
        {
            Debug.Log($"Dialog : tagToken: {tagToken?? "(none)"}, textToken: {textToken}");
        }
    }


    public void ExecuteScript(string[] lines)
    {
        foreach (var line in lines)
        {
            var token = Tokens().FirstOrDefault(p => p.type == TokenType.LineStartName && line.StartsWith('[') && line.Contains(p.name));

            if (token.action.IsExists())
            {
                token.action.Invoke(line);
            }
            else
            {
                this.ExecuteLine(line);
            }

        }
    }
}
