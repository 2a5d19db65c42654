/*
 * Sets the main-game background by name and state. If the last child under the root already shows
 * that background, only its state changes. Otherwise every child of the root is destroyed and the
 * first matching entry in Backgrounds becomes one new object, built from the prefab when set or
 * from scratch, sized and handed to its BackgroundBehavior. An unknown name leaves the root empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MessagePack;
using UnityEngine.ResourceManagement.AsyncOperations;

public class BackgroundSystem : MonoBehaviour
{
	[SerializeField]
	public List<BackgroundDefinition> Backgrounds;

	[SerializeField]
	public GameObject MainGameBackgroundRootGameObject;

	[SerializeField]
	public GameObject BackgroundPrefab;

	/// <summary>
	/// The first BackgroundSystem to run Awake claims this; later ones leave it unchanged.
	/// </summary>
	public static BackgroundSystem instance;

	void Awake()
	{
		if (BackgroundSystem.instance == null)
			BackgroundSystem.instance = this;
	}

	public void SetBackground(string BackgroundName, string StateName)
	{
		// Check if the background already exists
		if (MainGameBackgroundRootGameObject.transform.childCount > 0)
		{
			// Make sure that the background isn't already there
			BackgroundBehavior bg = MainGameBackgroundRootGameObject.transform.GetChild(MainGameBackgroundRootGameObject.transform.childCount - 1).GetComponent<BackgroundBehavior>();
			// Only the last child is compared, since at most one background is kept under the
			// root.
			if (bg.BackgroundName == BackgroundName)
			{
				bg.ChangeState(StateName);
				return;
			}
		}

		// Check if the background doesn't exist.
		if (MainGameBackgroundRootGameObject == null)
		{
			Debug.LogError("MainGameBackgroundRootGameObject is null.");
			return;
		}

		if (Backgrounds == null)
		{
			Debug.LogError("Backgrounds is null.");
			return;
		}

		// Remove other backgrounds
		for (int i = 0; i < MainGameBackgroundRootGameObject.transform.childCount; i++)
		{
			// Object.Destroy takes effect at the end of the frame, so childCount stays the same
			// during the loop and every child is visited.
			GameObject.Destroy(MainGameBackgroundRootGameObject.transform.GetChild(i).gameObject);
		}

		// Loop through all the possible backgrounds, and display when it's found.
		foreach (BackgroundDefinition def in Backgrounds)
		{
			if (def.Name != BackgroundName) continue;

			GameObject NewBgObject;
			
			// A prefab must carry RectTransform, Image and BackgroundBehavior, because the lines
			// below fetch all three without null checks.
			if (BackgroundPrefab != null)
            {
				NewBgObject = GameObject.Instantiate(BackgroundPrefab);
			}
			else
			{
				NewBgObject = new GameObject("Background", typeof(Image), typeof(BackgroundBehavior));
			}
			
			NewBgObject.transform.parent = MainGameBackgroundRootGameObject.transform;



			RectTransform NewBgObjectRect = NewBgObject.GetComponent<RectTransform>();

			NewBgObjectRect.localPosition = Vector3.zero;
			// The size is fixed here for every background, whatever the definition holds.
			NewBgObjectRect.sizeDelta = new Vector2(1875, 1025);
			NewBgObjectRect.localScale = new Vector3(1, 1, NewBgObjectRect.localScale.x);
			NewBgObjectRect.localRotation = Quaternion.Euler(0, 0, 0);



			Image NewBgObjectImage = NewBgObject.GetComponent<Image>();
			// With raycasting off, clicks pass through the background to the UI above it.
			NewBgObjectImage.raycastTarget = false;
			NewBgObjectImage.sprite = null;

			BackgroundBehavior BgBehavior = NewBgObject.GetComponent<BackgroundBehavior>();
			BgBehavior.BackgroundName = BackgroundName;
			BgBehavior._state = StateName;
			BgBehavior._gameObject = NewBgObject;
			BgBehavior._image = NewBgObjectImage;

			// The name, state, object and image fields are filled first, so they are already set
			// when StartState runs.
			BgBehavior.StartState(StateName);

			// Only the first definition with a matching Name is used; later duplicates are
			// ignored.
			return;
		}
	}
}
