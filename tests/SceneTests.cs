/*
 * Tests scene commands sent through GameFunctions: audio, backgrounds, character display,
 * movement, size, scale and drawing order, errors for unknown characters, and popup alerts with
 * their timeouts. Timing uses Play.Seconds, which runs (int)(seconds × 60) + 2 frames, so 0.5 s is
 * 32 frames. Errors are checked as exact log lines so repeated messages can be counted.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    static GameFunctions Functions => GameFunctions.GameFunctionsInstance;

    [Fact]
    public void PlayAudioLoopsTheClipAndRecordsItAndStopAudioPausesAndClears()
    {
        Play.Begin("start");
        AudioSource source = Play.Find<AudioSource>("AudioManager");

        Functions.PlayAudio("Morning");
        // The clip is played looping.
        Assert.True(source.isPlaying && source.loop);
        Assert.Equal("Morning", source.clip.name);
        // The story manager records the name of the playing clip, and StopAudio removes that
        // record so IsExists becomes false.
        Assert.Equal("Morning", StoryManager.instance.プレイ中の音楽.Value);

        Functions.StopAudio();
        Assert.False(source.isPlaying);
        Assert.False(StoryManager.instance.プレイ中の音楽.IsExists);
    }

    [Fact]
    public void SetBackgroundShowsOnlyTheNewOneChangesTheSameOneAndAnUnknownNameLeavesNone()
    {
        Play.Begin("start");
        Transform root = BackgroundSystem.instance.MainGameBackgroundRootGameObject.transform;

        Functions.SetBackground("City", "Day");
        // A background's sprite is named "<name>_<variant>".
        Assert.Equal("City_Day", root.GetChild(0).GetComponent<Image>().sprite.name);

        Functions.SetBackground("City", "Night");
        Assert.Equal(1, root.childCount);
        Assert.Equal("City_Night", root.GetChild(0).GetComponent<Image>().sprite.name);
        Functions.SetBackground("ClassRoom", "Day");
        Functions.SetBackground("City", "Day");
        // Switching backgrounds, even back to one shown earlier, always leaves a single child
        // under the root.
        Assert.Equal(1, root.childCount);
        Assert.Equal("City_Day", root.GetChild(0).GetComponent<Image>().sprite.name);

        Functions.SetBackground("Nowhere", "Day");
        // An unknown name removes the current background and adds nothing.
        Assert.Equal(0, root.childCount);
    }

    [Fact]
    public void CharacterCommandsFadeMoveSizeOrderAndRemoveTheCharacter()
    {
        Play.Begin("start");
        Functions.ShowCharacter("Akari", "Smile", 10, 20, 0.5f);
        // A second character with no fade gives the sibling-order checks two children to work
        // with.
        Functions.ShowCharacter("Ren", "Normal", 0, 0, 0f);
        GameObject akari = GameObject.Find("Akari");
        Image image = akari.GetComponent<Image>();
        Assert.Equal(("Akari_Smile", new Vector3(10, 20)), (image.sprite.name, akari.transform.localPosition));
        Play.Frames(1);
        // One frame into the 0.5 s fade, alpha lies strictly between 0 and 1.
        Assert.InRange(image.canvasRenderer.GetAlpha(), 0.01f, 0.99f);

        Functions.MoveCharacterToPos("Akari", 110, 20, 0.5f);
        Play.Seconds(0.25f);
        // 0.25 s is 17 frames of a 0.5 s move from x 10 to 110, so x should be part way, between
        // 20 and 100.
        Assert.InRange(akari.transform.localPosition.x, 20f, 100f);
        Play.Seconds(0.5f);
        // 30 more frames finish both the move and the fade-in.
        Assert.Equal(new Vector3(110, 20), akari.transform.localPosition);
        Assert.Equal(1f, image.canvasRenderer.GetAlpha());

        Functions.SetCharacterSize("Akari", 300, 600);
        Functions.SetCharacterScale("Akari", 2, 3);
        Assert.Equal((300f, 600f), (akari.GetComponent<RectTransform>().sizeDelta.x, akari.GetComponent<RectTransform>().sizeDelta.y));
        Assert.Equal(new Vector3(2, 3, 1), akari.transform.localScale);

        Functions.SetCharacterUIIndex("Akari", 1);
        Assert.Equal(1, akari.transform.GetSiblingIndex());
        Functions.SetCharacterUIIndexToBottom("Akari");
        Assert.Equal(0, akari.transform.GetSiblingIndex());
        Functions.SetCharacterUIIndexToTop("Akari");
        Assert.Equal(1, akari.transform.GetSiblingIndex());

        Functions.HideCharacter("Akari", 0.5f);
        // Hiding removes the character from the pool at once. The object is destroyed only after
        // the 0.5 s fade; 0.6 s is 38 frames.
        Assert.DoesNotContain("Akari", CharacterSystem.instance.CharacterPool.Keys);
        Play.Seconds(0.6f);
        Assert.False(akari);
    }

    [Fact]
    public void AnUnknownCharacterIsLoggedAsAnError()
    {
        Play.Begin("start");
        Functions.ShowCharacter("Nobody", "Normal", 0, 0, 0.5f);
        Assert.True(Play.Logged("Error: Character does not exist: Nobody"));
        Functions.MoveCharacterToPos("Nobody", 0, 0, 0.5f);
        Functions.HideCharacter("Nobody", 0.5f);
        // Showing an unknown character logs "does not exist". Moving and hiding it each log "not
        // shown", so that exact line appears twice.
        Assert.Equal(2, Play.Log.FindAll(line => line == "Error: Character is not shown: Nobody").Count);
    }

    [Fact]
    public void AlertsShowTheirTextAndHideAfterTheTimeout()
    {
        Play.Begin("start");
        TMP_Text alert = Play.Find<TMP_Text>("PopupAlert");

        GameObject.Find("InputManager").SendMessage("AutoButtonClicked");
        Assert.True(alert.enabled);
        Assert.Equal("Auto", alert.text);
        // 1.9 s is 116 frames and the alert is still up; 0.2 s more is 14 frames, and it is gone,
        // so the auto alert lasts about two seconds.
        Play.Seconds(1.9f);
        Assert.True(alert.enabled);
        Play.Seconds(0.2f);
        Assert.False(alert.enabled);

        Functions.DisplayAlert("Battery low", 1f);
        Assert.Equal("Battery low", alert.text);
        // An alert with a 1 s timeout is gone after Play.Seconds(1f), which is 62 frames.
        Play.Seconds(1f);
        Assert.False(alert.enabled);
    }
}
