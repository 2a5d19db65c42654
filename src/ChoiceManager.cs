using MessagePack;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ChoiceManager
{
	/// <summary>
	/// Gets a value indicating whether the choice menu is currently visible.
	/// </summary>
	public bool isVisible { get; private set; }

	public bool AutoReset { get; set; }

	public System.Action<int> ChoiceCallback { get; set; }

	ChoiceMenuContainer Menu => ChoiceSystem.instance.choiceMenuContainer;

	#region Functions to modify choice menu contents
	/// <summary>
	/// Sets the choice menu title, prompt, and visibility.
	/// </summary>
	/// <param name="Title">Title text</param>
	/// <param name="TitleVisible">Whether the title is visible</param>
	/// <param name="Prompt">Prompt text</param>
	public void SetChoiceMenuContent(string Title, bool TitleVisible, string Prompt)
	{
		Menu.title.text = Title;
		Menu.title.gameObject.SetActive(TitleVisible);
		Menu.prompt.text = Prompt;
		Menu.root.SetActive(true);
		isVisible = true;
	}

	/// <summary>
	/// Resets the choice box to its default state.
	/// </summary>
	public void ResetChoiceBox()
	{
		HideChoiceBox();
		ClearChoiceList();
		ResetMenuContent();
	}

	/// <summary>
	/// Hides the choice box.
	/// </summary>
	public void HideChoiceBox()
	{
		Menu.root.SetActive(false);
		isVisible = false;
	}

	/// <summary>
	/// Clears the choice list of all buttons.
	/// </summary>
	public void ClearChoiceList()
	{
		foreach (Transform button in Menu.list.transform)
		{
			Object.Destroy(button.gameObject);
		}
	}

	/// <summary>
	/// Resets the choice menu contents to its default state.
	/// </summary>
	public void ResetMenuContent()
	{
		Menu.title.text = "";
		Menu.title.gameObject.SetActive(false);
		Menu.prompt.text = "";
	}
	#endregion

}
