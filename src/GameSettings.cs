using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using MessagePack;


[Serializable]
[MessagePackObject]
public class GameSettings
{
    /// <summary>
    /// Gets or sets the save information.
    /// </summary>
    [Key(0)]
    public List<SaveInfo> SaveInfos { get; set; } = new();
    public static async Task<GameSettings> LoadSettings(string path)
    {
        // Retrieves the settings file path
        string settingsFilePath = FilePaths.GetSettingsPath();

        // Creates the settings file if it doesn't exist
        if (!File.Exists(settingsFilePath))
        {
            await File.WriteAllBytesAsync(settingsFilePath, MessagePackSerializer.Serialize(new GameSettings() { SaveInfos = new() }));
        }
        

        // Deserializes the settings file
        GameSettings settings = MessagePackSerializer.Deserialize<GameSettings>(await File.ReadAllBytesAsync(settingsFilePath));

        // Checks if the settings file is null
        if (settings == null)
        {
            Debug.LogError("Failed to load game settings.");
            return null;
        }

        // Returns the deserialized settings
        return settings;
    }

    /// <summary>
    /// Saves the game settings to a file.
    /// </summary>
    /// <param name="settings">The settings to save.</param>
    /// <returns>True if the settings were successfully saved; otherwise, false.</returns>
    public static async Task<bool> SaveSettings(GameSettings settings, string path = null)
    {
        // Gets the path to the settings file
        string settingsFilePath = FilePaths.GetSettingsPath();

        // Check if the settings file exists
        if (!File.Exists(settingsFilePath))
        {
            File.WriteAllBytes(settingsFilePath, MessagePackSerializer.Serialize(new GameSettings() { SaveInfos = new() }));
        }

        // Serializes the state to byte array
        byte[] stateData = MessagePackSerializer.Serialize(settings);

        // Save the state to a file
        await File.WriteAllBytesAsync(settingsFilePath, stateData);

        // Check if the state file was successfully written
        if (!File.Exists(settingsFilePath))
        {
            Debug.LogError("Failed to save game settings.");
            return false;
        }

        return true;
    }
}
