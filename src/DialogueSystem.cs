/*
 * Holds a dialogue container and sets DialogueSystem.instance to the first instance that wakes;
 * later instances leave it unchanged.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueSystem : MonoBehaviour
{
    public DialogueContainer dialogueContainer;
    public static DialogueSystem instance;

    public void Awake()
    {
        if (DialogueSystem.instance == null)
            DialogueSystem.instance = this;
    }
}
