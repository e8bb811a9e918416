using UnityEngine;

static partial class Scenes
{
	/// <summary>"Gacha": the lottery scene.</summary>
	public static void Gacha()
	{
		Kit.BeginScene();
	}
}
