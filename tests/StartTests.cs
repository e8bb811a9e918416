/*
 * Runs the program from the StartLoad scene against the Parse server and checks what start-up
 * reads from the server and writes to it. Most tests start the program, wait, and compare the
 * managers' state with rows fetched through Rows. StartRow swaps the server's start row before the
 * program starts, which drives the version alerts. xUnit runs the field initialiser for every
 * test, so each test gets its own folder, and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>The loading screen's five steps against the server, through the host's StartLoad scene.</summary>
public class StartTests : IDisposable
{
	readonly string dir = Fresh.Start();

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Rows are ordered by CharacterID so that lists built from them compare in server order;
	/// Result blocks until the query ends.
	/// </summary>
	static ParseObject[] Rows(string className) => ParseObject.GetQuery(className).OrderBy("CharacterID").FindAsync().Result.ToArray();

	/// <summary>Puts the server's start row, changed by edit, in place of the seeded one.</summary>
	static void StartRow(Func<string, string> edit)
	{
		// The seed is read from the test's output folder, and the edited copy is written into the
		// server's data folder, which is created first if it is missing. String.Replace leaves the
		// row as seeded when its pattern is not found.
		string seed = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Parse", "Seed", "AppStartDataClassAndroid.jsonl"));
		Directory.CreateDirectory(ParseClient.DataFolder);
		File.WriteAllText(Path.Combine(ParseClient.DataFolder, "AppStartDataClassAndroid.jsonl"), edit(seed));
	}

	static OnlineCheckAlert Alert() => Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(OnlineCheckAlert)).Cast<OnlineCheckAlert>());

	[Fact]
	public void CleanStartReachesTopWithTheServersStartRowUserRowWordsAndTodaysDailyData()
	{
		Program.Start();
		Program.Command("wait 3");
		Assert.Equal("Top", Engine.loadedScene);

		ParseObject start = Rows("AppStartDataClassAndroid").Single();
		Assert.Equal(start["AppStoreURL"], ConstManager.appStoreURL);
		Assert.Equal(start["AndroidStoreURL"], ConstManager.androidStoreURL);
		Assert.Equal(start["BannerSSP"], ConstManager.bannerSSP);
		Assert.Equal(start["MovieSSP"], ConstManager.movieSSP);
		Assert.Equal(start["InterstitialSSP"], ConstManager.interstitialSSP);
		Assert.Equal(start["AdFreqOnCleanAll"], ConstManager.adFreqOnCleanAll);
		Assert.Equal(start["AdFreqAfterKuji"], ConstManager.adFreqAfterKuji);
		Assert.Equal(TypeOfPublish.App, ConstManager.typeOfPublish);

		ParseObject user = Assert.Single(Rows("UserData"));
		Assert.Equal(GrossPlayDataManager.Instance.CGrossPlayData.gUserID, user["UUID"]);
		// The start time is the user row's last update on the server, in local time.
		Assert.Equal(user.UpdatedAt.Value.ToLocalTime(), DateTimeManager.Instance.StartParseTime);

		var words = CharaWordsListManager.Instance.CharaWordsData;
		Assert.Equal(start["CharacterWordsListVersion"], words.version);
		string[] server = Rows((string)start["CharacterWordsListVersion"])
			.Select(r => string.Join(",", Enumerable.Range(1, 4).Select(i => (string)r["Text" + i]).Where(t => t != "0"))).ToArray();
		Assert.Equal(server, words.charaWordsList);

		Assert.Equal(DateTime.Now.Date.ToString(), DailyDataManager.Instance.CDailyData.dayStr);
		Assert.Equal(6, DailyDataManager.Instance.CDailyData.ninmuList.Count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheServersAnswersReachTheListenersOnTheMainThreadWithinTheFrame()
	{
		Program.Start();
		// The main thread id is taken before Engine.Run, and every callback must have recorded
		// that same id by the time Run returns.
		int main = Environment.CurrentManagedThreadId;
		var heard = new System.Collections.Generic.List<int>();
		ParseManager.Instance.onDidLoadAppStartData += result => heard.Add(Environment.CurrentManagedThreadId);
		ParseManager.Instance.onDidSaveUserData += result => heard.Add(Environment.CurrentManagedThreadId);
		Engine.Run(() =>
		{
			ParseManager.Instance.LoadAppStartData();
			ParseManager.Instance.SaveUserData();
			ParseManager.Instance.LoadCharacterWordsData("CharacterWordsList1", 4, list => heard.Add(Environment.CurrentManagedThreadId));
		});
		Assert.Equal(new[] { main, main, main }, heard);
	}

	[Fact]
	public void SecondStartUpdatesTheSameUserDataRow()
	{
		Program.Start();
		Program.Command("wait 3");
		ParseObject first = Assert.Single(Rows("UserData"));
		// Engine.Reset ends the running program but keeps the folder, so the second start finds
		// the saved user id.
		Engine.Reset();
		Program.Start();
		Program.Command("wait 3");
		Assert.Equal("Top", Engine.loadedScene);
		ParseObject second = Assert.Single(Rows("UserData"));
		Assert.Equal(first.ObjectId, second.ObjectId);
		Assert.Equal(first["UUID"], second["UUID"]);
		// The second start updates the existing row, so its object id and UUID stay the same and
		// its update time does not go back.
		Assert.True(second.UpdatedAt >= first.UpdatedAt);
	}

	[Fact]
	public void AStartRowOfAnotherVersionShowsTheErrorAlertWhoseOkReloadsStartLoad()
	{
		// The seeded row must contain this exact text for the version change to take effect.
		StartRow(row => row.Replace("\"Version\": \"1.0\"", "\"Version\": \"0.9\""));
		Program.Start();
		Program.Command("wait 3");
		Assert.Equal("StartLoad", Engine.loadedScene);
		OnlineCheckAlert alert = Alert();
		Assert.True(alert.errorOnlineText.gameObject.activeSelf);
		Assert.False(alert.newVersionText.gameObject.activeSelf);

		// The server is mended meanwhile: OK loads StartLoad anew, which now goes on to Top.
		StartRow(row => row);
		var loading = UnityEngine.Object.FindObjectOfType<DataLoadControl>();
		Program.Command("click OkButton");
		// A destroyed Unity object compares equal to null through ==, so this shows that the OK
		// click replaced the old scene's loading controller.
		Assert.True(loading == null);
		Assert.Equal("StartLoad", Engine.loadedScene);
		Program.Command("wait 3");
		Assert.Equal("Top", Engine.loadedScene);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ANewerVersionShowsTheNewVersionAlertWhoseOkOpensTheAndroidStore()
	{
		StartRow(row => row.Replace("\"PublishType\": \"0\"", "\"PublishType\": \"1\"").Replace("\"NextVersion\": \"1.0\"", "\"NextVersion\": \"1.1\""));
		Program.Start();
		Program.Command("wait 3");
		Assert.Equal("StartLoad", Engine.loadedScene);
		OnlineCheckAlert alert = Alert();
		Assert.False(alert.errorOnlineText.gameObject.activeSelf);
		Assert.True(alert.newVersionText.gameObject.activeSelf);

		Program.Command("click OkButton");
		// OK must open the server row's Android store URL as the last URL opened.
		Assert.Equal(Rows("AppStartDataClassAndroid").Single()["AndroidStoreURL"], Application.openedURLs.Last());
		Assert.Empty(Engine.errors);
	}
}
