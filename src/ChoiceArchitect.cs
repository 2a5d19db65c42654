/*
 * Fills the choice menu with one button and label per item, ordered by Index. It then installs a
 * callback that hides the menu, resets it when AutoReset is set, and jumps to the chosen item's
 * destination label.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceArchitect
{
	public ChoiceManager Manager { get; } = new();

	/// <summary>
	/// Hides the choice menu.
	/// </summary>
	public void HideChoiceMenu()
	{
		Manager.HideChoiceBox();
	}

	/// <summary>
	/// Shows the choice menu for the given choice data.
	/// </summary>
	/// <param name="data">The choice data to display.</param>
	public void ShowChoiceMenu(ChoiceData data)
	{
		Manager.ClearChoiceList();
		var items = data.Items.Values.OrderBy(item => item.Index).ToList();
		foreach (var item in items)
		{
			var button = new GameObject(item.Text, typeof(Image), typeof(Button));
			button.transform.SetParent(ChoiceSystem.instance.choiceMenuContainer.list.transform);
			var label = new GameObject("Text", typeof(TextMeshProUGUI));
			label.transform.SetParent(button.transform);
			label.GetComponent<TextMeshProUGUI>().text = item.Text;
			// The listener reads ChoiceCallback when clicked, not when added, so the callback
			// assigned below still applies.
			button.GetComponent<Button>().onClick.AddListener(() => Manager.ChoiceCallback(item.Index));
		}

		Manager.ChoiceCallback = index =>
		{
			Manager.HideChoiceBox();
			if (Manager.AutoReset)
			{
				Manager.ResetChoiceBox();
			}
			GameFunctions.GameFunctionsInstance.Goto(items.First(item => item.Index == index).Destination);
		};
		// The title is hidden, the prompt is empty, and the menu root is shown and marked visible.
		Manager.SetChoiceMenuContent("", false, "");
	}
}
