/*
 * On Awake, this claims the singleton when none is set and registers three choice keys. It then
 * fills two choice objects with two items each, pairing button text with a destination label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MessagePack;
using TMPro;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.EventSystems;

public partial class ChoiceSystem : MonoBehaviour
{
	public ChoiceMenuContainer choiceMenuContainer;
	public static ChoiceSystem instance;

	public void Awake()
	{
		if (ChoiceSystem.instance == null)
			ChoiceSystem.instance = this;

		// Create an empty choice
		NewChoice("");
		NewChoice("Choice_0");
		NewChoice("Choice_1");

		// Add choice items
		NodeChoiceA = new();
		// The first argument is the order index, and both items here pass 0.
		NodeChoiceA.Items.Add("A", new ChoiceItemData(0, "Continue", "MsgWorld_joey_murderer_Path"));
		NodeChoiceA.Items.Add("B", new ChoiceItemData(0, "Hey, what are you doing?", "MsgWorld_Heychildren_Path"));

		NodeChoiceHome = new();
		NodeChoiceHome.Items.Add("A", new ChoiceItemData(0, "Did you like the food?", "ChoiceA_A"));
		NodeChoiceHome.Items.Add("B", new ChoiceItemData(0, "Continue", "ChoiceA_B"));
	}
}
