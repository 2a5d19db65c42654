using System;
using System.Collections;
using MessagePack;
using TMPro;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public partial class HomeScreenManager : MonoBehaviour
{
    public IEnumerator GetMessage(string msgPath, Action<string> onComplete)
    {
        if (msgPath.StartsWith("ERROR:"))
        {
            // If the path is invalid it is asumed to be text already to be displayed
            yield return msgPath.Split("ERROR:")[1]; // Split the error message and return the actual error message
            String actualmsg = msgPath.Split("ERROR:")[1]; // Split the error message

            onComplete(actualmsg); // Notify completion with the text
        }
        else
        {
            // Check if the text asset has finished loading
            AsyncOperationHandle<TextAsset> messageHandle = SavePrefabMgrField.LoadMessagePackAssetAsync(msgPath);
            while (!messageHandle.IsDone)
            {
                yield return null;
            }

            // Deserialize and get first entry
            TextAsset[] messageItems = MessagePackSerializer.Deserialize<TextAsset[]>(messageHandle.Result.bytes);
            String message = messageItems[0].text;

            onComplete(message); // Notify completion with the text
        }
    }

    /// <summary>
    /// Hides home screen buttons.
    /// </summary>
    public void HideHomeScreenButtons()
    {
        foreach (Transform button in transform)
        {
            button.gameObject.SetActive(false);
        }
    }

    /// <summary> 
    /// Shows home screen buttons.
    /// </summary> 
    /// <param name="GameInProgress">Indicates if a game is in progress.</param> 
    public void ShowHomeScreenButtons(bool GameInProgress)
    {
        foreach (Transform button in transform)
        {
            button.gameObject.SetActive(button.name != "Continue" || GameInProgress);
        }
    }

    // Button handlers
    /// <summary>
    /// Handles the start button click.
    /// </summary>
    public void OnStartBtn()
    {
        UnityEngine.Debug.Log("Play start sound");
        SavePrefabMgrField.PlaySound("System/Start", false);
        UnityEngine.Debug.Log("Hide home screen buttons");
        HideHomeScreenButtons();

        UnityEngine.Debug.Log("Unhide save selection screen");
        transform.parent.Find("Saves Menu").gameObject.SetActive(true);

        UnityEngine.Debug.Log("Set running state to HOME_LOAD");
    }

    /// <summary>
    /// Handles the continue button click.
    /// </summary>
    public async void OnContinueBtn()
    {
        UnityEngine.Debug.Log("Play start sound");
        SavePrefabMgrField.PlaySound("System/Start", false);
        bool successed = await GameManager.instance.LoadGameDataAsync();
        if (!successed)
        {
            UnityEngine.Debug.LogError("Failed to load game state.");
            return;
        }
    }

    /// <summary>
    /// Handles the load button click.
    /// </summary>
    public void OnLoadBtn()
    {
        UnityEngine.Debug.Log("Toggle save menu");
        GameObject savesMenu = transform.parent.Find("Saves Menu").gameObject;
        savesMenu.SetActive(!savesMenu.activeSelf);
        UnityEngine.Debug.Log("Play start sound");
        SavePrefabMgrField.PlaySound("System/Start", false);
    }

    /// <summary>
    /// Handles the gallery button click.
    /// </summary>
    public void OnGalleryBtn()
    {
        UnityEngine.Debug.Log("Toggle gallery");
        GalleryManager gallery = transform.parent.Find("Gallery Menu").GetComponent<GalleryManager>();
        if (gallery.gameObject.activeSelf)
            gallery.CloseGallery();
        else
            gallery.OpenGallery();
        UnityEngine.Debug.Log("Play start sound");
        SavePrefabMgrField.PlaySound("System/Start", false);
    }

    /// <summary>
    /// Handles the settings button click.
    /// </summary>
    public void OnSettingsBtn()
    {
        GameObject settingsMenu = transform.parent.Find("Settings Menu").gameObject;
        settingsMenu.SetActive(!settingsMenu.activeSelf);
    }

    /// <summary>
    /// Handles the exit button click.
    /// </summary>
    public void OnExitBtn()
    {
        // Traverse the GameObject's hierarchy to find the Canvas
        Transform current = transform;
        while (current.parent != null && !current.name.StartsWith("Canvas"))
        {
            current = current.parent;
        }

        // Check if the current GameObject is the Canvas
        if (current.name.StartsWith("Canvas"))
        {
            // Retrieve the reference to the Canvas
            GameObject Canvas = current.gameObject;

            GameObject savesMenu = Canvas.transform.Find("Saves Menu").gameObject;
            savesMenu.SetActive(false);
            GameObject galleryMenu = Canvas.transform.Find("Gallery Menu").gameObject;
            galleryMenu.SetActive(false);
            GameObject settingsMenu = Canvas.transform.Find("Settings Menu").gameObject;
            settingsMenu.SetActive(false);

            // Close all the menus that are currently open

            foreach (Transform n in Canvas.transform)
            {
                if (n.gameObject.name == "titlescreen_image")
                {
                    continue;
                }
                n.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("Canvas GameObject not found in the hierarchy.");
            Application.Quit();
            return;
        }

        // Play back sound
        SavePrefabMgrField.PlaySound("System/Back", false);

        // Restart the scene to load the home screen
        UnityEngine.SceneManagement.SceneManager.LoadScene("Phantom_Assets");
    }

    /// <summary>
    /// Handles the new game button click.
    /// </summary>
    public void OnNewGameBtn()
    {
        GameManager.instance.ResetState();
        StoryManager.instance.Reload();
    }
}
