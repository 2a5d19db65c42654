using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;


public class FileManager
{
	/// <summary>
	/// Gets all files in a specified path.
	/// </summary>
	/// <param name="filesPath">The path to the directory.</param>
	/// <returns>An array of file names in the directory.</returns>
	public static string[] GetAllFilesInPath(string filesPath)
	{
		// Create an array to hold the file names
		string[] files = new string[0];

		// Check if the directory exists
		if (!Directory.Exists(filesPath))
		{
			// Return an empty array if the directory does not exist
			return files;
		}

		// Create a directory info object for the specified path
		DirectoryInfo dir = new(filesPath);

		// Get information about the files in the directory
		FileInfo[] info = dir.GetFiles("*.*");

		// Resize the files array to hold all file names
		files = new string[info.Length];

		// Populate the files array with file names
		for (int count = 0; count < info.Length; count++)
		{
			files[count] = info[count].Name;
		}

		// Return the array of file names
		return files;
	}

	/// <summary>
	/// Reads a text file and returns its contents as a list of strings.
	/// </summary>
	/// <param name="filePath">The path to the file.</param>
	/// <param name="includeBlankLines">Indicates whether to include blank lines in the result.</param>
	/// <param name="AbsolutePath">Indicates whether the path is absolute or relative.</param>
	/// <returns>A list of strings containing the lines from the file.</returns>
	public static List<string> ReadTextFile(string filePath, bool includeBlankLines = true, bool AbsolutePath = false)
	{
		List<string> lines = new();

		// Check if the path is relative and adjust accordingly
		if (!AbsolutePath)
		{
			filePath = Path.Combine(Application.streamingAssetsPath, filePath);
		}

		// Read all lines from the file
		string[] fileLines = File.ReadAllLines(filePath);
		foreach (string line in fileLines)
		{
			// Split lines by newline character
			lines.AddRange(line.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
		}

		// Remove blank lines if specified
		if (!includeBlankLines)
		{
			lines.RemoveAll(string.IsNullOrWhiteSpace);
		}

		return lines;
	}
	/// <summary>
	/// Reads a text asset and returns its contents as a list of strings.
	/// </summary>
	/// <param name="filePath">The path to the text asset.</param>
	/// <param name="includeBlankLines">Indicates whether to include blank lines in the result.</param>
	/// <returns>A list of strings containing the lines from the text asset.</returns>
	public static List<string> ReadTextAsset(string filePath, bool includeBlankLines = true)
	{
		// Load the text asset from the specified path
		TextAsset asset = Resources.Load<TextAsset>(filePath);
		return ReadTextAsset(asset, includeBlankLines);
	}

	/// <summary>
	/// Reads a text asset and returns its contents as a list of strings.
	/// </summary>
	/// <param name="asset">The text asset.</param>
	/// <param name="includeBlankLines">Indicates whether to include blank lines in the result.</param>
	/// <returns>A list of strings containing the lines from the text asset.</returns>
	public static List<string> ReadTextAsset(TextAsset asset, bool includeBlankLines = true)
	{
		List<string> lines = new();

		// Get the text from the asset and split it by newline characters
		string[] assetLines = asset.text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
		foreach (string line in assetLines)
		{
			lines.AddRange(line.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
		}

		// Remove blank lines if specified
		if (!includeBlankLines)
		{
			lines.RemoveAll(string.IsNullOrWhiteSpace);
		}

		return lines;
	}
}
