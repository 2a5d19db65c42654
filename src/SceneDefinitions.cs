using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A background the BackgroundSystem can show.
/// </summary>
[Serializable]
public class BackgroundDefinition
{
	public string Name;
}

/// <summary>
/// A shown background; the sprite of state S of background B is Resources/Backgrounds/B_S.
/// </summary>
public class BackgroundBehavior : MonoBehaviour
{
	public string BackgroundName;
	public string _state;
	public GameObject _gameObject;
	public Image _image;

	public void StartState(string StateName)
	{
		ChangeState(StateName);
	}

	public void ChangeState(string StateName)
	{
		_state = StateName;
		_image.sprite = Resources.Load<Sprite>($"Backgrounds/{BackgroundName}_{StateName}");
	}
}

/// <summary>
/// A character the CharacterSystem can show.
/// </summary>
[Serializable]
public class CharacterDefinition
{
	public string Name;
}

/// <summary>
/// The game's audio clips, by key, from Resources/Audio.
/// </summary>
public static class AudioDB
{
	public static class LoadedAudio
	{
		public static UnityEngine.Object Load(string Key)
		{
			return Resources.Load<AudioClip>($"Audio/{Key}");
		}
	}
}
