using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class DialogueHistoryManager : MonoBehaviour
{
	/// <summary>
	/// Applies a fade-out effect to the dialogue history.
	/// </summary>
	public void FadeOut()
	{
		// Get the MaskableGraphic component attached to this GameObject
		MaskableGraphic graphic = GetComponent<MaskableGraphic>();
		if (graphic == null)
		{
			Debug.LogWarning(this.name + " does not have a MaskableGraphic component.");
			return;
		}

		// Stop any running fade coroutine
		StopAllCoroutines();

		// Coroutine function to perform the fade-out
		IEnumerator FadeOutCoroutine()
		{
			// Ensure the MaskableGraphic is active
			graphic.enabled = true;

			// Perform the fade-out quickly
			graphic.CrossFadeAlpha(0f, 0.1f, false);

			// Wait for the fade-out to complete
			yield return new WaitForSeconds(0.1f);

			// Disable the MaskableGraphic after the fade-out completes
			graphic.enabled = false;
		}

		// Start the fade-out coroutine
		StartCoroutine(FadeOutCoroutine());
	}

	/// <summary>
	/// Applies a fade-in effect to the dialogue history.
	/// </summary>
	public void FadeIn()
	{
		// Get the MaskableGraphic component attached to this GameObject
		MaskableGraphic graphic = GetComponent<MaskableGraphic>();
		if (graphic == null)
		{
			Debug.LogWarning(this.name + " does not have a MaskableGraphic component.");
			return;
		}

		// Stop any running fade coroutine
		StopAllCoroutines();

		// Coroutine function to perform the fade-in
		IEnumerator FadeInCoroutine()
		{
			// Ensure the MaskableGraphic is active
			graphic.enabled = true;

			// Set the alpha to 0 (fully transparent)
			graphic.canvasRenderer.SetAlpha(0f);

			// Perform the fade-in quickly
			graphic.CrossFadeAlpha(1f, 0.1f, false);

			// Wait for the fade-in to complete
			yield return new WaitForSeconds(0.1f);
		}

		// Start the fade-in coroutine
		StartCoroutine(FadeInCoroutine());
	}

	public void SetText(string text)
	{
		DialogueHistoryText.GetComponent<TextMeshProUGUI>().text = text;
	}
}
