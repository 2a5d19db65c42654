/*
 * Drives the choice system through GameFunctions and checks the results in two places: the
 * ChoiceDataDict table on GameManager's state, and the buttons under the ChoiceMenuContainer's
 * list. Each test calls Play.Begin first, so it starts from a freshly loaded scene. ShowWay
 * registers a two-item choice and displays it, and the later tests click, hide or reset that menu.
 * Mistakes are checked with Play.Logged, which searches the messages captured from
 * Application.logMessageReceived.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChoiceTests
{
    static GameFunctions Functions => GameFunctions.GameFunctionsInstance;

    static ChoiceMenuContainer Menu => ChoiceSystem.instance.choiceMenuContainer;

    /// <summary>
    /// Reads the names of the list's child transforms in sibling order, so it reflects display
    /// order and comes back empty once the buttons are cleared.
    /// </summary>
    static string[] Buttons => Menu.list.transform.Cast<Transform>().Select(button => button.name).ToArray();

    static void ShowWay()
    {
        // Written straight into the table, bypassing NewChoice. The keys are inserted x then y but
        // carry indexes 1 and 0, so the display test proves that buttons follow Index, not
        // insertion order.
        GameManager.instance.State.ChoiceDataDict["Way"] = new ChoiceData
        {
            Items = { ["x"] = new ChoiceItemData(1, "Second", "Right"), ["y"] = new ChoiceItemData(0, "First", "Left") },
        };
        Functions.DisplayChoice("Way");
    }

    [Fact]
    public void NewAddAndRemoveMeetOnTheGameStatesTableAndLogTheirMistakes()
    {
        Play.Begin("start");
        Functions.NewChoice("Pick");
        Functions.AddChoiceItem("Pick", "a", "A", "L1");
        Functions.AddChoiceItem("Pick", "b", "B", "L2");
        Functions.RemoveChoiceItem("Pick", "a");
        Assert.Equal(new[] { "b" }, GameManager.instance.State.ChoiceDataDict["Pick"].Items.Keys);
        // "b" keeps the index it was given when it was second (1) even after "a" is removed, so
        // removal does not renumber the remaining items.
        Assert.Equal(1, GameManager.instance.State.ChoiceDataDict["Pick"].Items["b"].Index);

        // A second NewChoice on an existing key only logs an error, and the same message is also
        // expected for adding to an unknown choice.
        Functions.NewChoice("Pick");
        Assert.True(Play.Logged("Error: Choice data already exists."));
        Functions.AddChoiceItem("Nope", "a", "A", "L1");
        Assert.True(Play.Logged("Error: Choice data does not exist."));
    }

    [Fact]
    public void DisplayChoiceShowsOneButtonPerItemInIndexOrder()
    {
        Play.Begin("start");
        ShowWay();

        Assert.True(Menu.root.activeSelf);
        Assert.Equal(new[] { "First", "Second" }, Buttons);
        // The button's first child carries the TextMeshPro label, so a button's name and its shown
        // text are both the item's text.
        Assert.Equal("Second", GameObject.Find("Second").transform.GetChild(0).GetComponent<TextMeshProUGUI>().text);

        Functions.DisplayChoice("Unknown");
        Assert.True(Play.Logged("Error: Choice data does not exist."));
    }

    [Fact]
    public void PickingAnItemHidesTheMenuAndGoesToItsDestination()
    {
        Play.Begin("start", "*Left", "*Right");
        // AutoReset is switched on before the click, and the test then expects the menu to be
        // hidden and its buttons cleared (asserted below).
        ChoiceSystem.instance.choiceArchitect.Manager.AutoReset = true;
        ShowWay();

        GameObject.Find("Second").GetComponent<Button>().onClick.Invoke();

        Assert.False(Menu.root.activeSelf);
        Assert.False(ChoiceSystem.instance.choiceArchitect.Manager.isVisible);
        Assert.Equal(2, GameManager.instance.State.CurrentLine);
        Assert.Empty(Buttons);
    }

    [Fact]
    public void ChoiceManagerSetsResetsAndHidesTheMenu()
    {
        Play.Begin("start");
        ShowWay();
        ChoiceManager manager = ChoiceSystem.instance.choiceArchitect.Manager;

        manager.SetChoiceMenuContent("Where?", true, "Pick one");
        Assert.Equal(("Where?", true, "Pick one"), (Menu.title.text, Menu.title.gameObject.activeSelf, Menu.prompt.text));
        Assert.True(manager.isVisible);

        ChoiceSystem.instance.choiceArchitect.HideChoiceMenu();
        Assert.False(manager.isVisible);
        Assert.False(Menu.root.activeSelf);

        manager.ResetChoiceBox();
        Assert.Empty(Buttons);
        // After the reset the title is empty and its object inactive, and the prompt is empty,
        // whatever SetChoiceMenuContent set before.
        Assert.Equal(("", false, ""), (Menu.title.text, Menu.title.gameObject.activeSelf, Menu.prompt.text));
    }

    [Fact]
    public void ChoiceSystemsOwnChoicesExistOnceItWakes()
    {
        Play.Begin("start");
        // Waking the choice system registers its own entries in the table, one of them under the
        // empty key.
        Assert.Contains("", GameManager.instance.State.ChoiceDataDict.Keys);
        Assert.Contains("Choice_0", GameManager.instance.State.ChoiceDataDict.Keys);
        Assert.Contains("Choice_1", GameManager.instance.State.ChoiceDataDict.Keys);
        Assert.Equal("Continue", ChoiceSystem.instance.NodeChoiceA.Items["A"].Text);
        Assert.Equal("ChoiceA_B", ChoiceSystem.instance.NodeChoiceHome.Items["B"].Destination);
    }
}
