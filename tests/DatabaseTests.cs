/*
 * Tests the game's character data, read from the bundled SQL sheet, and the counting of characters
 * that appear in a room. Each test calls Fresh.Start or Fresh.InCommaLocale first, and Dispose
 * calls Engine.Reset after each test. Database builds a manager object holding a SimpleSQLManager
 * and a DataBaseManager, then steps the engine once. The tests compare DataBaseManager's derived
 * lists with direct queries of the same rows, and drive the running program by text commands to
 * check the per-room and gross counts. Three of the five tests end by asserting that Engine.errors
 * is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleSQL;
using UnityEngine;
using Xunit;

/// <summary>The character table read through SimpleSQL, DataBaseManager and CharacterController.</summary>
public class DatabaseTests : IDisposable
{
	public void Dispose() => Engine.Reset();

	/// <summary>A manager object with the database, as the StartLoad scene holds it, after its Start.</summary>
	static DataBaseManager Database()
	{
		Fresh.Start();
		DataBaseManager db = null;
		Engine.Build(() =>
		{
			var go = new GameObject("Manager");
			var sql = go.AddComponent<SimpleSQLManager>();
			sql.databaseFile = "Data/CharacterDataSheet.sql";
			db = go.AddComponent<DataBaseManager>();
			db.dbManager = sql;
		});
		// One Step lets both components start, as the summary says, before a test queries the
		// manager.
		Engine.Step();
		return db;
	}

	[Fact]
	public void CharacterListInRoomIsTheRowsCharactersWithAPositiveFrequency()
	{
		DataBaseManager db = Database();
		// Single fails the test if a room has no row or more than one; the sheet has 100 rows, as
		// another test checks.
		for (int room = 0; room < 100; room++)
		{
			CharacterDatasheetClass row = db.dbManager.Query<CharacterDatasheetClass>("SELECT * FROM CharacterDataSheet WHERE RoomID = ?", room).Single();
			// Only character types 0 to 29 are tried, kept in type order, so CharacterListInRoom
			// must match both which characters it holds and their order.
			var expected = Enumerable.Range(0, 30).Select(c => (TypeOfCharacter)c).Where(c => db.CharacterFrequency(row, c) > 0).ToList();
			Assert.NotEmpty(expected);
			Assert.Equal(expected, db.CharacterListInRoom((TypeOfRoom)room));
			// Each room's frequencies must add up to exactly 1 as floats, not just approximately.
			Assert.Equal(1f, db.CharacterFreqDatasheet((TypeOfRoom)room).characterFreqDataList.Sum());
		}
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RatesReadTheSameUnderACommaDecimalLocale()
	{
		Fresh.InCommaLocale(() =>
		{
			DataBaseManager db = Database();
			// The Heian room's non-zero rates must read as 0.25, 0.25 and 0.5 in sheet order even
			// when the culture writes decimals with a comma.
			Assert.Equal(new[] { 0.25f, 0.25f, 0.5f }, db.CharacterFreqDatasheet(TypeOfRoom.Dou4_Heian).characterFreqDataList.Where(f => f > 0));
		});
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EachCharacterSpeaksItsOwnLines()
	{
		Fresh.Start();
		GameObject go = null;
		Engine.Build(() => go = new GameObject("Manager", typeof(DataCreateManager)));
		var data = go.GetComponent<DataCreateManager>();
		Assert.Contains("弟たちを知りませんか？", data.CharacterWords(TypeOfCharacter.Ichigo)); // the one with younger brothers
		Assert.Contains("キィエアア！！", data.CharacterWords(TypeOfCharacter.Tanuki));
		Assert.Contains("驚いた。ここで君に会うなんてな", data.CharacterWords(TypeOfCharacter.Tsurumaru)); // the one who likes to surprise
		Assert.Contains("茶菓子もないのか", data.CharacterWords(TypeOfCharacter.Uguisu)); // the tea lover
	}

	[Fact]
	public void CharacterFreqDatasheetFollowsTypeOfRoomOrder()
	{
		DataBaseManager db = Database();
		// Each TypeOfRoom value must give the datasheet whose roomID equals the enum's number, so
		// datasheets follow enum order.
		Assert.Equal(100, db.dbManager.Query<CharacterDatasheetClass>("SELECT * FROM CharacterDataSheet").Count);
		foreach (TypeOfRoom room in Enum.GetValues(typeof(TypeOfRoom)))
			Assert.Equal((int)room, db.CharacterFreqDatasheet(room).roomID);
	}

	[Fact]
	public void CharactersThatAppearAreOfTheRoomAndAreCounted()
	{
		Fresh.Start();
		Program.Start();
		Program.Command("wait 5");
		// Heian, Kamakura, Muromachi and Kinsei items make the hidden room Tokusyu1, which has four characters.
		Engine.Run(() =>
		{
			var items = InteriorItemManager.Instance;
			items.ChangeSettingForInteriorItem(new InteriorItem(TypeOfInteriorSpot.Kakejiku, TypeOfInteriorItem.Heian));
			items.ChangeSettingForInteriorItem(new InteriorItem(TypeOfInteriorSpot.Tsubo, TypeOfInteriorItem.Kamakura));
			items.ChangeSettingForInteriorItem(new InteriorItem(TypeOfInteriorSpot.Fusuma, TypeOfInteriorItem.Muromachi));
			items.ChangeSettingForInteriorItem(new InteriorItem(TypeOfInteriorSpot.Kabin, TypeOfInteriorItem.Kinsei));
		});
		Assert.Equal(TypeOfRoom.Tokusyu1, RoomTitleManager.Instance.CurrentRoomType);
		// A fixed seed makes the characters that appear the same on every run, so the counts below
		// are repeatable.
		UnityEngine.Random.InitState(6);
		// Three rounds of three taps on Katana(Clone), half a second apart, each round followed by
		// a five-second wait.
		for (int i = 0; i < 3; i++)
			foreach (string line in new[] { "tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 5" })
				Program.Command(line);

		List<TypeOfCharacter> list = DataBaseManager.Instance.CharacterListInRoom(TypeOfRoom.Tokusyu1);
		List<int> inRoom = RoomListManager.Instance.RoomDataList[(int)TypeOfRoom.Tokusyu1].charaCountList;
		List<int> gross = GrossPlayDataManager.Instance.CGrossPlayData.gCharacterCountList;
		// Three appearances are expected in all, the room's counts must equal the gross counts
		// element by element, and every counted character must be in the room's list.
		Assert.Equal(3, inRoom.Sum());
		Assert.Equal(inRoom, gross);
		for (int c = 0; c < 30; c++)
			if (inRoom[c] > 0) Assert.Contains((TypeOfCharacter)c, list);
		Assert.Empty(Engine.errors);
	}
}
