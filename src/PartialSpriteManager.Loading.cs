using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class PartialSpriteManager
{
    /// <summary>
    /// Set once the requested state's images have loaded.
    /// </summary>
    public static bool ImageLoaded;

    /// <summary>
    /// Set while the story is busy (reloading); taps wait on it.
    /// </summary>
    public static bool StateBusy;

    public bool RenderStateBusy;
    public bool ReloadTargetState;
    public string[] currentlyLoadingState;
    public int currentlyLoadingStateIndex;
    public int MaskImagesCreated;
    public string[] ActiveState;

    /// <summary>
    /// Loads each key's sprite from the parts source, one a frame, then marks the images loaded.
    /// </summary>
    public void LoadSpriteImages()
    {
        StartCoroutine(LoadSpriteImagesOverFrames());
    }

    IEnumerator LoadSpriteImagesOverFrames()
    {
        for (int i = 0; i < currentlyLoadingState.Length; i++)
        {
            yield return null;
            currentlyLoadingStateIndex = i;
            if (PartialSpriteSource.PartsSource.GetPart(currentlyLoadingState[i])?.GetSprite() != null)
                MaskImagesCreated++;
        }
        yield return null;
        ImageLoaded = true;
        RenderStateBusy = false;
    }

    /// <summary>
    /// One child image per key of the active state, in key order.
    /// </summary>
    public void DrawSprites()
    {
        foreach (var key in ActiveState)
        {
            var part = new GameObject(key, typeof(Image));
            part.transform.SetParent(transform);
            part.GetComponent<Image>().sprite = PartialSpriteSource.PartsSource.GetPart(key)?.GetSprite();
        }
    }

    public void RemoveEntireFamilyClaude()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
    }
}
