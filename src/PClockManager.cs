/*
 * Stores the clock time in seconds. Each set rewrites the hours and minutes text as two digits
 * computed by Clock, so 5 shows as "05".
 */
using TMPro;
using UnityEngine;

public partial class PClockManager : MonoBehaviour
{
    public int CurrentTimeInSeconds
    {
        get
        {
            return CurrentTimeInSecondsField;
        }
        set
        {
            CurrentTimeInSecondsField = value;
            HoursText.GetComponent<TextMeshProUGUI>().text = Clock.GetCurrentHours(value).ToString("D2");
            MinsColonText.GetComponent<TextMeshProUGUI>().text = " : ";
            MinutesText.GetComponent<TextMeshProUGUI>().text = Clock.GetCurrentMinutes(value).ToString("D2");
        }
    }
}
