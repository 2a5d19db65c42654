using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages animations for the phone UI.
/// </summary>
public partial class PAnimationManager : MonoBehaviour
{
    public bool IsPhoneOpen => OpenBool;

    public bool IsAnimating => Animating;

    /// <summary>
    /// Closes the phone UI.
    /// </summary>
    public void ClosePhone()
    {
        if (Animating == true)
        {
            StopAllCoroutines();
        }

        StartCoroutine(MoveTransform(new Vector3(2076.7f, 241.25f, 0.0f)));
    }

    /// <summary>
    /// Opens the phone UI.
    /// </summary>
    public void OpenPhone()
    {
        if (Animating == true)
        {
            StopAllCoroutines();
        }

        UIImagePrefab.SetActive(true);
        StartCoroutine(MoveTransform(new Vector3(1429f, 241.25f, 0.0f)));
    }

    /// <summary>
    /// Coroutine to smoothly move the phone UI transform.
    /// </summary>
    /// <param name="Target">The target position to move to.</param>
    /// <param name="duration">The duration of the animation.</param>
    /// <returns>IEnumerator.</returns>
    IEnumerator MoveTransform(Vector3 Target, float duration = 0.5f)
    {
        if (BackgroundImage.GetComponent<RawImage>().enabled == true)
        {
            // Disable the gablack while it's animating so players can't click on the icons
            BackgroundImage.GetComponent<RawImage>().raycastTarget = false;
        }
        Animating = true;
        RectTransform rectTransform = UIImagePrefab.GetComponent<RectTransform>();
        Vector3 startingPos = rectTransform.localPosition;
        float timer = 0f;
        while (!(timer > duration))
        {
            rectTransform.localPosition = Vector3.Lerp(startingPos, Target, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        rectTransform.localPosition = Target;

        // Animation must have completed
        Animating = false;

        // Re-enable raytarget
        if (BackgroundImage.GetComponent<RawImage>().enabled == true)
        {
            BackgroundImage.GetComponent<RawImage>().raycastTarget = true;
        }

        // If the target position is the off-screen position, disable the black background
        if (Target == new Vector3(2076.7f, 241.25f, 0.0f))
        {
            // Close the phone
            if (OpenBool == true)
            {
                OpenBool = false;
                BackgroundImage.GetComponent<RawImage>().enabled = false;
            }
        }
        // If the target position is the middle of the screen, open the phone
        else if (Target == new Vector3(1429f, 241.25f, 0.0f))
        {
            if (OpenBool == false)
            {
                OpenBool = true;
                BackgroundImage.GetComponent<RawImage>().enabled = true;
            }
        }
		else
		{
			Debug.LogError("Invalid target position");
		}
		yield return null;

        if (rectTransform.localPosition.x == 2076.7f)
        {
            UIImagePrefab.SetActive(false);
        }

        if (rectTransform.localPosition.x == 1429f)
        {
            UIImagePrefab.SetActive(true);
        }
    }
}
