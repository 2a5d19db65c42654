using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GalleryManager : MonoBehaviour
{
	/// <summary>
	/// Opens the gallery.
	/// </summary>
	public void OpenGallery()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Closes the gallery.
	/// </summary>
	public void CloseGallery()
	{
		gameObject.SetActive(false);
	}
}
