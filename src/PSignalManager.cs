/*
 * Holds the signal strength; each set logs the value and then stores it.
 */
using TMPro;
using UnityEngine;

public partial class PSignalManager : MonoBehaviour
{
    public int SignalStrength
    {
        get
        {
            return SignalStrengthField;
        }
        set
        {
            Debug.Log(value);
            SignalStrengthField = value;
        }
    }
}
