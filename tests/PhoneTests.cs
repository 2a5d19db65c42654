/*
 * Tests the in-game phone: the open animation, closing it (which reloads the main scene),
 * restriction messages, app icon events, page swiping with indicator dots, destroying a page, and
 * the status bar widgets. AssertPage checks that exactly the given page is active and that only
 * its dot is big and shows its second child. Waits of Play.Seconds(0.6f), which is (int)(0.6 × 60)
 * + 2 = 38 frames, give the phone animation time to finish.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PhoneTests
{
    static GameFunctions Functions => GameFunctions.GameFunctionsInstance;

    /// <summary>
    /// Looked up by type on every access, so it still finds the manager after the scene is
    /// reloaded.
    /// </summary>
    static PAnimationManager Animation => Object.FindFirstObjectByType<PAnimationManager>();

    static PPageManager Pages => InGameCellphoneSystem.instance.PhonePageManager;

    static Transform StatusBar => InGameCellphoneSystem.instance.transform.Find("PhoneBody").Find("StatusBar");

    static void AssertPage(int page)
    {
        for (int i = 0; i < Pages.Pages.Count; i++)
        {
            Assert.Equal(i == page, Pages.Pages[i].activeSelf);
            Assert.Equal(i == page, Pages.Dots[i].IsBigDot);
            // Child 1 of a dot is shown only for the current page, matching IsBigDot.
            Assert.Equal(i == page, Pages.Dots[i].transform.GetChild(1).gameObject.activeSelf);
        }
    }

    [Fact]
    public void OpenPhoneMovesThePhoneOnScreenAndClosePhoneRestartsTheGame()
    {
        Play.Begin("start");
        Functions.OpenPhone();
        Play.Frames(2);
        // Two frames after opening, the phone image is already active while the slide is still
        // running.
        Assert.True(Animation.UIImagePrefab.activeSelf);
        Play.Seconds(0.6f);

        Assert.True(Animation.IsPhoneOpen);
        Assert.True(Animation.UIImagePrefab.activeSelf);
        // Fully open, the phone image rests at local x 1429.
        Assert.Equal(1429f, Animation.UIImagePrefab.transform.localPosition.x);

        GameManager before = GameManager.instance;
        Functions.ClosePhone();
        Play.Frames(3);
        Assert.Equal("Main_page", SceneManager.GetActiveScene().name);
        // A destroyed UnityEngine.Object compares as false, so this shows the old GameManager was
        // replaced when the scene reloaded.
        Assert.False(before);
        Assert.True(GameManager.instance.isLoaded);
        Assert.False(Animation.IsPhoneOpen);
    }

    [Fact]
    public void ARestrictedPhoneShowsItsMessageAndStaysClosedUntilUnrestricted()
    {
        Play.Begin("[RestrictPhone \"No signal here\"]");
        InGameCellphoneSystem.instance.OpenPhone();
        Play.Seconds(0.6f);
        Assert.Equal("No signal here", Play.Find<TMP_Text>("PopupAlert").text);
        // While restricted, opening shows the restriction text in the popup alert and the phone
        // stays closed.
        Assert.False(Animation.IsPhoneOpen);

        Functions.UnrestrictPhone();
        InGameCellphoneSystem.instance.OpenPhone();
        Play.Seconds(0.6f);
        Assert.True(Animation.IsPhoneOpen);
    }

    [Fact]
    public void AppIconsRaiseTheirAppsName()
    {
        Play.Begin("start");
        string clicked = null;
        InGameCellphoneSystem.instance.OnPhoneAppIconClicked += (sender, app) => clicked = app;

        Pages.Pages[0].transform.Find("Photos").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Photos", clicked);
    }

    [Fact]
    public void PagesShowOneAtATimeAndSwipesStopAtTheEnds()
    {
        Play.Begin("start");
        AssertPage(0);
        // Swiping right on the first page and left on the last page here both leave the page
        // unchanged.
        InGameCellphoneSystem.instance.PhoneSwipeRight();
        AssertPage(0);
        InGameCellphoneSystem.instance.PhoneSwipeLeft();
        AssertPage(1);
        InGameCellphoneSystem.instance.PhoneSwipeLeft();
        AssertPage(1);
        InGameCellphoneSystem.instance.PhoneGoToPage(0);
        AssertPage(0);
        // Clicking a dot jumps straight to its page.
        Pages.Dots[1].GetComponent<Button>().onClick.Invoke();
        AssertPage(1);

        PPageItemManager page = Pages.Pages[0].GetComponent<PPageItemManager>();
        GameObject icon = page.GetIndex(0);
        page.DestroySelf();
        // Destroying the page destroys its icons too, and the page's slot 0 then reads as null.
        Assert.False(icon);
        Assert.False(page);
        Assert.Null(page.PageItems.pageItems[0]);
    }

    [Fact]
    public void StatusWidgetsShowTimeDateSignalAndBattery()
    {
        Play.Begin("start");
        // 13 × 3600 + 5 × 60 = 47100 seconds, shown across three fields as "13", " : " and "05",
        // with the minutes zero-padded.
        StatusBar.GetComponent<PClockManager>().CurrentTimeInSeconds = 13 * 3600 + 5 * 60;
        Assert.Equal("13 : 05", string.Concat(System.Array.ConvertAll(new[] { "Hours", "MinsColon", "Minutes" }, name => StatusBar.Find(name).GetComponent<TMP_Text>().text)));

        // 24 × 365 + 30 = 8790 hours from the 1970 start: 8760 hours reach 1971/01/01, and the
        // remaining 30 hours pass one more midnight, giving 1971/01/02.
        StatusBar.GetComponent<PDateManager>().TimeInHours = 24 * 365 + 30;
        Assert.Equal("1971/01/02", StatusBar.Find("Date").GetComponent<TMP_Text>().text);

        StatusBar.GetComponent<PSignalManager>().SignalStrength = 3;
        StatusBar.GetComponent<InGamePhoneBatteryMgr>().BatteryLevel = 42;
        Assert.Equal((3, 42f), (StatusBar.GetComponent<PSignalManager>().SignalStrength, StatusBar.GetComponent<InGamePhoneBatteryMgr>().BatteryLevel));
        // Setting signal and battery each log the new value.
        Assert.True(Play.Logged("Log: 3") && Play.Logged("Log: 42"));
    }
}
