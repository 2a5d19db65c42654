using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class SavePrefabMgr : MonoBehaviour
{
    /// <summary>
    /// Sets the save information.
    /// </summary>
    /// <param name="info">The save information.</param>
    public void SetSaveInfo(SaveInfo info)
    {
        SaveInfo_GUIDField = info.Guid;
        GetSaveGUID();
    }

    /// <summary>
    /// Gets the GUID of the save information.
    /// </summary>
    /// <returns>The GUID of the save information.</returns>
    public string GetSaveGUID()
    {
        return (SaveInfo_GUIDField == null) ? "ERROR: GUID not set" : SaveInfo_GUIDField;
    }
}
