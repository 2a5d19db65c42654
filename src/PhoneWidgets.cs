using System;
using UnityEngine;

public partial class PAnimationManager
{
    private bool OpenBool;
    private bool Animating;

    /// <summary>
    /// The black background behind the phone (a RawImage).
    /// </summary>
    public GameObject BackgroundImage;

    /// <summary>
    /// The phone's body, moved on and off screen.
    /// </summary>
    public GameObject UIImagePrefab;
}

public partial class PPageItemManager
{
    private PageItemsObj PageItemsField = new();

    public GameObject GetIndex(int index)
    {
        return PageItems.pageItems[index];
    }
}

/// <summary>
/// The ten items of a phone page.
/// </summary>
[Serializable]
public class PageItemsObj
{
    public GameObject[] pageItems = new GameObject[10];
}

public partial class PPageDotPrefabMgr
{
    private bool BigDotField;
}

public partial class PSignalManager
{
    private int SignalStrengthField;
}

public partial class PClockManager
{
    private int CurrentTimeInSecondsField;
    public GameObject HoursText;
    public GameObject MinsColonText;
    public GameObject MinutesText;
}

public partial class PDateManager
{
    private long TimeInHoursField;
    public GameObject DateText;
}

/// <summary>
/// The phone's clock.
/// </summary>
public static class Clock
{
    /// <summary>
    /// Set while the phone is restricted.
    /// </summary>
    public static bool Pause;

    public static int GetCurrentHours(int seconds)
    {
        return seconds / 3600 % 24;
    }

    public static int GetCurrentMinutes(int seconds)
    {
        return seconds / 60 % 60;
    }

    /// <summary>
    /// The date of the hours that PDateManager.TimeInHours holds, counted from 1970-01-01, as digits.
    /// </summary>
    public static string GetCurrentDateAsStringInDigits()
    {
        return DateTime.UnixEpoch.AddHours(UnityEngine.Object.FindFirstObjectByType<PDateManager>(FindObjectsInactive.Include).TimeInHours).ToString("yyyy/MM/dd");
    }
}
