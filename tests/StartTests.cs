/*
 * Starts the game with no script lines and checks that the manager loads, the story reloads to the
 * start of ClassRoom1, a save folder exists and every system singleton has been created.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameLoadsGameManagerAndWakesEverySystem()
    {
        Play.Begin();

        Assert.True(Play.Logged("GameManager loaded."));
        Assert.True(Play.Logged("StoryManager reloaded."));
        Assert.True(GameManager.instance.isLoaded);
        Assert.Equal("ClassRoom1", GameManager.instance.State.CurrentScript);
        Assert.Equal(0, GameManager.instance.State.CurrentLine);
        Assert.NotNull(GameManager.instance.Settings);
        Assert.True(System.IO.Directory.Exists(FilePaths.GetSaveRootPath()));
        Object[] instances =
        {
            GameManager.instance, GameFunctions.GameFunctionsInstance, StoryManager.instance, InputManager.instance,
            AudioManager.instance, BackgroundSystem.instance, CharacterSystem.instance, DialogueSystem.instance,
            ChoiceSystem.instance, OverlaySystem.instance, InGameCellphoneSystem.instance,
        };
        // Assert.True on a UnityEngine.Object uses Unity's bool conversion, which is false for
        // null or destroyed objects, so each singleton must be alive.
        Assert.All(instances, instance => Assert.True(instance));
        Assert.Contains("Canvas", StandIn.Render());
    }
}
