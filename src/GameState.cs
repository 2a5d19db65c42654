using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using MessagePack;


[Serializable]
[MessagePackObject]
public partial class GameState
{
	[Key(0)]
	/// <summary>
	/// Dictionary to store integer variables.
	/// </summary>
	public Dictionary<string, int> IntVariables;
	[Key(1)]
	/// <summary>
	/// Dictionary to store float variables.
	/// </summary>
	public Dictionary<string, float> FloatVariables;
	[Key(2)]
	/// <summary>
	/// Dictionary to store string variables.
	/// </summary>
	public Dictionary<string, string> StringVariables;
	[Key(3)]
	/// <summary>
	/// Dictionary to store bool variables.
	/// </summary>
	public Dictionary<string, bool> BoolVariables;
	[Key(4)]
	/// <summary>
	/// The name of the current script.
	/// </summary>
	public string CurrentScript;
	[Key(5)]
	/// <summary>
	/// The current line number.
	/// </summary>
	public int CurrentLine;
	[Key(6)]
	/// <summary>
	/// The key of the home screen background.
	/// </summary>
	public string HomeScreenBackgroundKey;
	[Key(7)]
	/// <summary>
	/// Dictionary to store choice data entries.
	/// </summary>
	public Dictionary<string, ChoiceData> ChoiceDataDict;
	[Key(8)]
	/// <summary>
	/// Dictionary to store labels and their corresponding line numbers.
	/// </summary>
	public Dictionary<string, int> Labels;
	[Key(9)]
	public (string FileName, string PrebuiltState) LastBackground;

	public static string DefaultSavePath
	{
		get
		{
			if (SaveState_RelativeField == null)
			{
				throw new ArgumentNullException(nameof(SaveState_RelativeField));
			}
			return SaveState_RelativeField;
		}
	}

	public static async Task<GameState> LoadState(string path)
	{
		// Gets the path to the save file
		string stateFilePath = FilePaths.GetSavePath(path);

		// Check if the save file exists
		if (!File.Exists(stateFilePath))
		{
			// Create a new state file is one with the path doesn't exist
			await File.WriteAllTextAsync(stateFilePath, "{}");
		}

		try
		{
			// Deserializes the save file
			byte[] data = await File.ReadAllBytesAsync(stateFilePath);

			// Return the deserialized data
			return MessagePackSerializer.Deserialize<GameState>(data);
		}
		catch (Exception e)
		{
			Debug.LogError("Failed to load game state: " + e.Message);

			// Return null if an exception is thrown
			return null;
		}
	}

	public static async Task<bool> SaveState(GameState state, string path = null)
	{
		try
		{
			// Serializes the state to byte array
			byte[] stateData = MessagePackSerializer.Serialize(state);

			// Gets the path to the save file
			string stateFilePath = FilePaths.GetSavePath(path);

			// Check if the save file exists
			if (!File.Exists(stateFilePath))
			{
				// Create a new state file is one with the path doesn't exist
				await File.WriteAllTextAsync(stateFilePath, "{}");
			}

			// Save the state to a file
			await File.WriteAllBytesAsync(stateFilePath, stateData);

			// Check if the state file was successfully written
			if (!File.Exists(stateFilePath))
			{
				Debug.LogError("Failed to save game state.");
				return false;
			}

			return true;
		}
		catch (Exception e)
		{
			Debug.LogError("Failed to save game state: " + e.Message);
			return false;
		}
	}
}
