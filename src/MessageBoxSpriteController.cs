/*
 * Shows and hides a message box by firing "Show" and "Hide" triggers on its Animator. It sets the
 * message text and toggles whether the cancel button is visible. OnResultCallback holds a handler
 * for a MessageBoxResult that callers assign.
 */
using UnityEngine;

public class MessageBoxSpriteController : MonoBehaviour
{
    public System.Action<MessageBoxResult> OnResultCallback;

    [SerializeField] private Animator messageBoxAnimator;

    [SerializeField] private TMPro.TMP_Text text;
    [SerializeField] private TMPro.TMP_Text btnOK;
    [SerializeField] private TMPro.TMP_Text btnCancel;

    private void MessageAnimatorControl(string action)
    {
        messageBoxAnimator.SetTrigger(action);
    }

    public void FadeIn()
    {
        MessageAnimatorControl("Show");
    }

    public void FadeOut()
    {
        MessageAnimatorControl("Hide");
    }

    public void SetMessage(string message, bool CancelVisible)
    {
        this.text.text = message;
        // Only the cancel label's GameObject is toggled; the OK label keeps its current state.
        this.btnCancel.gameObject.SetActive(CancelVisible);
    }
}
