/*
 * Writes every save kind to disk through SaveDataManager and reads it back after a simulated
 * program start, and checks the defaults used when a file's version tag differs. Each test gets
 * its own folder from Fresh.Start. Restart destroys the "Manager" object, resets the engine and
 * boots again, so only the files carry state between the two halves of a test. Saved and loaded
 * data are compared as JSON that includes public fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Every save kind goes to disk through SaveDataManager and comes back after a restart.</summary>
public class SaveDataTests : IDisposable
{
	/// <summary>
	/// A fixed time keeps the dates written into the daily and gross data the same on every run,
	/// and its hour lets the six-hour step below stay on the same day.
	/// </summary>
	static readonly DateTime Today = new DateTime(2024, 5, 1, 9, 0, 0);
	readonly string dir;
	GameObject manager;

	public SaveDataTests()
	{
		dir = Fresh.Start();
		manager = Boot();
	}

	public void Dispose()
	{
		UnityEngine.Object.DestroyImmediate(manager);
		Engine.Reset();
		Directory.Delete(dir, true);
	}

	/// <summary>The persistent "Manager" object with the managers that save; none is started, tests call them.</summary>
	static GameObject Boot()
	{
		var go = new GameObject("Manager");
		foreach (Type t in new[] { typeof(SaveDataManager), typeof(DateTimeManager), typeof(CoinSystemManager), typeof(InteriorItemManager),
			typeof(RoomListManager), typeof(CharaWordsListManager), typeof(GrossPlayDataManager), typeof(DailyDataManager),
			typeof(NinmuDataManager), typeof(KatanaSystem), typeof(TopViewController) })
			((MonoBehaviour)go.AddComponent(t)).enabled = false;
		// This is set right after the managers exist, so any manager that reads the start time
		// sees Today.
		DateTimeManager.Instance.StartParseTime = Today;
		return go;
	}

	/// <summary>A new program start: every object goes, only the files stay.</summary>
	void Restart()
	{
		UnityEngine.Object.DestroyImmediate(manager);
		Engine.Reset();
		manager = Boot();
	}

	/// <summary>
	/// IncludeFields is needed because System.Text.Json skips public fields by default, and these
	/// data classes keep their values in fields.
	/// </summary>
	static string Json(object o) => JsonSerializer.Serialize(o, new JsonSerializerOptions { IncludeFields = true });

	/// <summary>
	/// Counts run from 0 to 39 and every third item is set, so the items differ from one another
	/// and a mix-up on reload shows.
	/// </summary>
	static List<InteriorItemData> Items() =>
		Enumerable.Range(0, 40).Select(i => new InteriorItemData((TypeOfInteriorSpot)(i % 4), (TypeOfInteriorItem)(i / 4), i, i % 3 == 0)).ToList();

	static List<RoomData> Rooms() =>
		Enumerable.Range(0, 100).Select(i => new RoomData(i % 2 == 0, i % 3 == 0, i * 7, i * 100, Enumerable.Range(i, 30).ToList())).ToList();

	static List<NinmuData> Ninmus() => new List<NinmuData> {
		new NinmuData(TypeOfNinmu.Ponpon, 12, 100, 4, false, false),
		new NinmuData(TypeOfNinmu.DailyLogin, 1, 1, 20, true, true),
		new NinmuData((TypeOfNinmu)305, 3, 30, 10, true, false) };

	[Fact]
	public void EveryKindIsWrittenAndReadBackEqual()
	{
		var items = Items();
		var rooms = Rooms();
		// The word lines hold a comma, a pipe, a tab, a backslash and an empty entry, which must
		// all come back through the file unchanged.
		var words = new CharaWordsDataClass("v2", new List<string> { "おはよう,また明日|改行", "tab\tback\\slash", "" });
		var gross = new GrossPlayData("user-1", new List<string> { Today.Date.ToString() }, 1, 2, 3, 4, 5, 6, Enumerable.Range(0, 30).ToList());
		var daily = new DailyData(Today.Date.ToString(), 7, 8000, 2, 1, Ninmus());
		var primary = Ninmus();
		var katana = new KatanaElement { katanaExistList = Enumerable.Range(0, 15).Select(i => i % 4 == 0).ToList(), lastUpdateTime = new DateTime(2024, 5, 1, 8, 30, 15, DateTimeKind.Utc) };

		var save = SaveDataManager.Instance;
		save.SaveInteriorItemListData(items);
		save.SaveCoinData(new CoinData(123456));
		save.SaveRoomListData(rooms);
		save.SaveCharacterWordsListData(words);
		save.SaveGrossPlayData(gross);
		save.SaveDailyPlayData(daily);
		save.SavePrimaryNinmuData(primary);
		save.SavePlayTimeData(42.4f);
		save.SaveKatanaExistData(katana);
		Restart();

		save = SaveDataManager.Instance;
		Assert.Equal(Json(items), Json(save.LoadInteriorItemListData()));
		Assert.Equal(123456, save.LoadCoinData().currentCoin);
		Assert.Equal(Json(rooms), Json(save.LoadRoomListData()));
		Assert.Equal(Json(words), Json(save.LoadCharacterWordsListData()));
		Assert.Equal(Json(gross), Json(save.LoadGrossPlayData()));
		Assert.Equal(Json(daily), Json(save.LoadDailyPlayData()));
		Assert.Equal(Json(primary), Json(save.LoadPrimaryNinmuData()));
		// The saved 42.4 comes back as the whole number 42.
		Assert.Equal(42, save.LoadPlayTimeData());
		Assert.Equal(Json(katana), Json(save.LoadKatanaExistData()));
	}

	[Fact]
	public void AnotherVersionLoadsAsNullAndTheManagersStartFresh()
	{
		var save = SaveDataManager.Instance;
		save.SaveCoinData(new CoinData(7));
		save.SaveInteriorItemListData(Items());
		save.SaveRoomListData(Rooms());
		save.SaveKatanaExistData(new KatanaElement { katanaExistList = new List<bool>(new bool[15]), lastUpdateTime = Today });
		// Each file's Version tag is overwritten with another value, after which loading that file
		// must give null.
		foreach (string file in new[] { "CoinData.txt", "InteriorItemList.txt", "RoomListData.txt", "KatanaExistData.txt" })
			ES2.Save("2.0", file + "?tag=Version");
		Restart();

		save = SaveDataManager.Instance;
		Assert.Null(save.LoadCoinData());
		Assert.Null(save.LoadInteriorItemListData());
		Assert.Null(save.LoadRoomListData());
		Assert.Null(save.LoadKatanaExistData());

		CoinSystemManager.Instance.LoadData();
		// With no usable coin file, loading falls back to a starting balance of 50000.
		Assert.Equal(50000, CoinSystemManager.Instance.coinData.currentCoin);

		var items = InteriorItemManager.Instance.InteriorItemList;
		Assert.Equal(40, items.Count);
		var owned = items.Where(i => i.getCount > 0).ToList();
		// The default item list has one owned, set item on each of the four spots and no other
		// owned items.
		Assert.Equal(4, owned.Count);
		Assert.All(owned, i => Assert.True(i.getCount == 1 && i.isSetting));
		Assert.Equal(4, owned.Select(i => i.itemSpot).Distinct().Count());

		var rooms = RoomListManager.Instance.RoomDataList;
		Assert.Equal(100, rooms.Count);
		Assert.All(rooms, r => Assert.True(!r.didUsed && r.ponponCount == 0 && r.charaCountList.Count == 30 && r.charaCountList.All(c => c == 0)));

		// Swords: the system starts (Start loads) and fills all 15 slots; the stale all-empty file would have given none.
		var prefab = new GameObject("Katana", typeof(Image), typeof(Katana));
		prefab.SetActive(false);
		var katana = KatanaSystem.Instance;
		katana.katanaPrefab = prefab;
		katana.enabled = true;
		Engine.Step();
		Assert.Equal(15, katana.CurrentKatanaCount());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PlayTimeAddsUpOverTwoSaves()
	{
		Time.time = 30.4f;
		// Quitting is relied on to store the session's Time.time; 30.4 + 12.3 = 42.7 is read back
		// as 42, so fractions are dropped rather than rounded.
		Engine.Quit();
		Restart();
		Time.time = 12.3f;
		Engine.Quit();
		Restart();
		Assert.Equal(42, SaveDataManager.Instance.LoadPlayTimeData());
	}

	[Fact]
	public void DailyDataKeepsTheSavedDayAndRenewsOnAnotherDate()
	{
		var daily = DailyDataManager.Instance;
		daily.LoadData(Today);
		daily.AddDailyPonponCount();
		daily.AddDailyPonponCount();
		string kept = Json(daily.CDailyData);
		Engine.Pause(true);
		Restart();

		// Six hours later is still the saved day, so the loaded data must equal the snapshot,
		// counts included.
		DailyDataManager.Instance.LoadData(Today.AddHours(6));
		Assert.Equal(kept, Json(DailyDataManager.Instance.CDailyData));
		Restart();

		// A day later the saved day no longer matches, so the data is renewed with the new date,
		// zero counts and six fresh missions.
		DailyDataManager.Instance.LoadData(Today.AddDays(1));
		var next = DailyDataManager.Instance.CDailyData;
		Assert.Equal(Today.AddDays(1).Date.ToString(), next.dayStr);
		Assert.Equal(0, next.ponponCount);
		Assert.Equal(6, next.ninmuList.Count);
		Assert.Equal(0, next.ninmuList.Single(n => n.typeOfNinmu == TypeOfNinmu.Ponpon).currentCount);
	}

	[Fact]
	public void GrossPlayDataKeepsItsUserIdAcrossAReload()
	{
		string id = GrossPlayDataManager.Instance.CGrossPlayData.gUserID;
		// The user id is a GUID, and after Restart the same id is read back rather than a new one
		// being made.
		Assert.True(Guid.TryParse(id, out _));
		Restart();
		Assert.Equal(id, GrossPlayDataManager.Instance.CGrossPlayData.gUserID);
	}
}
