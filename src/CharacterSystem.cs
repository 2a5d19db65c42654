using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MessagePack;
using UnityEngine.ResourceManagement.AsyncOperations;

public class CharacterSystem : MonoBehaviour
{

    public static CharacterSystem instance;

    [SerializeField]
    public List<CharacterDefinition> AvailableCharacters;

    public Dictionary<string, GameObject> CharacterPool = new();

	/// <summary>
	/// Removes a character from the center of the scene and deletes it.
	/// </summary>
	/// <param name="CharacterName">Character's name.</param>
	/// <param name="fadeDuration">Duration of the fade (default: 0.5f).</param>
	public void FadeOutCharacter(string CharacterName, float fadeDuration = 0.5f)
    {

    }
	
	/// <summary>
	/// Fades in a character with a state at a position.
	/// </summary>
	/// <param name="CharacterName">Character's name.</param>
	/// <param name="State">State to change the character to</param>
	/// <param name="x">x position</param>
	/// <param name="y">y position</param>
	/// <param name="fadeDuration">Duration of the fade (default: 0.5f).</param>
	public void FadeInCharacterWithStateAt(string CharacterName, string State, float x, float y, float fadeDuration = 0.5f)
	{

	}
}
