using System.Collections.Generic;
using System.Linq;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(fileName = "InUnitySpriteSource", menuName = "Scriptable Objects/InUnitySpriteSource")]
public partial class InUnitySpritePartsSource : ScriptableObject, ISpritePartsSource
{
    [SerializeField] private int canvasWidth = DEFAULT_CANVAS_WIDTH;
    [SerializeField] private int canvasHeight = DEFAULT_CANVAS_HEIGHT;
    [SerializeField] InUnitySpritePart[] parts;

    private Dictionary<string, InUnitySpritePart> cachedDictionary;

    // --- ISpritePartsSource implementation ---
    public int GetCanvasHeight() => canvasHeight;
    public int GetCanvasWidth() => canvasWidth;

    // Lazily initialized dictionary
    private Dictionary<string, InUnitySpritePart> CachedDictionary
    {
        get
        {
            if (cachedDictionary == null)
                RebuildDictionary();
            return cachedDictionary;
        }
    }

    // Force rebuild after inspector changes or at runtime
    public void RebuildDictionary()
    {
        cachedDictionary = parts?
            .GroupBy(p => p.Key)
            .ToDictionary(g => g.Key, g => g.First())
            ?? new Dictionary<string, InUnitySpritePart>();
    }

    [ContextMenu("Auto-Populate Sprites from Folder")]
    public void AutoPopulateSprites()
    {
#if UNITY_EDITOR
        var guids = AssetDatabase.FindAssets("t:Sprite",
            new[] { $"Assets/Resources/Images/{FileIndexer.GetSpriteDirectory()}" });

        var list = new List<InUnitySpritePart>();
        foreach (var guid in guids)
        {
            var path = AssetDatabase.GUIDToAssetPath(guid);
            var sprite = AssetDatabase.LoadAssetAtPath<Sprite>(path);
            if (sprite != null)
            {
                list.Add(new InUnitySpritePart
                {
                    sprite = sprite,
                    partInfo = new SpritePartInfo(sprite.name)
                });
            }
        }

        parts = list.GroupBy(p => p.Key)
                    .Select(g => g.First())
                    .ToArray();

        RebuildDictionary();
        EditorUtility.SetDirty(this);
        AssetDatabase.SaveAssets();
#endif
    }

    [ContextMenu("Re-Enumerate Parts")]
    public void ReEnumerateParts()
    {
        if (parts != null)
        {
            var freshList = new List<InUnitySpritePart>();
            foreach (var p in parts)
            {
                if (p.partInfo != null)
                {
                    p.partInfo = new SpritePartInfo(p.partInfo.name);
                    freshList.Add(p);
                }
            }

            parts = freshList.GroupBy(p => p.Key)
                             .Select(g => g.First())
                             .ToArray();
        }

        RebuildDictionary();
    }

    public IEnumerable<SpritePartBase> GetAllParts()
    {
        return parts ?? Enumerable.Empty<SpritePartBase>();
    }

    public SpritePartBase GetPart(string key)
    {
        var dict = CachedDictionary;
        return dict.ContainsKey(key) ? dict[key] : null;
    }

    public IEnumerable<string> Keys()
    {
        var dict = CachedDictionary;
        return dict?.Keys ?? Enumerable.Empty<string>();
    }
}
