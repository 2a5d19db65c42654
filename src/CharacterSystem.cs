using System.Collections;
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

    void Awake()
    {
        if (CharacterSystem.instance == null)
            CharacterSystem.instance = this;
    }

	/// <summary>
	/// Removes a character from the center of the scene and deletes it.
	/// </summary>
	/// <param name="CharacterName">Character's name.</param>
	/// <param name="fadeDuration">Duration of the fade (default: 0.5f).</param>
	public void FadeOutCharacter(string CharacterName, float fadeDuration = 0.5f)
    {
		if (!CharacterPool.Remove(CharacterName, out GameObject character))
		{
			Debug.LogError("Character is not shown: " + CharacterName);
			return;
		}
		character.GetComponent<Image>().CrossFadeAlpha(0f, fadeDuration, false);
		StartCoroutine(DestroyAfter(character, fadeDuration));
    }

	IEnumerator DestroyAfter(GameObject character, float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(character);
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
		if (!AvailableCharacters.Exists(definition => definition.Name == CharacterName))
		{
			Debug.LogError("Character does not exist: " + CharacterName);
			return;
		}
		if (!CharacterPool.TryGetValue(CharacterName, out GameObject character))
		{
			character = new GameObject(CharacterName, typeof(Image));
			character.transform.SetParent(transform);
			CharacterPool[CharacterName] = character;
		}
		character.transform.localPosition = new Vector3(x, y, 0f);
		Image image = character.GetComponent<Image>();
		image.sprite = Resources.Load<Sprite>($"Characters/{CharacterName}_{State}");
		image.canvasRenderer.SetAlpha(0f);
		image.CrossFadeAlpha(1f, fadeDuration, false);
	}
}
