/*
 * Routes toolbar buttons and taps from the UI to the overlay and story systems. A tap or space
 * press never advances the story at once. It starts a coroutine that waits frame by frame until
 * PartialSpriteManager reports images loaded, then until its state is no longer busy, and only
 * then calls StoryManager.OnTap. The X button hides the loading overlay, Auto shows a
 * two-second alert, History shows the dialogue history and Skip hurries the text.
 */
using UnityEngine;

class InputManager : MonoBehaviour
{

    public static InputManager instance;

    bool blockNext = false;

    void Awake()
    {
        if (InputManager.instance == null)
            InputManager.instance = this;
    }

    public void XButtonClicked()
    {
        OverlaySystem.instance.HideLoadingOverlay();
    }

    public void AutoButtonClicked()
    {
        OverlaySystem.instance.DisplayAlert("Auto", 2f);
    }


    public void HistoryButtonClicked()
    {
        OverlaySystem.instance.SetDialogueHistoryText(GameFunctions.GameFunctionsInstance.DialogueHistory);
        OverlaySystem.instance.DialogueHistoryFadeIn();
    }

    public void SkipButtonClicked()
    {
        GameFunctions.HurryDialogue();
    }


    public bool BlockNext
    {
        get
        {
            return this.blockNext;
        }
        set
        {
            this.blockNext = value;
        }
    }

    public void JumpStoryTo(string destination)
    {
        // The Unity null check skips the jump when no StoryManager instance is assigned or it has
        // been destroyed.
        if (StoryManager.instance)
            StoryManager.instance.JumpTo(destination);
    }

    public void OnTap()
    {
        if (blockNext)
            return;
        blockNext = true;
        if (!PartialSpriteManager.ImageLoaded)
        {
            // A tap made while another one waits is dropped, so the story advances once.
            this.StartCoroutine(WaitUntilImagesLoaded_Tap());
        }
        else
        {
            this.StartCoroutine(WaitUntilTapEventAvailable());
        }
    }

    System.Collections.IEnumerator WaitUntilImagesLoaded_Tap()
    {
        while (!PartialSpriteManager.ImageLoaded)
            yield return null;

        this.StartCoroutine(WaitUntilTapEventAvailable());
    }

    System.Collections.IEnumerator WaitUntilTapEventAvailable()
    {
        while (PartialSpriteManager.StateBusy)
            yield return null;

        // StoryManager.OnTap repeats the loaded and busy waits before acting.
        blockNext = false;
        StoryManager.instance.OnTap();
    }

    /// <summary>
    /// Takes the same wait-then-advance path as OnTap.
    /// </summary>
    public void SpaceOrTap()
    {
        if (blockNext)
            return;
        blockNext = true;
        if (!PartialSpriteManager.ImageLoaded)
        {
            this.StartCoroutine(WaitUntilImagesLoaded_SpaceOrTap());
        }
        else
        {
            this.StartCoroutine(WaitUntilTapEventAvailable());
        }
    }

    System.Collections.IEnumerator WaitUntilImagesLoaded_SpaceOrTap()
    {
        while (!PartialSpriteManager.ImageLoaded)
            yield return null;

        this.StartCoroutine(WaitUntilTapEventAvailable());
    }

}
