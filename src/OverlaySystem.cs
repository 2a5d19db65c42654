/*
 * Drives overlays through one Animator and one text field: fading fires its "Show" and "Hide"
 * triggers, and text updates write into the history text. The loading overlay calls reuse that
 * same animator and text, so loading and history act on one element. Alerts go to a serialized
 * PopupAlertManager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class OverlaySystem : MonoBehaviour
{
    public static OverlaySystem instance;

    [SerializeField] private Animator dialogueHistoryAnimator;
    [SerializeField] private TMP_Text dialogueHistoryText;

    /// <summary>
    /// The action must match a trigger parameter on the assigned Animator controller.
    /// </summary>
    private void DialogueHistoryAnimatorControl(string action)
    {
        dialogueHistoryAnimator.SetTrigger(action);
    }

    public void DialogueHistoryFadeIn()
    {
        DialogueHistoryAnimatorControl("Show");
    }

    public void DialogueHistoryFadeOut()
    {
        DialogueHistoryAnimatorControl("Hide");
    }

    public void SetDialogueHistoryText(string text)
    {
        dialogueHistoryText.text = text;
    }

    public void UpdateLoadingInfo(LoadingOverlay_Info info)
    {
        // Replaces the whole history text with the info's string form.
        dialogueHistoryText.text = info.ToString();
    }

    public void ShowLoadingOverlay()
    {
        DialogueHistoryAnimatorControl("Show");
    }

    public void HideLoadingOverlay()
    {
        DialogueHistoryAnimatorControl("Hide");
    }

    [SerializeField] private PopupAlertManager popupAlert;

    public void DisplayAlert(string text, float timeout)
    {
        DebugOut("popup alert PopupAlert.instance");
        popupAlert.DisplayAlert(text, timeout);
    }

}
