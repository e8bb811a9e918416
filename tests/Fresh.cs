using System.IO;
using System.Linq;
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

	/// <summary>Runs the code under a locale that writes decimals with a comma and groups thousands with a dot.</summary>
	public static void InCommaLocale(System.Action code)
	{
		var before = System.Globalization.CultureInfo.CurrentCulture;
		var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo.CurrentCulture = comma;
		try { code(); }
		finally { System.Globalization.CultureInfo.CurrentCulture = before; }
	}
}

/// <summary>The player's side of the host, for the tests that play through it.</summary>
static class Player
{
	public static void Play(params string[] lines)
	{
		foreach (string line in lines) Program.Command(line);
	}

	public static T[] All<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	public static int Coins => CoinSystemManager.Instance.coinData.currentCoin;
	public static GrossPlayData Gross => GrossPlayDataManager.Instance.CGrossPlayData;

	/// <summary>Three taps on the first sword, as fast as the polishing ball allows.</summary>
	public static void BreakSword() => Play("tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)");
}
