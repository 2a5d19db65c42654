/*
 * Tests the dialogue path: Say and script commands, the text architect's build, append and hurry,
 * the dialogue history, waiting for input, name colour, hiding the box, Goto and ParseText. Script
 * lines given to Play.Begin become the game's script file. The visible text is read from the
 * DialogueText component. Text is revealed over frames, so tests send a tap or skip to
 * InputManager and advance frames before checking the full string.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using Xunit;

public class DialogueTests
{
    static GameFunctions Functions => GameFunctions.GameFunctionsInstance;

    static string Shown => Play.Find<TextMeshProUGUI>("DialogueText").text;

    [Fact]
    public void SayShowsTheNameRevealsTheTextAndKeepsATaggedTextInHistory()
    {
        Play.Begin("[Say Akari \"Hi <#ff0000>there</color>, friend\"]");

        Assert.Equal("Akari", Play.Find<TextMeshProUGUI>("NameText").text);
        // The arguments are swapped on purpose: what is shown so far must be a prefix of the full
        // line, and the next assertion confirms that the reveal is not yet complete.
        Assert.StartsWith(Shown, "Hi <#ff0000>there</color>, friend");
        Assert.NotEqual("Hi <#ff0000>there</color>, friend", Shown);
        // The history stores the short colour tag in the general <color=…> form and ends each
        // entry with " ~".
        Assert.Equal("Akari: Hi <color=#ff0000>there</color>, friend ~", Functions.DialogueHistory);

        // A tap finishes the reveal; five frames let the change reach the text component.
        GameObject.Find("InputManager").SendMessage("OnTap");
        Play.Frames(5);
        Assert.Equal("Hi <#ff0000>there</color>, friend", Shown);
    }

    [Fact]
    public void TextArchitectBuildsAppendsAndHurries()
    {
        Play.Begin("start");
        Functions.TextArchitectBuild("Hello");
        Functions.TextArchitectAppend(" world");
        GameObject.Find("InputManager").SendMessage("SkipButtonClicked");

        // The skip hurries the build, and 13 frames are enough for both pieces to be fully shown.
        Play.Frames(13);
        Assert.Equal("Hello world", Shown);
        Assert.Equal("Hello world", StoryManager.instance.CurrentCandidateText);
        // The pieces are cached separately in call order, while the candidate text holds them
        // joined.
        Assert.Equal(new[] { "Hello", " world" }, DialogueSystem.instance.CachedTexts);
    }

    [Fact]
    public async Task AppendReturnsAndAddsTheTextLeftToShow()
    {
        Play.Begin("start");
        Functions.TextArchitectBuild("A sentence to show");

        // Append runs on a worker thread under a two-second WaitAsync, so if it blocks the test
        // fails with a timeout instead of hanging.
        await Task.Run(() => Functions.Append("")).WaitAsync(System.TimeSpan.FromSeconds(2));
        Assert.False(GameFunctions.IsTextBuilding);
        Assert.Equal("", Variables.RedactedTextToAdd);
        // Only "A" has been revealed when Append is called, so the text left to show, " sentence
        // to show", is added to the history after the full line.
        Assert.EndsWith("A sentence to show" + " sentence to show", Variables.CurrentHistoryText);
    }

    [Fact]
    public void HistoryClearsWaitInputNameColourAndHidingTheBox()
    {
        Play.Begin("[Say Akari \"<#00ff00>Hi\"]", "[WaitInput]", "[SetNameColorRgb 255 0 0]", "[HideDialogueBox]");

        Assert.Contains("<color=#00ff00>Hi", Functions.DialogueHistory);
        Functions.ClearDialogueHistory();
        Assert.Equal("", Functions.DialogueHistory);
        Assert.True(GameFunctions.IsWaitingForInput);
        // The RGB arguments 255 0 0 end up as Color(1, 0, 0), i.e. each component divided by 255.
        Assert.Equal(new Color(1, 0, 0), DialogueSystem.instance.dialogueContainer.nameText.color);

        // GameObject.Find does not return inactive objects, so a hidden box is not found, and the
        // same lookup finds it again after UnHideDialogueBox.
        Assert.Null(GameObject.Find("DialogueBox"));
        Functions.UnHideDialogueBox();
        Assert.NotNull(GameObject.Find("DialogueBox"));
    }

    [Fact]
    public void GotoSetsTheCurrentLineToTheLabelsLine()
    {
        Play.Begin("start", "middle", "*Mark");
        Functions.Goto("Mark");
        Assert.Equal(2, GameManager.instance.State.CurrentLine);
    }

    [Fact]
    public void ParseTextMakesTagsGeneralAndSayKeepsEachNewLineInHistory()
    {
        // global:: is needed because the Functions property shadows the Functions class. ParseText
        // keeps the hex digits' case and passes null through.
        Assert.Equal("a <color=#12abEF>b", global::Functions.ParseText("a <#12abEF>b"));
        Assert.Null(global::Functions.ParseText(null));

        Play.Begin("start");
        Functions.ClearDialogueHistory();
        Functions.Say("Ren", "plain words");
        Functions.Say("Ren", "plain words");
        // Saying the same line twice leaves a single history entry.
        Assert.Equal("Ren: plain words ~", Functions.DialogueHistory);
        Assert.Equal("Ren", Play.Find<TextMeshProUGUI>("NameText").text);
    }
}
