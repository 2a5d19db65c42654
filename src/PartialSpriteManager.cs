/*
 * RenderPreview runs in two phases and does nothing while RenderStateBusy is set. While images are
 * not loaded, it destroys objects from the previous loading state, stores the requested keys,
 * resets the state index to -1 and the mask counter, starts loading and marks rendering busy. Once
 * images are loaded and ReloadTargetState is set, it removes the existing sprites, stores the keys
 * as ActiveState, draws them and clears the flag. Later calls then draw nothing until another
 * reload.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using TMPro;
using UnityEngine;

/*
 * |1|  fc-1  画像読み込みスコープ数管理
 * |2|  fc-2  rendermask存在する扱い
 */
public partial class PartialSpriteManager : MonoBehaviour
{
    [SerializeField]
    public PartialSpriteScrObj PartialSpriteSource;
    [SerializeField]
    public UnityEngine.UI.RawImage previewImage;

    public PartialSpriteScrObj SpriteObject => this.PartialSpriteSource;

    public IEnumerable<string> GetAllPartsKeys() => this.PartialSpriteSource.PartsSource.Keys();

    public void RenderPreview(params string[] activeSprites)
    {
        DebugOut($"アクティプ {activeSprites.Length}");

        if (!RenderStateBusy)
        {
            if (!ImageLoaded)
            {
                DebugOut($"Loading Image {activeSprites.Length}");

                // The previous state is still stored here, so this cleanup must come before it is
                // overwritten.
                foreach (var item in FileIndexer.ListFiles(currentlyLoadingState))
                    Destroy(item);

                ReloadTargetState = true;
                currentlyLoadingState = activeSprites;
                currentlyLoadingStateIndex = -1;

                MaskImagesCreated = 0;

                LoadSpriteImages();
                RenderStateBusy = true;
            }
            else if (ReloadTargetState)
            {
                DebugOut($"->DrawSprites {activeSprites.Length}");
                RemoveEntireFamilyClaude();

                this.ActiveState = activeSprites;

                DrawSprites();

                ReloadTargetState = false;
            }
        }
    }
}
