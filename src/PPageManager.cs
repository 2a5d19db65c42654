/*
 * Shows one phone page at a time and makes its dot big. Swipes step the page within range, and
 * button clicks go to the phone system as app-icon events.
 */
using System.Collections.Generic;
using UnityEngine;

public class PPageManager : MonoBehaviour
{
    public List<GameObject> Pages = new();
    public List<PPageDotPrefabMgr> Dots = new();
    int currentPage;

    public void GoToPage(int pageIndex)
    {
        for (int i = 0; i < Pages.Count; i++)
        {
            // Dots must be at least as long as Pages, since both are indexed by i.
            Pages[i].SetActive(i == pageIndex);
            Dots[i].IsBigDot = i == pageIndex;
        }
        currentPage = pageIndex;
    }
    public void SwipeLeft()
    {
        // With three pages, a left swipe on page 2 does nothing.
        if (currentPage < Pages.Count - 1)
            GoToPage(currentPage + 1);
    }
    public void SwipeRight()
    {
        if (currentPage > 0)
            GoToPage(currentPage - 1);
    }

    public void ButtonClicked(string text)
    {
        InGameCellphoneSystem.instance.OnAppIconClicked(text);
    }
}
