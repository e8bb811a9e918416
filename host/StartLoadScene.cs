using UnityEngine;

/// <summary>The scenes as the editor holds them, built from the fields the scripts read.</summary>
static partial class Scenes
{
	/// <summary>"StartLoad": the persistent "Manager" with the manager singletons, and the loading screen.</summary>
	public static void StartLoad()
	{
		Kit.BeginScene();
	}
}
