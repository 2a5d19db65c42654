/*
 * Component that OverlaySystem hands alert text and a timeout, which defaults to two seconds.
 */
using TMPro;
using UnityEngine;

public class PopupAlertManager : MonoBehaviour
{
    public void DisplayAlert(string message, float timeout = 2f)
    {
    }
}
