/*
 * Drives the Top scene's share, room and mission rules and checks the state they leave behind. The
 * share test runs the whole program through Program.Command and reads the result from the recorded
 * Android calls, the managers and the Parse server. The other tests use Managers to put only the
 * managers a rule needs on one object, fill their lists directly and call the rule. Each test
 * begins with Fresh.Start, so no state carries over from an earlier test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>The Top scene's panels and the rules they show: rooms, missions, share.</summary>
public class PanelsTests
{
	/// <summary>The managers the rules need, on one object as on StartLoad's "Manager".</summary>
	static GameObject Managers(params Type[] types)
	{
		GameObject go = null;
		Engine.Build(() => go = new GameObject("Manager", types));
		return go;
	}

	[Fact]
	public async Task SharingATypedLineSendsTheIntentCountsAndStoresTheTweet()
	{
		Fresh.Start();
		// The recorded Android calls are cleared so the Contains check below sees only the calls
		// this test makes.
		AndroidJavaObject.calls.Clear();
		Program.Start();
		Program.Command("wait 5");
		GrossPlayDataManager.Instance.CGrossPlayData.gCharacterCountList[(int)TypeOfCharacter.Midare] = 1;
		Program.Command("click KatanaCho");
		Program.Command("click ShareButton " + (int)TypeOfCharacter.Midare);
		Program.Command("type InputField 今日もぽんぽん");
		Program.Command("wait 1");
		Program.Command("click TwitterButton");
		// The typed line must reach the intent's text extra wrapped in 『』 brackets; StartsWith
		// lets whatever follows in the extra vary.
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("android.content.Intent.putExtra(android.intent.extra.TEXT, 『今日もぽんぽん』"));
		Assert.Equal(1, GrossPlayDataManager.Instance.CGrossPlayData.gTweetCount);
		Assert.True(DailyDataManager.Instance.CDailyData.ninmuList.Single(n => n.typeOfNinmu == TypeOfNinmu.ShareTwitter).didComplete);
		// Exactly one row must land in the server class, carrying the typed text, the character's
		// name and this player's user id.
		var rows = await ParseObject.GetQuery("DidTweetClass").FindAsync();
		ParseObject row = Assert.Single(rows);
		Assert.Equal("今日もぽんぽん", row["CharacterChatText"]);
		Assert.Equal(DataCreateManager.Instance.GetCharacterName(TypeOfCharacter.Midare), row["CharacterName"]);
		Assert.Equal(GrossPlayDataManager.Instance.CGrossPlayData.gUserID, row["UUID"]);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(TypeOfInteriorItem.Heian, TypeOfInteriorItem.Heian, TypeOfInteriorItem.Heian, TypeOfInteriorItem.Heian, TypeOfRoom.Dou4_Heian)]
	[InlineData(TypeOfInteriorItem.Oda, TypeOfInteriorItem.Oda, TypeOfInteriorItem.Jiba, TypeOfInteriorItem.Oda, TypeOfRoom.Dou3_Oda)]
	[InlineData(TypeOfInteriorItem.Heian, TypeOfInteriorItem.Muromachi, TypeOfInteriorItem.Muromachi, TypeOfInteriorItem.Heian, TypeOfRoom.Niconico_Muromachi_Heian)]
	[InlineData(TypeOfInteriorItem.Heian, TypeOfInteriorItem.Kamakura, TypeOfInteriorItem.Muromachi, TypeOfInteriorItem.Kinsei, TypeOfRoom.Tokusyu1)]
	[InlineData(TypeOfInteriorItem.Colorful, TypeOfInteriorItem.Colorful, TypeOfInteriorItem.Jiba, TypeOfInteriorItem.Shinsengumi, TypeOfRoom.Dou2_Colorful)]
	[InlineData(TypeOfInteriorItem.Colorful, TypeOfInteriorItem.Jiba, TypeOfInteriorItem.Muromachi, TypeOfInteriorItem.Kamakura, TypeOfRoom.Bara_Rarity1)]
	[InlineData(TypeOfInteriorItem.Heian, TypeOfInteriorItem.BlueBlack, TypeOfInteriorItem.WhiteSilver, TypeOfInteriorItem.Oda, TypeOfRoom.Bara_Rarity5)]
	public void RoomTypeComesFromTheFourSetItems(TypeOfInteriorItem kakejiku, TypeOfInteriorItem tsubo, TypeOfInteriorItem fusuma, TypeOfInteriorItem kabin, TypeOfRoom room)
	{
		Fresh.Start();
		var go = Managers(typeof(InteriorItemManager), typeof(RoomTitleManager));
		var set = new[] { kakejiku, tsubo, fusuma, kabin };
		// Forty items, one per spot and kind: i % 4 is the spot and i / 4 the kind, so kinds 0 to
		// 9 each appear on all four spots, each with a count of 1. An item is set only where it is
		// the column's choice for its spot; for i = 5, which is spot 1 and kind 1, it is set only
		// if tsubo (set[1]) is kind 1.
		go.GetComponent<InteriorItemManager>().InteriorItemList = Enumerable.Range(0, 40)
			.Select(i => new InteriorItemData((TypeOfInteriorSpot)(i % 4), (TypeOfInteriorItem)(i / 4), 1, set[i % 4] == (TypeOfInteriorItem)(i / 4))).ToList();
		var titles = go.GetComponent<RoomTitleManager>();
		titles.UpdateRoomType();
		Assert.Equal(room, titles.CurrentRoomType);
	}

	/// <summary>The room list's "change" looks for owned items that make the room, and the set it finds is of that room.</summary>
	[Theory]
	[InlineData(TypeOfRoom.Dou2_Heian, "Kakejiku:Heian Tsubo:Heian Fusuma:Oda Kabin:Jiba")] // two of the kind: each empty spot's only item
	[InlineData(TypeOfRoom.Dou2_Heian, "Kakejiku:Heian Tsubo:Heian Fusuma:Heian Kabin:Heian Kakejiku:Colorful Tsubo:WhiteSilver Fusuma:Oda")] // four: the first swap is a special room
	[InlineData(TypeOfRoom.Bara_Rarity1, "Kakejiku:Colorful Tsubo:Colorful Tsubo:Jiba Fusuma:Muromachi Kabin:Kamakura")] // the tsubo's first item clashes
	public void ChangeFindsOwnedItemsThatMakeTheRoom(TypeOfRoom room, string owned)
	{
		Fresh.Start();
		var go = Managers(typeof(InteriorItemManager), typeof(RoomTitleManager), typeof(DataCreateManager));
		var items = go.GetComponent<InteriorItemManager>();
		// Each space-separated "Spot:Item" pair becomes a tuple, so "Kakejiku:Heian" gives
		// (Kakejiku, Heian).
		var have = owned.Split(' ').Select(o => o.Split(':')).Select(o => (Enum.Parse<TypeOfInteriorSpot>(o[0]), Enum.Parse<TypeOfInteriorItem>(o[1]))).ToList();
		// Owned pairs get a count of 1 and the rest 0, and nothing starts out set.
		items.InteriorItemList = Enumerable.Range(0, 40)
			.Select(i => new InteriorItemData((TypeOfInteriorSpot)(i % 4), (TypeOfInteriorItem)(i / 4), have.Contains(((TypeOfInteriorSpot)(i % 4), (TypeOfInteriorItem)(i / 4))) ? 1 : 0, false)).ToList();
		List<InteriorItemData> found = items.GetInteriorItemListFromRoomType(room);
		Assert.NotNull(found);
		Assert.Equal(4, found.Select(i => i.itemSpot).Distinct().Count());
		// Setting the found items and recomputing the room type shows that the found set really
		// makes the asked room.
		found.ForEach(i => i.isSetting = true);
		go.GetComponent<RoomTitleManager>().UpdateRoomType();
		Assert.Equal(room, go.GetComponent<RoomTitleManager>().CurrentRoomType);
	}

	[Fact]
	public void RewardOpensTheNextTierWhichTheCountMayCompleteAtOnce()
	{
		Fresh.Start();
		var go = Managers(typeof(SaveDataManager), typeof(GrossPlayDataManager), typeof(NinmuDataManager));
		var ninmu = go.GetComponent<NinmuDataManager>();
		// The gross count of 250 is above the next tier's requirement of 200, so the new tier can
		// complete as soon as it opens.
		go.GetComponent<GrossPlayDataManager>().CGrossPlayData.gPonponCount = 250;
		NinmuData first = ninmu.PrimaryNinmuList.Single(n => n.typeOfNinmu == TypeOfNinmu.Ponpon);
		first.currentCount = 150;
		first.didComplete = true;
		// Claiming the completed tier's reward returns 4 * 500 = 2000 and adds the next Ponpon
		// tier at the end of the list.
		Assert.Equal(4 * 500, ninmu.GetNinmuReward(TypeOfNinmu.Ponpon));
		NinmuData next = ninmu.PrimaryNinmuList.Last();
		// The new tier asks for 200, has difficulty 4, takes its count from the gross 250 and is
		// already complete, since 250 >= 200.
		Assert.Equal((TypeOfNinmu.Ponpon, 200, 4, 250, true), (next.typeOfNinmu, next.requiredCount, next.difficulty, next.currentCount, next.didComplete));
		Assert.True(ninmu.onBadgeNinmu);
	}

	[Fact]
	public void DailyRewardIsPaidOnce()
	{
		Fresh.Start();
		var go = Managers(typeof(SaveDataManager), typeof(GrossPlayDataManager), typeof(DailyDataManager));
		var daily = go.GetComponent<DailyDataManager>();
		daily.CDailyData = daily.CreateNewDailyData(DateTime.Now);
		// The first claim of the login mission pays 20 * 500 = 10000, and a second claim pays 0.
		Assert.Equal(20 * 500, daily.GetNinmuReward(TypeOfNinmu.DailyLogin));
		Assert.Equal(0, daily.GetNinmuReward(TypeOfNinmu.DailyLogin));
		// The claim reaches the saved daily data; this check relies on the login mission being
		// first in the list.
		Assert.True(go.GetComponent<SaveDataManager>().LoadDailyPlayData().ninmuList[0].didGetReward);
	}
}
