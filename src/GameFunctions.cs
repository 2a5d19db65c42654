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
    }

    [Preserve]
    [GameCommand("")]
    public void PlayAudio(string Key)
    {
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
    }

    [Preserve]
    [GameCommand("")]
    public void WaitInput()
    {
        // Set wait for input to true
        Debug.Log("Wait for input");
    }

    [Preserve]
    [GameCommand("")]
    public void UnHideDialogueBox()
    {
        
    }

    [Preserve]
    [GameCommand("")]
    public void HideDialogueBox()
    {
        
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
        Clock.Pause = true;
    }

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
    }

    [Preserve]
    [GameCommand("")]
    public void SetCharacterUIIndexToTop(string CharName)
    {
	}
    [Preserve]
    [GameCommand("")]
    public void SetCharacterUIIndex(string CharName, int index)
    {
	}
    [Preserve]
    [GameCommand("")]
    public void HideCharacter(string CharName, float duration = 0.5f)
    {
        if (CharacterSystem.instance == null)
        {
            return;
        }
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
	}

    [Preserve]
    [GameCommand("")]
    public void SetCharacterScale(string CharName, float x, float y)
    {
	}

    [Preserve]
    [GameCommand("")]
    public void MoveCharacterToPos(string CharName, float x, float y, float duration = 0.5f)
    {
    }

    [Preserve]
    [GameCommand("")]
    public void Say(string name, string text)
	{
		// Check if the current line contains line numbers
		if (Variables.Lines[GameManager.instance.State.CurrentLine].Length > 0)
		{
			// Set the old history text to the current history text
			Variables.OldHistoryText = Variables.CurrentHistoryText;

			string OldHistoryText_0 = Variables.OldHistoryText;

			// Replace MSG tags with general tags (<redacted> and <#000000> to <redacted> and <color=black> for example)
			string parsedHistoryText = OldHistoryText_0;
			parsedHistoryText = Functions.ParseText(parsedHistoryText);

			// Check if the old history text is not empty
			if (Variables.OldHistoryText != null)
			{
				// Check if the old history text matches the parsed history text
				if (parsedHistoryText == Variables.OldHistoryText)
				{
					return;
				}
			}

			// Check if the text exists
			if (text != null)
			{
				// Set the current history text to the parsed history text
				Variables.CurrentHistoryText = parsedHistoryText;

				string CurrentHistoryText_0 = Variables.CurrentHistoryText;

				GameFunctionsInstance.DialogueHistory = name + ": " + CurrentHistoryText_0 + " " + "~";
			}
		}
	}

    [Preserve]
    [GameCommand("")]
    public void Goto(string destination)
    {
        GameManager.instance.State.CurrentLine = Variables.Labels[destination];
    }

    [Preserve]
    [GameCommand("")]
    public void DisplayChoice(string choiceKey)
    {
        
    }

    [Preserve]
    [GameCommand("")]
    public void RemoveChoiceItem(string choiceKey, string itemkey)
    {
        GameManager.instance.State.ChoiceDataDict[choiceKey].Items.Remove(itemkey);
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
        Variables.ChoiceDataDict[choiceKey].Items.Add(key, new ChoiceItemData(Variables.ChoiceDataDict[choiceKey].Items.Count, text, destination));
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
            Variables.CurrentHistoryText += Variables.RedactedTextToAdd[0].ToString() + Variables.RedactedTextToAdd[1].ToString();

            Variables.RedactedTextToAdd = Variables.RedactedTextToAdd[2..];

            // Hurry up
            if (IsTextHurried)
            {
                Variables.RevealDelay = Variables.RevealDelayHurry;
            }

            ////////////////// Wait for input to continue //////////////////
            while (IsTextBuilding)
            {
                // Is text finished building
                if (Variables.RedactedTextToAdd.Length <= 0)
                {
                    IsTextBuilding = false;
                    break;
                }
            }

            if (IsTextBuilding)
            {
                IsWaitingForInput = true;
            }

            // Wait for input to continue
            while (IsTextBuilding)
            {
                if (IsTextFinished == true)
                {
                    Variables.CurrentHistoryText += ">>?";
                    break;
                }
            }

            IsWaitingForInput = false;

            if (IsTextBuilding)
            {
                IsTextBuilding = false;
                break;
            }
        }
    }

    #region Dialogue Effects

    public void TextArchitectBuild(string text)
    {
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
