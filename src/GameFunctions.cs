/*
 * Holds the script commands, each tagged GameCommand("") so that it answers to its own method
 * name, plus the dialogue history buffer. Most commands forward to a scene singleton (audio,
 * backgrounds, characters, dialogue box, phone or choices), and several return quietly when that
 * singleton is missing. Goto and the choice commands read and change the shared Variables tables
 * and the current line in GameManager's state. Commands that adjust a character already on screen
 * go through PooledCharacter, which logs an error and gives null for names not currently shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

using UnityEngine.Scripting;

[Preserve]
public partial class GameFunctions
{
    public CanvasScaler MainCanvasScaler;

    /// <summary>
    /// Assigning appends rather than replaces: the first set creates the builder and later sets add
    /// to its end, so setting "A: hi ~" then "B: yo ~" reads back as "A: hi ~B: yo ~". Before any
    /// set, the getter gives null.
    /// </summary>
    public string DialogueHistory {
		get 
		{
			return DialogueHistoryField?.ToString();
		}
        set
        {
            if (DialogueHistoryField == null)
            {
                DialogueHistoryField = new(value);
                return;
            }
            DialogueHistoryField.Insert(DialogueHistoryField.Length, value);
        }
    }

    public bool IsTextArchitectBuilding {
        get 
        {
            return IsTextBuilding;
        }
    }

    public bool ReqOpenPhone()
    {
        return true;
    }

    [Preserve]
    [GameCommand("")]
    public void StopAudio()
    {
        AudioManager.instance.StopAudio();
        // The playing-music key in the story state is kept in step with playback; null means
        // nothing is playing.
        StoryManager.instance.プレイ中の音楽.Value = null;
    }

    [Preserve]
    [GameCommand("")]
    public void PlayAudio(string Key)
    {
        AudioManager.instance.PlayAudio(Key);
        StoryManager.instance.プレイ中の音楽.Value = Key;
    }

    [Preserve]
    [GameCommand("")]
    public void ClearDialogueHistory()
    {
        DialogueHistoryField.Clear();
    }

    [Preserve]
    [GameCommand("")]
    public void SetNameColorRgb(int r, int g, int b)
    {
        // Set the box color
        Debug.Log("Set name box color to " + r + ", " + g + ", " + b);
        // Channels are divided by 255f to get Unity's 0–1 range, so 255, 128, 0 becomes roughly
        // (1, 0.502, 0).
        DialogueSystem.instance.dialogueContainer.nameText.color = new Color(r / 255f, g / 255f, b / 255f);
    }

    [Preserve]
    [GameCommand("")]
    public void WaitInput()
    {
        // Set wait for input to true
        Debug.Log("Wait for input");
        // This only raises the flag; the method itself returns at once.
        IsWaitingForInput = true;
    }

    [Preserve]
    [GameCommand("")]
    public void UnHideDialogueBox()
    {
        DialogueSystem.instance.dialogueContainer.root.SetActive(true);
    }

    [Preserve]
    [GameCommand("")]
    public void HideDialogueBox()
    {
        DialogueSystem.instance.dialogueContainer.root.SetActive(false);
    }

    [Preserve]
    [GameCommand("")]
    public void UnrestrictPhone()
    {
        // Enable the phone icon to the home screen
        Clock.Pause = false;
    }

    [Preserve]
    [GameCommand("")]
    public void RestrictPhone(string message)
    {
        // Set a phone error message
        PhoneRestrictionMessage = message;
        // The message is stored before the clock is paused. UnrestrictPhone only unpauses and
        // leaves the message as it is.
        Clock.Pause = true;
    }

    /// <summary>
    /// CommandInvoker.InvokeAsync awaits commands that return a Task, so this delay holds the
    /// script for msDelay milliseconds.
    /// </summary>
    [Preserve]
    [GameCommand("")]
    public async Task SleepAsync(int msDelay)
    {
        // Wait for a set about of milliseconds
        await Task.Delay(msDelay);
    }

    [Preserve]
    [GameCommand("")]
    public void OpenPhone()
    {
        // Call the open phone function in the phone system
        if (InGameCellphoneSystem.instance == null)
        {
            return;
        }
        InGameCellphoneSystem.instance.OpenPhone();
    }

    [Preserve]
    [GameCommand("")]
    public void ClosePhone()
    {
        // Call the close phone function in the phone system
        if (InGameCellphoneSystem.instance == null)
        {
            return;
        }
        InGameCellphoneSystem.instance.ClosePhone();
    }

    [Preserve]
    [GameCommand("")]
    public void DisplayAlert(string text, float timeout = 2f)
    {
        // Call the DisplayAlert in phone system
        if (InGameCellphoneSystem.instance == null)
        {
            return;
        }
        OverlaySystem.instance.DisplayAlert(text, timeout);
    }

    [Preserve]
    [GameCommand("")]
    public void SetBackground(string BackgroundName, string StateName)
    {
        // Set the background
        if (BackgroundSystem.instance == null)
        {
            return;
        }
        BackgroundSystem.instance.SetBackground(BackgroundName, StateName);
    }

    [Preserve]
    [GameCommand("")]
    public void SetCharacterUIIndexToBottom(string CharName)
    {
        // UI draws later siblings on top, so first sibling puts the character behind the others
        // and last sibling puts it in front.
        PooledCharacter(CharName)?.transform.SetAsFirstSibling();
    }

    [Preserve]
    [GameCommand("")]
    public void SetCharacterUIIndexToTop(string CharName)
    {
        PooledCharacter(CharName)?.transform.SetAsLastSibling();
	}
    [Preserve]
    [GameCommand("")]
    public void SetCharacterUIIndex(string CharName, int index)
    {
        PooledCharacter(CharName)?.transform.SetSiblingIndex(index);
	}
    [Preserve]
    [GameCommand("")]
    public void HideCharacter(string CharName, float duration = 0.5f)
    {
        if (CharacterSystem.instance == null)
        {
            return;
        }
        CharacterSystem.instance.FadeOutCharacter(CharName, duration);
    }

    [Preserve]
    [GameCommand("")]
    public void ShowCharacter(string CharName, string State, float x, float y, float duration = 0.5f)
    {
        if (CharacterSystem.instance == null)
        {
            return;
        }
        CharacterSystem.instance.FadeInCharacterWithStateAt(CharName, State, x, y, duration);
    }

    [Preserve]
    [GameCommand("")]
    public void SetCharacterSize(string CharName, float x, float y)
    {
        PooledCharacter(CharName)?.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
	}

    [Preserve]
    [GameCommand("")]
    public void SetCharacterScale(string CharName, float x, float y)
    {
        PooledCharacter(CharName)?.transform.localScale = new Vector3(x, y, 1f);
	}

    [Preserve]
    [GameCommand("")]
    public void MoveCharacterToPos(string CharName, float x, float y, float duration = 0.5f)
    {
        GameObject character = PooledCharacter(CharName);
        if (character != null)
        {
            StartCoroutine(MoveOverTime(character.transform, new Vector3(x, y, 0f), duration));
        }
    }

    [Preserve]
    [GameCommand("")]
    public void Say(string name, string text)
	{
		DialogueSystem.instance.dialogueContainer.nameText.text = name;
		// This is captured before BuildDialogue so that the comparison below sees the history text
		// from before this line.
		string previousHistoryText = Variables.CurrentHistoryText;
		BuildDialogue(text);

		// Check if the current line contains line numbers
		if (Variables.Lines[GameManager.instance.State.CurrentLine].Length > 0)
		{
			// Set the old history text to the history text from before this line
			Variables.OldHistoryText = previousHistoryText;

			// Replace MSG tags with general tags (<redacted> and <#000000> to <redacted> and <color=black> for example)
			string parsedHistoryText = Functions.ParseText(text);

			// Check if the old history text is not empty
			if (Variables.OldHistoryText != null)
			{
				// Check if the old history text matches the parsed history text
				if (parsedHistoryText == Variables.OldHistoryText)
				{
					// When the parsed text equals the previous history text, no new history entry
					// is added.
					return;
				}
			}

			// Check if the text exists
			if (text != null)
			{
				// Set the current history text to the parsed history text
				Variables.CurrentHistoryText = parsedHistoryText;

				// Each entry takes the form "name: text ~", for example "Ann: Hello ~".
				GameFunctionsInstance.DialogueHistory = name + ": " + Variables.CurrentHistoryText + " " + "~";
			}
		}
	}

    [Preserve]
    [GameCommand("")]
    public void Goto(string destination)
    {
        // Labels maps label names to line numbers; a destination that is not there makes the
        // dictionary indexer throw.
        GameManager.instance.State.CurrentLine = Variables.Labels[destination];
    }

    [Preserve]
    [GameCommand("")]
    public void DisplayChoice(string choiceKey)
    {
        if (!Variables.ChoiceDataDict.TryGetValue(choiceKey, out ChoiceData data))
        {
            Debug.LogError("Choice data does not exist.");
            return;
        }
        ChoiceSystem.instance.choiceArchitect.ShowChoiceMenu(data);
    }

    [Preserve]
    [GameCommand("")]
    public void RemoveChoiceItem(string choiceKey, string itemkey)
    {
        // A missing item key is ignored by Remove, but a missing choiceKey makes the indexer
        // throw.
        Variables.ChoiceDataDict[choiceKey].Items.Remove(itemkey);
    }

    [Preserve]
    [GameCommand("")]
    public void AddChoiceItem(string choiceKey, string key, string text, string destination)
    {
        if (!Variables.ChoiceDataDict.ContainsKey(choiceKey))
        {
            Debug.LogError("Choice data does not exist.");
            return;
        }
        // The new item's Index is the current item count, so with two items present it gets 2.
        // TryAdd leaves an existing item with the same key untouched.
        Variables.ChoiceDataDict[choiceKey].Items.TryAdd(key, new ChoiceItemData(Variables.ChoiceDataDict[choiceKey].Items.Count, text, destination));
    }

    [Preserve]
    [GameCommand("")]
    public void NewChoice(string key)
    {
        if (Variables.ChoiceDataDict.ContainsKey(key))
        {
            Debug.LogError("Choice data already exists.");
            return;
        }

        Variables.ChoiceDataDict.Add(key, new ChoiceData());
    }

    [Preserve]
    [GameCommand("")]
    public void Append(string text)
    {
        while (IsTextBuilding)
        {
            // Each pass moves up to two characters from the pending text into the history text;
            // "abcde" moves "ab" and leaves "cde".
            int taken = Math.Min(2, Variables.RedactedTextToAdd.Length);
            Variables.CurrentHistoryText += Variables.RedactedTextToAdd[..taken];

            Variables.RedactedTextToAdd = Variables.RedactedTextToAdd[taken..];

            // Hurry up
            if (IsTextHurried)
            {
                Variables.RevealDelay = Variables.RevealDelayHurry;
            }

            ////////////////// Wait for input to continue //////////////////
            if (IsTextBuilding)
            {
                // Is text finished building
                if (Variables.RedactedTextToAdd.Length <= 0)
                {
                    // Building ends once no pending text remains.
                    IsTextBuilding = false;
                    break;
                }
            }

            if (IsTextBuilding)
            {
                IsWaitingForInput = true;
            }

            // Input already given
            if (IsTextBuilding && IsTextFinished == true)
            {
                Variables.CurrentHistoryText += ">>?";
            }

            IsWaitingForInput = false;
        }
    }

    /// <summary>
    /// The shown character of that name; an unknown one is logged as an error.
    /// </summary>
    GameObject PooledCharacter(string CharName)
    {
        // Looks the name up in CharacterSystem's pool of shown characters.
        if (CharacterSystem.instance.CharacterPool.TryGetValue(CharName, out GameObject character))
        {
            return character;
        }
        Debug.LogError("Character is not shown: " + CharName);
        return null;
    }

    IEnumerator MoveOverTime(Transform target, Vector3 destination, float duration)
    {
        Vector3 start = target.localPosition;
        // Each frame sets the position to the fraction timer/duration of the way there, so with
        // duration 0.5 it is halfway after 0.25 s. A zero or negative duration skips the loop.
        for (float timer = 0f; timer < duration; timer += Time.deltaTime)
        {
            target.localPosition = Vector3.Lerp(start, destination, timer / duration);
            yield return null;
        }
        // Snaps to the exact destination, since the last frame's fraction stays below 1.
        target.localPosition = destination;
    }

    #region Dialogue Effects

    public void TextArchitectBuild(string text)
    {
        // These wrappers forward to the static dialogue functions of the same names.
        GameFunctions.BuildDialogue(text);
    }

    public void TextArchitectAppend(string text)
    {
        GameFunctions.AppendDialogue(text);
    }

    public void TextArchitectHurry()
    {
        GameFunctions.HurryDialogue();
    }
    #endregion

}
