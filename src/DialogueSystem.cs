/*
 * Holds a dialogue container and sets DialogueSystem.instance to the first instance that wakes;
 * later instances leave it unchanged.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueSystem : MonoBehaviour
{
    public DialogueContainer dialogueContainer;
    public static DialogueSystem instance;

    /// <summary>
    /// The texts the text architect has shown.
    /// </summary>
    public List<string> CachedTexts = new();

    public void Awake()
    {
        if (DialogueSystem.instance == null)
            DialogueSystem.instance = this;
    }
}
