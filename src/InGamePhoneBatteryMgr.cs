/*
 * Holds the phone battery level, which starts at 100; each set logs the new value and stores it
 * without clamping.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGamePhoneBatteryMgr : MonoBehaviour
{
    float batteryLevel = 100;

    public float BatteryLevel
    {
        get
        {
            return batteryLevel;
        }
        set
        {
            Debug.Log(value);
            batteryLevel = value;
        }
    }
}
