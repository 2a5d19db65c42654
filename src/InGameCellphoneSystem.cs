using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Manages the in-game cellphone system.
/// </summary>
public class InGameCellphoneSystem : MonoBehaviour
{
    /// <summary>
    /// Gets or sets the singleton instance of the InGameCellphoneSystem.
    /// </summary>
    public static InGameCellphoneSystem instance;

    public PPageManager PhonePageManager;

    void Awake()
    {
        if (InGameCellphoneSystem.instance == null)
            InGameCellphoneSystem.instance = this;
    }


    public void OnAppIconClicked(string appName)
    {
        OnPhoneAppIconClicked?.Invoke(this, appName);
    }

    public event System.EventHandler<string> OnPhoneAppIconClicked;
    public System.Func<bool> OnPhoneClicked;

    /// <summary>
    /// Opens the cellphone UI.
    /// </summary>
    public void OpenPhone()
    {
        // Check if the phone function is not null
        if (OnPhoneClicked is not null)
        {
            OnPhoneClicked.Invoke();
            return;
        }
    }

    /// <summary>
    /// Closes the cellphone UI.
    /// </summary>
    public void ClosePhone()
    {
        // Check if the game is out of the main menu
        if (SceneManager.GetActiveScene().name == "Main_page")
        {
            // Load the new scene
            SceneManager.LoadScene("Main_page");

            // Start the game by calling the `start` function
            Start.TheGame();

            return;
        }
    }

    /// <summary>
    /// Handles swiping left on the cellphone screen.
    /// </summary>
    public void PhoneSwipeLeft()
    {
        PhonePageManager.SwipeLeft();
    }

    /// <summary>
    /// Handles swiping right on the cellphone screen.
    /// </summary>
    public void PhoneSwipeRight()
    {
        PhonePageManager.SwipeRight();
    }

    /// <summary>
    /// Moves the cellphone UI to the specified page.
    /// </summary>
    /// <param name="Page">The page index to move to.</param>
    public void PhoneGoToPage(int Page)
    {
        PhonePageManager.GoToPage(Page);
    }
}
