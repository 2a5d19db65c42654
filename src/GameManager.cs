using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Singleton instance of the GameManager.
	/// </summary>
	public static GameManager instance { get; private set; }

	/// <summary>
	/// Gets the current game settings.
	/// </summary>
	public GameSettings Settings => SettingsField;

	/// <summary>
	/// Gets the current game state.
	/// </summary>
	public GameState State => StateField;

	public APIMan ApiManager => APIManField;

	public bool isLoaded => isLoadedField;

	public event EventHandler<GameState> OnLoaded;



	public APICreds GetApiCredentials()
	{
		return APIMan.Creds;
	}

	/// <summary>
	/// Saves the current game data.
	/// </summary>
	/// <returns>A Task representing the asynchronous operation.</returns>
	public async Task SaveGameDataAsync(string path)
	{
		if (State == null)
		{
			Debug.LogError("Failed to save game state: " + path);
			return;
		}
		if (Settings.SaveInfos.Find(n => n.Guid == path) == null)
		{
			Settings.SaveInfos.Add(new SaveInfo { Guid = path });
		}
		GameState.SaveState_RelativeField = path;

		bool Settingssuccessed = await GameSettings.SaveSettings(Settings);
		if (!Settingssuccessed)
		{
			Debug.LogError("Failed to save game settings.");
			return;
		}

		bool Statesuccessed = await GameState.SaveState(State, path);
		if (!Statesuccessed)
		{
			Debug.LogError("Failed to save game state.");
			return;
		}
	}

	/// <summary>
	/// Resets the game state.
	/// </summary>
	public void ResetState()
	{
		State.IntVariables = new();
		State.FloatVariables = new();
		State.StringVariables = new();
		State.BoolVariables = new();
		State.CurrentScript = "ClassRoom1";
		State.CurrentLine = 0;
		State.HomeScreenBackgroundKey = "City_Day";
		State.ChoiceDataDict = new();
		State.Labels = new();
	}

	/// <summary>
	/// Loads game data asynchronously.
	/// </summary>
	/// <returns>A Task representing the asynchronous operation.</returns>
	public async Task<bool> LoadGameDataAsync(string Path = null)
	{
		Debug.Log("Loading game data...");
		GameState State = await GameState.LoadState(Path ?? GameState.DefaultSavePath);
		if (State == null)
		{
			Debug.LogError("Failed to load game state.");
			return false;
		}
		StateField = State;
		OnLoaded?.Invoke(this, State);
		return true;
	}
}
