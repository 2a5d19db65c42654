using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Where sprite parts come from, by key.
/// </summary>
public interface ISpritePartsSource
{
    IEnumerable<string> Keys();

    SpritePartBase GetPart(string key);

    void ReEnumerateParts();

    IEnumerable<SpritePartBase> GetAllParts();

    int GetCanvasWidth();

    int GetCanvasHeight();
}

[Serializable]
public class SpritePartInfo
{
    public string name;

    public SpritePartInfo(string name)
    {
        this.name = name;
    }

    public string GetKey() => name;
}

/// <summary>
/// A named list of part keys.
/// </summary>
[Serializable]
public class PartialSpriteState
{
    public string stateName;
    public string[] stateKeys;

    public PartialSpriteState(string stateName, string[] stateKeys)
    {
        this.stateName = stateName;
        this.stateKeys = stateKeys;
    }
}

public static class FileIndexer
{
    /// <summary>
    /// The folder under Resources/Images that holds the sprite parts.
    /// </summary>
    public static string GetSpriteDirectory() => "Parts";

    /// <summary>
    /// The objects loaded for the keys; none for null.
    /// </summary>
    public static IEnumerable<Sprite> ListFiles(IEnumerable<string> keys)
    {
        return keys?.Select(key => Resources.Load<Sprite>($"Images/{GetSpriteDirectory()}/{key}")).Where(sprite => sprite != null)
            ?? Enumerable.Empty<Sprite>();
    }
}

public partial class InUnitySpritePartsSource
{
    public const int DEFAULT_CANVAS_WIDTH = 1920;
    public const int DEFAULT_CANVAS_HEIGHT = 1080;
}
