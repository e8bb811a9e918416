using UnityEngine;

static partial class Scenes
{
	/// <summary>The panels of the Top scene that AdditionalUIManager opens, under the main canvas.</summary>
	static void TopPanels(GameObject canvas, AdditionalUIManager ui)
	{
	}
}
