using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts on an empty engine at time 0, with the same random sequence and its own save folder.</summary>
static class Fresh
{
	public static string Start()
	{
		Engine.Reset();
		UnityEngine.Random.generator = new System.Random(1);
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}
}
