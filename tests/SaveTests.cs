/*
 * Tests the save round trip, the home screen's buttons and menus, reading messages, save slots,
 * the gallery, FileManager and the login check. The round trip changes state, saves to slot1,
 * resets, loads slot1, compares, and then restarts the scene to see the settings remember the
 * save. The Continue check polls frames with short awaits because the load finishes
 * asynchronously. Play.Log is cleared before steps whose own log output is checked.
 */
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using MessagePack;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
    static Transform Canvas => GameObject.Find("Canvas").transform;

    static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Starts GetMessage as a coroutine and runs two frames. The result is whatever the callback
    /// received, or null if it was not called in that time.
    /// </summary>
    static string Message(HomeScreenManager home, string path)
    {
        string message = null;
        home.StartCoroutine(home.GetMessage(path, text => message = text));
        Play.Frames(2);
        return message;
    }

    [Fact]
    public async Task ASavedGameLoadsBackEqualAndTheSettingsKeepIt()
    {
        Play.Begin("[NewChoice Way]", "[AddChoiceItem Way a Left Here]", "*Here", "[DisplayChoice Way]");
        GameState state = GameManager.instance.State;
        state.IntVariables["score"] = 3;
        state.StringVariables["name"] = "Akari";
        state.CurrentLine = 7;
        state.LastBackground = ("City", "Night");

        await GameManager.instance.SaveGameDataAsync("slot1");
        Assert.True(File.Exists(FilePaths.GetSavePath("slot1")));
        bool raised = false;
        GameManager.instance.OnLoaded += (sender, loaded) => raised = true;
        GameManager.instance.ResetState();
        // Clearing here means the later Logged checks only see output from the load.
        Play.Log.Clear();

        Assert.True(await GameManager.instance.LoadGameDataAsync("slot1"));
        GameState back = GameManager.instance.State;
        Assert.Equal((3, "Akari", 7, ("City", "Night")), (back.IntVariables["score"], back.StringVariables["name"], back.CurrentLine, back.LastBackground));
        Assert.Equal("Left", back.ChoiceDataDict["Way"].Items["a"].Text);
        Assert.Equal(2, back.Labels["Here"]);
        Assert.True(raised);
        Play.Frames(3);
        // After loading, the story manager reloads and runs the script line that follows the saved
        // position.
        Assert.True(Play.Logged("StoryManager reloaded.") && Play.Logged("run: [DisplayChoice Way]"));

        SceneManager.LoadScene("Main_page");
        Start.TheGame();
        Play.Frames(2);
        // After a fresh scene start, the settings list exactly one save, slot1, which is also the
        // default save path.
        Assert.Equal("slot1", Assert.Single(GameManager.instance.Settings.SaveInfos).Guid);
        Assert.Equal("slot1", GameState.DefaultSavePath);

        // Saving under "unknown" returns false and logs the failure instead of throwing.
        Assert.False(await GameState.SaveState(back, "unknown"));
        Assert.True(Play.Logged("Error: Failed to save game state: "));
    }

    [Fact(Timeout = 5000)]
    public async Task HomeScreenButtonsContinueStartOverToggleAndExit()
    {
        Play.Begin("start");
        Click("Continue");
        Play.Frames(1);
        // With no save yet, Continue is expected to log an ArgumentNullException.
        Assert.True(Play.Logged("Exception: ArgumentNullException"));

        await GameManager.instance.SaveGameDataAsync("slot1");
        GameManager.instance.State.CurrentLine = 9;
        Click("Continue");
        for (int frame = 0; frame < 100 && GameManager.instance.State.CurrentLine != 0; frame++)
        {
            await Task.Delay(10);
            Play.Frames(1);
        }
        Assert.Equal(0, GameManager.instance.State.CurrentLine);

        GameManager.instance.State.CurrentLine = 9;
        Play.Log.Clear();
        // NewGame resets the line to 0 and reloads the story.
        Click("NewGame");
        Play.Frames(2);
        Assert.Equal(0, GameManager.instance.State.CurrentLine);
        Assert.True(Play.Logged("StoryManager reloaded."));

        Click("Settings");
        Assert.True(Canvas.Find("Settings Menu").gameObject.activeSelf);
        Click("Settings");
        Assert.False(Canvas.Find("Settings Menu").gameObject.activeSelf);
        GameObject saves = Canvas.Find("Saves Menu").gameObject, gallery = Canvas.Find("Gallery Menu").gameObject;
        Click("Gallery");
        Assert.True(gallery.activeSelf);
        Click("Gallery");
        // Load opens the saves menu and closes the open gallery; a second Load closes the saves
        // menu.
        Click("Load");
        Assert.True(saves.activeSelf && !gallery.activeSelf);
        Click("Load");
        Assert.False(saves.activeSelf);
        Click("Start");
        AudioSource slot = saves.transform.Find("SaveSlot").GetComponent<AudioSource>();
        // Start opens the saves menu, hides the home buttons and plays the "Start" clip on the
        // save slot.
        Assert.True(saves.activeSelf && GameObject.Find("NewGame") == null && slot.clip.name == "Start");

        Transform menus = Canvas;
        Click("Exit");
        Assert.Equal("Back", slot.clip.name);
        Assert.True(slot.isPlaying);
        Assert.Equal("Phantom_Assets", SceneManager.GetActiveScene().name);
        // Exit plays "Back" and loads Phantom_Assets, which destroys the old canvas, so the cached
        // Transform compares false.
        Assert.False(menus);
    }

    [Fact]
    public void HomeScreenShowsAndHidesItsButtonsAndReadsMessages()
    {
        Play.Begin("start");
        HomeScreenManager home = Play.Find<HomeScreenManager>("HomeScreen");
        home.HideHomeScreenButtons();
        Assert.Null(GameObject.Find("NewGame"));
        home.ShowHomeScreenButtons(false);
        Assert.Null(GameObject.Find("Continue"));
        Assert.NotNull(GameObject.Find("NewGame"));
        home.ShowHomeScreenButtons(true);
        Assert.NotNull(GameObject.Find("Continue"));

        // A path starting with "ERROR:" returns the rest of the string, keeping its leading space.
        Assert.Equal(" No saves", Message(home, "ERROR: No saves"));
        string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Messages");
        Directory.CreateDirectory(folder);
        // The message file is a MessagePack array of TextAssets, and GetMessage returns the first
        // one's text.
        File.WriteAllBytes(Path.Combine(folder, "Hello.bytes"), MessagePackSerializer.Serialize(new[] { new TextAsset("Hi"), new TextAsset("Bye") }));
        Assert.Equal("Hi", Message(home, "Messages/Hello"));
        File.WriteAllText(Path.Combine(folder, "Lines.txt"), "one\ntwo");
        Assert.Equal(new[] { "one", "two" }, FileManager.ReadTextAsset("Messages/Lines"));
    }

    [Fact]
    public void SaveSlotKeepsItsGuidAndTheGalleryOpensAndCloses()
    {
        Play.Begin("start");
        SavePrefabMgr slot = Canvas.Find("Saves Menu").Find("SaveSlot").GetComponent<SavePrefabMgr>();
        // Until a SaveInfo is set, the slot reports a placeholder instead of a GUID.
        Assert.Equal("ERROR: GUID not set", slot.GetSaveGUID());
        slot.SetSaveInfo(new SaveInfo { Guid = "g1" });
        Assert.Equal("g1", slot.GetSaveGUID());

        GalleryManager gallery = Canvas.Find("Gallery Menu").GetComponent<GalleryManager>();
        gallery.OpenGallery();
        Assert.True(gallery.gameObject.activeSelf);
        gallery.CloseGallery();
        Assert.False(gallery.gameObject.activeSelf);
    }

    [Fact]
    public void FileManagerListsAndReadsFiles()
    {
        string folder = Play.Folder();
        // A missing folder gives an empty list rather than an error, and listing returns file
        // names only.
        Assert.Empty(FileManager.GetAllFilesInPath(Path.Combine(folder, "missing")));
        File.WriteAllText(Path.Combine(folder, "a.txt"), "one\n\ntwo\n");
        Assert.Equal(new[] { "a.txt" }, FileManager.GetAllFilesInPath(folder));

        // With both flags true the blank middle line is kept, and the trailing newline adds no
        // empty entry.
        Assert.Equal(new[] { "one", "", "two" }, FileManager.ReadTextFile(Path.Combine(folder, "a.txt"), true, true));
        System.Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", folder);
        // Given a bare name and false, the file is read from the streaming assets folder set just
        // above, and the blank line is dropped.
        Assert.Equal(new[] { "one", "two" }, FileManager.ReadTextFile("a.txt", false));
    }

    [Fact]
    public async Task SignInIsNotRebuiltSoLoginIsNeverValid()
    {
        // The login check reports false and logs that no access token could be fetched.
        Assert.False(await new APIMan().IsLoginValid());
        Assert.True(Play.Logged("Error: Failed to fetch access token"));
    }
}
