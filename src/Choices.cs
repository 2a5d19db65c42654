using System;
using System.Collections.Generic;
using MessagePack;
using TMPro;
using UnityEngine;

/// <summary>
/// A choice's items by key; saved with the game state.
/// </summary>
[MessagePackObject]
public class ChoiceData
{
	[Key(0)]
	public Dictionary<string, ChoiceItemData> Items { get; set; } = new();
}

/// <summary>
/// One item of a choice: its place in the menu, its text and the label it goes to.
/// </summary>
[MessagePackObject]
public class ChoiceItemData
{
	public ChoiceItemData(int index, string text, string destination)
	{
		Index = index;
		Text = text;
		Destination = destination;
	}

	[Key(0)]
	public int Index { get; set; }

	[Key(1)]
	public string Text { get; set; }

	[Key(2)]
	public string Destination { get; set; }
}

/// <summary>
/// The choice menu's parts.
/// </summary>
[Serializable]
public class ChoiceMenuContainer
{
	public GameObject root;
	public TextMeshProUGUI title;
	public TextMeshProUGUI prompt;
	public GameObject list;
}

public partial class ChoiceSystem
{
	public ChoiceData NodeChoiceA { get; set; }

	public ChoiceData NodeChoiceHome { get; set; }

	public ChoiceArchitect choiceArchitect { get; } = new();

	/// <summary>
	/// Adds an empty choice under the key to the game state's choice table, as the NewChoice command does.
	/// </summary>
	public void NewChoice(string key)
	{
		GameFunctions.GameFunctionsInstance.NewChoice(key);
	}
}
