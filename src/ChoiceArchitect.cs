public class ChoiceArchitect
{
	/// <summary>
	/// Hides the choice menu.
	/// </summary>
	public void HideChoiceMenu()
	{
	}

	/// <summary>
	/// Shows the choice menu for the given choice data.
	/// </summary>
	/// <param name="data">The choice data to display.</param>
	public void ShowChoiceMenu(ChoiceData data)
	{
	}
}
