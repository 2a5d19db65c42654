using System;
using System.IO;
using UnityEngine;

public class FilePaths
{
    public static readonly string PersistantDataPath = Application.persistentDataPath;
    public static readonly string StreamingAssetsPath = Application.streamingAssetsPath;

    /// <summary> 
    /// Gets the root path for save files.
    /// </summary>
    /// <returns>The root path for save files.</returns>
    public static string GetSaveRootPath()
    {
        string Path = Application.persistentDataPath;

        // Check if the application is running in GALSARIA mode
        if (Path.Contains("GALSARIA"))
        {
            Path = Path + @"\" + "saves";
        }
        else
        {
            Path = Path + @"/" + "saves";
        }
        return Path;
    }


    /// <summary>
    /// Gets the path for a save file.
    /// </summary>
    /// <param name="SaveGUID">The GUID of the save.</param>
    /// <returns>The path for the save file.</returns>
    public static string GetSavePath(string SaveGUID)
    {
        string Path = Application.persistentDataPath;
        if (Path.Contains("GALSARIA"))
        {
            // GALSARIA mode
            if (GameManager.instance.Settings.SaveInfos.Find(n => n.Guid == SaveGUID) != null)
            {
                Path = Path + @"\" + "saves" + @"\" + SaveGUID;
            }
            else
            {
                Path = Path + @"\" + "saves" + @"\" + SaveGUID + @"\";
            }
        }
        else
        {
            // Not GALSARIA mode
            if (GameManager.instance.Settings.SaveInfos.Find(n => n.Guid == SaveGUID) != null)
            {
                Path = Path + @"/" + "saves" + @"/" + SaveGUID;
            }
            else
            {
                Path = Path + @"/" + "saves" + @"/" + SaveGUID + @"/";
            }
        }

        return Path;
    }

    /// <summary>
    /// Gets the path for the settings file.
    /// </summary>
    /// <returns>The path for the settings file.</returns>
    public static string GetSettingsPath()
    {
        return Application.persistentDataPath + @"/settings.msg";
    }
}
