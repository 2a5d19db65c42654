using UnityEngine;

public class PNagivationHandler : MonoBehaviour
{
    // Reference to the PhonePageManager
    public PPageManager PhonePageManager;

    // Method to navigate to a specific page
    public void GoToPage(int Page)
    {
        PhonePageManager.GoToPage(Page);
    }
}
