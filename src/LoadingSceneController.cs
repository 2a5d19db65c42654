/*
 * Holds loading-progress text fields and a message box. UpdateIfChanged skips null fields and
 * unchanged text; otherwise it queues the assignment on the Unity main thread and writes an empty
 * string for null.
 */
using TMPro;
using UnityEngine;

public class LoadingSceneController : MonoBehaviour
{
    public TMP_Text PhaseTmpro;
    public TMP_Text DetailsTmpro;
    public TMP_Text BytesTextTmpro;
    public TMP_Text Percent0100Tmpro;
    public TMP_Text LargeTitleTmpro;
    public MessageBox messageBox;

    protected void UpdateIfChanged(TMP_Text field, string value)
    {
        if (field == null) return;
        if (field.text == value) return;
        UnityMainThread.EnqueueOnUnity(() => { field.text = value ?? ""; });
    }
}
