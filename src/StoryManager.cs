/*
 * Runs the story. A reload waits one frame, resets text progress, clears cached dialogue texts and
 * waits for global initialization. It then runs the shared script and the current context's script
 * and resumes any recorded music. A jump turns a destination key from OptFilter.JumpTable into
 * jump, an optional crossfade and next commands. A tap waits until sprites are loaded and not
 * busy. It then either reveals all of the current text or, when that text is already fully shown,
 * runs next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public partial class StoryManager : MonoBehaviour
{
    public List<string> GetCurrentScriptLinesCache => ParserClass.Cache.GetLines($"{ScenarioController.文脈名}.ks").ToList();

    public void Reload()
    {
        Debug.Log("StoryManager reloaded.");
        StartCoroutine(ReloadAtNextFrame());
    }

    IEnumerator ReloadAtNextFrame()
    {
        yield return null;

        AlphaDeltaValue = 0f;
        DeltaValue = 0f;

        GameObject.FindObjectOfType<DialogueSystem>().CachedTexts.Clear();


        //global 初期化が完了してからパースを開始する
        while (!GlobalFlags.GlobalInitialized)
            yield return null;

        this.ParserClass.ExecuteScript(this.ParserClass.Cache.GetLines("シナリオＤ＋"));
        this.ParserClass.ExecuteScript(this.ParserClass.Cache.GetLines($"{ScenarioController.文脈名}.ks"));

        if (this.プレイ中の音楽.IsExists)
            AudioManager.instance.PlayAudio(this.プレイ中の音楽.Value);

        // Cleared last, so taps waiting on StateBusy resume only after both scripts have run.
        PartialSpriteManager.StateBusy = false;
    }

    public void JumpTo(string Destination)
    {
        if (OptFilter.JumpTable.TryGetValue(Destination, out var value))
        {
            this.ParserClass.ExecuteLine($"jump target=\"{value}\"");

            if (GlobalFlags.DisplayCtrlCandidate)
                this.ParserClass.ExecuteLine("trans method=\"crossfade\"");

            this.ParserClass.ExecuteLine("next");
        }
        else
            Debug.LogError($"Key doens't exist: {Destination}");
    }

    public void OnTap()
    {
        StartCoroutine(NextActionOnTap());
    }

    private IEnumerator NextActionOnTap()
    {
        while (!PartialSpriteManager.ImageLoaded)
            yield return null;

        while (PartialSpriteManager.StateBusy)
            yield return null;

        // Example: with 40 characters of candidate text and DeltaValue at 12, a tap sets
        // DeltaValue to 40 and shows all the text; the next tap finds 40 not greater than 40 and
        // runs next.
        if (CurrentCandidateText.Length > this.DeltaValue)
            DeltaValue = CurrentCandidateText.Length;
        else
        {
            this.ParserClass.ExecuteLine("next");
        }
    }
}
