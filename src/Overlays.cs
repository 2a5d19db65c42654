using System;
using System.Collections.Concurrent;
using UnityEngine;

public partial class OverlaySystem
{
    void Awake()
    {
        if (OverlaySystem.instance == null)
            OverlaySystem.instance = this;
    }
}

public partial class DialogueHistoryManager
{
    /// <summary>
    /// The object whose TextMeshProUGUI shows the history.
    /// </summary>
    public GameObject DialogueHistoryText;
}

/// <summary>
/// What a loading step reports.
/// </summary>
public class LoadingOverlay_Info
{
    public string Phase;
    public string Details;

    public override string ToString() => $"{Phase}: {Details}";
}

public enum MessageBoxResult
{
    OK,
    Cancel,
}

/// <summary>
/// Runs queued actions on the main thread, once each and in order, every frame.
/// </summary>
public class UnityMainThread : MonoBehaviour
{
    static readonly ConcurrentQueue<Action> Queue = new();

    public static void EnqueueOnUnity(Action action)
    {
        Queue.Enqueue(action);
    }

    void Update()
    {
        while (Queue.TryDequeue(out Action action))
            action();
    }
}

/// <summary>
/// The dialogue box's parts.
/// </summary>
[Serializable]
public class DialogueContainer
{
    public GameObject root;
    public TMPro.TextMeshProUGUI nameText;
    public TMPro.TextMeshProUGUI dialogueText;
}
