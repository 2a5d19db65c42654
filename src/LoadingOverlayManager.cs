/*
 * Forwards loading info and show or hide requests unchanged to OverlaySystem.instance, which must
 * be assigned before any call.
 */
using UnityEngine;

public class LoadingOverlayManager : MonoBehaviour
{
    public void UpdateLoadingInfo(LoadingOverlay_Info LI)
    {
        OverlaySystem.instance.UpdateLoadingInfo(LI);
    }

    public void ShowLoadingScreen()
    {
        OverlaySystem.instance.ShowLoadingOverlay();
    }

    public void HideLoadingScreen()
    {
        OverlaySystem.instance.HideLoadingOverlay();
    }
}
