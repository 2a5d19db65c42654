/*
 * Drives short scripts through Play.Begin and checks the visible results: background sprite,
 * recorded labels, music, how far the dialogue text has been revealed, and log lines. Input is
 * sent as messages to the InputManager object, and Play.Frames lets queued work run before the
 * asserts. Line is long enough that one frame cannot reveal all of it.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    const string Line = "A long line of text to reveal";

    /// <summary>
    /// Reads the dialogue label's current text, which grows as the reveal goes on.
    /// </summary>
    static string Shown => Play.Find<TextMeshProUGUI>("DialogueText").text;

    [Fact]
    public void ReloadRunsTheScriptsRecordsLabelsAndResumesMusic()
    {
        Play.Begin("[SetBackground City Night]", "*Here", "Ren waves.");

        Assert.Equal("City_Night", Play.Find<Image>("Background").sprite.name);
        // The label is stored as the zero-based index of its line: "*Here" is the second line
        // passed, so it maps to 1.
        Assert.Equal(1, GameManager.instance.State.Labels["Here"]);
        Assert.Equal("*Here", StoryManager.instance.GetCurrentScriptLinesCache[1]);
        Assert.True(Play.Logged("Dialog : tagToken: Ren, textToken: waves."));
        // None of these lines sets music, so nothing plays until a value is set and Reload is
        // called.
        Assert.False(Play.Find<AudioSource>("AudioManager").isPlaying);

        StoryManager.instance.プレイ中の音楽.Value = "Morning";
        StoryManager.instance.Reload();
        Play.Frames(3);
        Assert.True(Play.Find<AudioSource>("AudioManager").isPlaying);
    }

    [Fact]
    public void TapShowsTheWholeTextThenRunsNext()
    {
        Play.Begin($"[Say Ren \"{Line}\"]");
        // Right after the start the reveal has not finished, so only part of Line is shown.
        Assert.NotEqual(Line, Shown);

        GameObject.Find("InputManager").SendMessage("OnTap");
        Play.Frames(2);
        Assert.Equal(Line, Shown);
        // The first tap only completes the reveal and does not advance the script.
        Assert.False(Play.Logged("do: next"));

        GameObject.Find("InputManager").SendMessage("SpaceOrTap");
        Assert.True(Play.Logged("do: next"));
    }

    [Fact]
    public void TapWaitsWhileImagesAreNotLoadedAndDropsTheTapsMadeMeanwhile()
    {
        Play.Begin($"[Say Ren \"{Line}\"]");
        PartialSpriteManager.ImageLoaded = false;

        GameObject.Find("InputManager").SendMessage("OnTap");
        GameObject.Find("InputManager").SendMessage("SpaceOrTap");
        Play.Frames(2);
        // While ImageLoaded is false the tap is held, so the text stays partial.
        Assert.NotEqual(Line, Shown);

        PartialSpriteManager.ImageLoaded = true;
        Play.Frames(5);
        Assert.Equal(Line, Shown);
        // The held tap finishes the reveal once images load, but the SpaceOrTap sent during the
        // wait is dropped, so no "next" is run.
        Assert.False(Play.Logged("do: next"));
    }

    [Fact]
    public void JumpToAKnownLabelRunsJumpAndNextAndAnUnknownOneLogsItsError()
    {
        Play.Begin("start", "*Target");
        GlobalFlags.DisplayCtrlCandidate = true;
        GameObject.Find("InputManager").SendMessage("JumpStoryTo", "Target");
        // The flag is static, so it is reset to keep it from carrying into later tests.
        GlobalFlags.DisplayCtrlCandidate = false;

        // Target is the second script line, so its index is 1.
        Assert.True(Play.Logged("do: jump target=\"1\""));
        Assert.True(Play.Logged("do: trans method=\"crossfade\""));
        Assert.True(Play.Logged("do: next"));

        GameObject.Find("InputManager").SendMessage("JumpStoryTo", "Nowhere");
        Assert.True(Play.Logged("Error: Key doens't exist: Nowhere"));
    }

    [Fact]
    public async Task InvokerRunsACommandByItsMethodNameAndAwaitsAsyncOnes()
    {
        Play.Begin("start");
        var invoker = new CommandInvoker();

        invoker.Invoke("SetBackground", "City", "Day");
        Assert.Equal("City_Day", Play.Find<Image>("Background").sprite.name);

        var watch = Stopwatch.StartNew();
        await invoker.InvokeAsync("SleepAsync", "60");
        // The check expects at least 50 ms for a 60 ms sleep, leaving 10 ms of slack for timer
        // granularity.
        Assert.True(watch.ElapsedMilliseconds >= 50);
    }

    [Fact]
    public void ALineRunsItsOwnCommandEvenWhenAShorterNameStandsInsideIt()
    {
        Play.Begin("[ShowCharacter Akari Normal 0 0 0]", "[ShowCharacter Ren Normal 0 0 0]",
            "[SetCharacterUIIndexToBottom Ren]", "[Dance with \"Ren\"]");

        Assert.Equal(0, GameObject.Find("Ren").transform.GetSiblingIndex());
        // "[Dance" is not a command, so the line is read as dialogue: its first token becomes the
        // tag and its second the text.
        Assert.True(Play.Logged("Dialog : tagToken: [Dance, textToken: with"));
        Assert.DoesNotContain(Play.Log, line => line.StartsWith("Error") || line.StartsWith("Exception"));
    }
}
