using UnityEngine;

static partial class Scenes
{
	/// <summary>"Top": the main screen.</summary>
	public static void Top()
	{
		Kit.BeginScene();
		// ... the main screen; then the panels of AdditionalUIManager:
		// TopPanels(canvas, additionalUIManager);
	}
}
