using UnityEngine;

public class PPageManager : MonoBehaviour
{
    public void GoToPage(int pageIndex)
    {

    }
    public void SwipeLeft()
    {
        
    }
    public void SwipeRight()
    {
        
    }

    public void ButtonClicked(string text)
    {
       
    }
}
