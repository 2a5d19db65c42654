using System;
using System.Collections;
using System.Text;
using UnityEngine;

public partial class GameFunctions : MonoBehaviour
{
    public static GameFunctions GameFunctionsInstance { get; private set; }

    public static bool IsTextBuilding;
    public static bool IsTextHurried;
    public static bool IsTextFinished;
    public static bool IsWaitingForInput;

    private StringBuilder DialogueHistoryField = new();

    /// <summary>
    /// The message that RestrictPhone keeps, shown when the restricted phone is opened.
    /// </summary>
    public string PhoneRestrictionMessage { get; private set; }

    void Awake()
    {
        if (GameFunctionsInstance == null)
            GameFunctionsInstance = this;
    }

    /// <summary>
    /// Shows a new text in the dialogue box, revealed over frames.
    /// </summary>
    public static void BuildDialogue(string text)
    {
        DialogueSystem.instance.StopAllCoroutines();
        IsTextBuilding = false;
        IsTextHurried = false;
        Variables.CurrentHistoryText = "";
        Variables.RedactedTextToAdd = "";
        StoryManager.instance.CurrentCandidateText = "";
        StoryManager.instance.DeltaValue = 0;
        AppendDialogue(text);
    }

    /// <summary>
    /// Adds to the text being shown.
    /// </summary>
    public static void AppendDialogue(string text)
    {
        Variables.CurrentHistoryText += text;
        Variables.RedactedTextToAdd += text;
        StoryManager.instance.CurrentCandidateText += text;
        DialogueSystem.instance.CachedTexts.Add(text);
        if (!IsTextBuilding)
            DialogueSystem.instance.StartCoroutine(RevealDialogue());
    }

    public static void HurryDialogue()
    {
        IsTextHurried = true;
    }

    /// <summary>
    /// Shows one more character each RevealDelay while building; a tap that sets DeltaValue to the length shows all.
    /// </summary>
    static IEnumerator RevealDialogue()
    {
        IsTextBuilding = true;
        IsTextFinished = false;
        StoryManager story = StoryManager.instance;
        var dialogueText = DialogueSystem.instance.dialogueContainer.dialogueText;
        while (IsTextBuilding && story.DeltaValue < story.CurrentCandidateText.Length)
        {
            story.DeltaValue++;
            int shown = (int)Math.Min(story.DeltaValue, story.CurrentCandidateText.Length);
            dialogueText.text = story.CurrentCandidateText[..shown];
            Variables.RedactedTextToAdd = story.CurrentCandidateText[shown..];
            yield return new WaitForSeconds(IsTextHurried ? Variables.RevealDelayHurry : Variables.RevealDelay);
        }
        dialogueText.text = story.CurrentCandidateText;
        Variables.RedactedTextToAdd = "";
        IsTextBuilding = false;
        IsTextFinished = true;
    }
}
