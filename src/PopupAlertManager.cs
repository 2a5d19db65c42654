/*
 * Component that OverlaySystem hands alert text and a timeout, which defaults to two seconds.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class PopupAlertManager : MonoBehaviour
{
    public void DisplayAlert(string message, float timeout = 2f)
    {
        TMP_Text alertText = GetComponent<TMP_Text>();
        alertText.text = message;
        alertText.enabled = true;
        StopAllCoroutines();
        StartCoroutine(HideAfter(alertText, timeout));
    }

    IEnumerator HideAfter(TMP_Text alertText, float timeout)
    {
        yield return new WaitForSeconds(timeout);
        alertText.enabled = false;
    }
}
