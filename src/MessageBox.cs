/*
 * Shows or hides the box's root object and sets its text; DisplayMessage fills the message and
 * button labels.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    public GameObject RootGameObject;

    public TMPro.TMP_Text tmpro;

    public TMPro.TMP_Text okbtntmpro;

    public TMPro.TMP_Text cancelbtntmpro;


    public void Show(string text)
    {
        RootGameObject.SetActiveSafe(true);

        this.tmpro.text = text;
    }

    public void Hide()
    {
        RootGameObject.SetActiveSafe(false);
    }

    /// <summary>
    /// Does not activate the root, so call Show to make the box visible. The cancel label is shown
    /// only when its text exists.
    /// </summary>
    public void DisplayMessage(string message, string okButton, string cancelButton)
    {
        cancelbtntmpro.gameObject.SetActiveSafe(cancelButton.IsExists());

        this.tmpro.text = message;
        this.okbtntmpro.text = okButton;
        this.cancelbtntmpro.text = cancelButton;
    }
}
