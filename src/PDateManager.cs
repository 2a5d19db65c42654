/*
 * Stores a time in hours; each set also refreshes the date text from Clock.
 */
using TMPro;
using UnityEngine;

public partial class PDateManager : MonoBehaviour
{
    public long TimeInHours
    {
        get
        {
            return TimeInHoursField;
        }
        set
        {
            TimeInHoursField = value;
            DateText.GetComponent<TextMeshProUGUI>().text = Clock.GetCurrentDateAsStringInDigits();
        }
    }
}
