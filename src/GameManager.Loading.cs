using System.IO;
using System.Linq;
using UnityEngine;

public partial class GameManager
{
	private GameSettings SettingsField;

	private GameState StateField;

	private APIMan APIManField = new();

	private bool isLoadedField;

	/// <summary>
	/// Makes a new game state as soon as the object wakes, so the systems that wake after it can fill it.
	/// </summary>
	void Awake()
	{
		if (GameManager.instance == null)
			GameManager.instance = this;
		StateField = new GameState();
		ResetState();
	}

	/// <summary>
	/// Loads the settings, creates the saves folder, makes the last save the default one and raises OnLoaded.
	/// </summary>
	void Start()
	{
		SettingsField = GameSettings.LoadSettings(FilePaths.GetSettingsPath()).GetAwaiter().GetResult();
		Directory.CreateDirectory(FilePaths.GetSaveRootPath());
		GameState.SaveState_RelativeField = Settings.SaveInfos.LastOrDefault()?.Guid;
		isLoadedField = true;
		Debug.Log("GameManager loaded.");
		OnLoaded?.Invoke(this, State);
	}
}

public partial class GameState
{
	/// <summary>
	/// The GUID of the save that loads by default.
	/// </summary>
	public static string SaveState_RelativeField;
}
