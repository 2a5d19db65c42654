using System;
using UnityEngine;

/// <summary>
/// Small checks the scripts share on strings, delegates and game objects.
/// </summary>
public static class Extensions
{
    /// <summary>True when the string is neither null nor empty.</summary>
    public static bool IsExists(this string text) => !string.IsNullOrEmpty(text);

    /// <summary>False for an empty string; otherwise gives its first whitespace-delimited word.</summary>
    public static bool IsExists(this string text, out string token)
    {
        token = text?.Split((char[])null, StringSplitOptions.RemoveEmptyEntries) is [var first, ..] ? first : null;
        return token != null;
    }

    /// <summary>True when the delegate is set.</summary>
    public static bool IsExists(this Delegate action) => action != null;

    /// <summary>SetActive that does nothing for a missing object.</summary>
    public static void SetActiveSafe(this GameObject gameObject, bool value)
    {
        if (gameObject != null)
            gameObject.SetActive(value);
    }
}
