/*
 * Plays the panels through the host, starting from a game five seconds in: decorating and its
 * preview, the room list, missions and their badge, the collection book and its chain tab, the
 * review mission, tabs and scroll handles, the kuji refusing too few coins, and interstitials
 * after clearing the swords and after the gacha. Logged captures what the program prints so tests
 * can see the interstitial line appear. ClearEverySword breaks swords until none remain.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

/// <summary>The panels (decorating, rooms, missions, collection book, review), small parts, the kuji's too-few-coins message and the interstitials after clearing the swords and after the gacha, played through the host.</summary>
public class PanelJobTests : IDisposable
{
	public PanelJobTests()
	{
		Fresh.Start();
		Program.Start();
		Play("wait 5");
	}

	public void Dispose() => Engine.Reset();

	/// <summary>
	/// Fails unless exactly one component of the type has that object name.
	/// </summary>
	static T Named<T>(string name) where T : Component => All<T>().Single(c => c.name == name);
	static string RoomTitle => Named<Text>("RoomTitleText").text;
	static string Title(TypeOfRoom room) => DataCreateManager.Instance.GetRoomTitleText(room);
	/// <summary>
	/// The grey that an unchosen tab and its label take: 120 of 255 on each channel.
	/// </summary>
	static Color Grey => new Color(120f / 255f, 120f / 255f, 120f / 255f);

	/// <summary>The player owns the Heian item of every spot (the kakejiku twice).</summary>
	static void OwnHeianSet()
	{
		// Only sets the owned counts; nothing is placed in the room.
		foreach (InteriorItemData item in InteriorItemManager.Instance.InteriorItemList.Where(i => i.itemType == TypeOfInteriorItem.Heian))
			item.getCount = item.itemSpot == TypeOfInteriorSpot.Kakejiku ? 2 : 1;
	}

	/// <summary>What the program prints while the lines are played.</summary>
	static string Logged(params string[] lines)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// Console output is restored in finally, so a failing command does not leave it captured.
		try { Play(lines); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	const string Interstitial = "nend interstitial: show";

	/// <summary>Breaks every sword on the screen, one after the other; returns what was printed meanwhile.</summary>
	static string ClearEverySword()
	{
		string log = "";
		// Each pass taps a sword three times, half a second apart, then waits a second for it to
		// break; the loop ends when no sword remains.
		while (All<Katana>().Length > 0)
			log += Logged("tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 1");
		return log;
	}

	[Fact]
	public void Decorating_ChosenItemsPreviewAndCloseAppliesThemToTheRoomAndItsTitle()
	{
		OwnHeianSet();
		Play("click Footer/Interior");
		// Owning the Heian kakejiku shows its 10% boost on its row.
		Assert.Equal("10%", All<RowOfInteriorItem>().Single(r => r.interiorItemData.itemSpot == TypeOfInteriorSpot.Kakejiku && r.interiorItemData.itemType == TypeOfInteriorItem.Heian).boostText.text);
		foreach (string spot in new[] { "Kakejiku", "Tsubo", "Fusuma", "Kabin" })
			Play("click " + spot + "Tab", "click Scroll" + spot + "/Content/InteriorRow(Clone) " + (int)TypeOfInteriorItem.Heian);
		BackgroundController room = Named<BackgroundController>("Background"), preview = Named<BackgroundController>("DummyBackground(Clone)");
		Assert.Equal("09_Heian", preview.kakejiku.sprite.name);
		// Choosing items changes only the preview background; the room keeps its old items and
		// title.
		Assert.NotEqual("09_Heian", room.kakejiku.sprite.name);
		Assert.NotEqual(Title(TypeOfRoom.Dou4_Heian), RoomTitle);

		Play("click InteriorSettingView/CloseButton");
		Assert.False(AdditionalUIManager.Instance.interiorSetting.activeSelf);
		// Closing the panel puts all four chosen items into the room, retitles it and shows the
		// 10% boost.
		Assert.All(new[] { room.kakejiku, room.tsubo, room.fusuma, room.kabin }, i => Assert.Equal("09_Heian", i.sprite.name));
		Assert.Equal(Title(TypeOfRoom.Dou4_Heian), RoomTitle);
		Assert.Equal("+10%", Named<Text>("BoostText").text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Rooms_TheTitleScrollListsTheRoomsExpandsAnotherAndChangeSetsIt()
	{
		OwnHeianSet();
		// Marks the Heian room as used, so its row can be opened next to the current one.
		RoomListManager.Instance.RoomDataList[(int)TypeOfRoom.Dou4_Heian].didUsed = true;
		TypeOfRoom before = RoomTitleManager.Instance.CurrentRoomType;
		Play("click RoomTitle");
		RoomListRow[] rows = All<RoomListRow>();
		Assert.Equal(100, rows.Length);
		RoomListRow current = rows.Single(r => r.typeOfRoom == before), heian = rows.Single(r => r.typeOfRoom == TypeOfRoom.Dou4_Heian);
		Assert.True(current.selectedView.activeSelf && heian.normalView.activeSelf);

		Play("click NormalRowButton"); // the only other room used so far
		Assert.True(heian.selectedView.activeSelf && current.normalView.activeSelf && !current.selectedView.activeSelf);
		// The expanded row lists one child for each character the database places in that room.
		Assert.Equal(DataBaseManager.Instance.CharacterListInRoom(TypeOfRoom.Dou4_Heian).Count, heian.characterScrollViewContent.transform.childCount);

		Play("click ChangeButton");
		Assert.Equal(TypeOfRoom.Dou4_Heian, RoomTitleManager.Instance.CurrentRoomType);
		Assert.Equal(Title(TypeOfRoom.Dou4_Heian), RoomTitle);
		Assert.Equal("09_Heian", Named<BackgroundController>("Background").fusuma.sprite.name);
		// Change also closes the room list.
		Assert.False(AdditionalUIManager.Instance.roomListViewController.gameObject.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Missions_ProgressShows_TheLoginRewardIsPaidInCoins_TheBadgeFollowsUnclaimedRewards()
	{
		Play("tap Katana(Clone)", "wait 1");
		Image badge = Named<Image>("Badge");
		Assert.True(badge.enabled); // the day's login is done, its reward not yet taken
		Play("click Footer/Ninmu");
		NinmuRow[] rows = All<NinmuRow>();
		// Six daily rows, plus one main row for each primary mission whose reward has not yet been
		// taken.
		Assert.Equal(6, rows.Count(r => r.isNikka));
		Assert.Equal(NinmuDataManager.Instance.PrimaryNinmuList.Count(n => !n.didGetReward), rows.Count(r => !r.isNikka));
		NinmuRow ponpon = rows.Single(r => r.isNikka && r.ninmuData.typeOfNinmu == TypeOfNinmu.Ponpon);
		// The one tap at the start shows as 1 of the required count.
		Assert.Equal("達成度：1/" + ponpon.ninmuData.requiredCount, ponpon.progressText.text);

		Play("click NikkaScroll/Content/NinmuRow(Clone)/GetButton", "wait 1.5");
		Assert.False(AdditionalUIManager.Instance.ninmuViewController.gameObject.activeSelf);
		// The first daily row's button claims the login reward and closes the panel.
		Assert.True(DailyDataManager.Instance.CDailyData.ninmuList.Single(n => n.typeOfNinmu == TypeOfNinmu.DailyLogin).didGetReward);
		Assert.False(badge.enabled);

		Play("wait 6"); // the reward's coins land and complete the main mission for 5,000 coins
		// Once the reward's coins land, the balance goes from 50000 to 60000.
		Assert.Equal(60000, Coins);
		Assert.True(NinmuDataManager.Instance.PrimaryNinmuList.Single(n => n.typeOfNinmu == TypeOfNinmu.GetCoin).didComplete);
		Assert.True(badge.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CollectionBook_FoundCharacterFillsItsSlot_ChainTabLightsTheCharacterAMissionGave()
	{
		Play("tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 10");
		// The character met, and the balance before the reward is claimed.
		int met = GrossPlayDataManager.Instance.CGrossPlayData.gCharacterCountList.FindIndex(n => n > 0), coins = Coins;
		var mission = new NinmuData(TypeOfNinmu.CompChara_Dou4_Heian, 5, 5, 10, true, false); // every character of the Heian room found
		NinmuDataManager.Instance.PrimaryNinmuList.Add(mission);
		Play("click Footer/Ninmu", "click SyuyoTab", "click SyuyoScroll/Content/NinmuRow(Clone)/GetButton", "wait 2");
		Assert.True(mission.didGetReward);
		Assert.Equal(coins, Coins); // the reward is a chain character, not coins

		Play("click Footer/KatanaCho");
		KatanaChoRow[] slots = All<KatanaChoRow>();
		Assert.Equal(30, slots.Length);
		// Of the 30 slots, only the met character's slot shows its picture, and it is found by the
		// type number.
		Assert.Equal(new[] { met }, slots.Where(s => s.characterImg.enabled).Select(s => (int)s.type));
		Assert.Equal(DataCreateManager.Instance.GetCharacterName((TypeOfCharacter)met), slots.Single(s => (int)s.type == met).nameText.text);

		Play("click ChainTab");
		CharacterChainRow[] chain = All<CharacterChainRow>();
		Assert.Equal(30, chain.Length);
		// Only the chain row at Mikazuki's position is lit white: the character the mission gave.
		Assert.Equal(new[] { (int)TypeOfCharacter.Mikazuki }, chain.Where(c => c.characterImage.color == Color.white).Select(c => c.transform.GetSiblingIndex()));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Review_OpensTheAndroidStoreAndCompletesTheMissionWhoseRewardIsCoins()
	{
		Play("click Footer/Ninmu", "click SyuyoTab", "click SyuyoScroll/Content/NinmuRow(Clone)/GetButton");
		// The first main row's button opens the Android store link, closes the panel and completes
		// the review mission.
		Assert.Equal(ConstManager.androidStoreURL, Application.openedURLs.Last());
		Assert.False(AdditionalUIManager.Instance.ninmuViewController.gameObject.activeSelf);
		Assert.True(NinmuDataManager.Instance.PrimaryNinmuList.Single(n => n.typeOfNinmu == TypeOfNinmu.Review).didComplete);

		Play("click Footer/Ninmu", "click SyuyoTab", "click SyuyoScroll/Content/NinmuRow(Clone)/GetButton", "wait 6");
		// Claiming that mission next takes the balance from 50000 to 100000 once the coins land.
		Assert.Equal(100000, Coins);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SmallParts_TabButtonsLightTheChosenTab_ScrollHandleShowsWhileTheListMoves()
	{
		Play("click Footer/Ninmu");
		Image daily = Named<Image>("NikkaTab"), main = Named<Image>("SyuyoTab");
		// The daily tab opens chosen in white with the main tab grey; clicking the main tab swaps
		// them.
		Assert.Equal((Color.white, Grey), (daily.color, main.color));
		Play("click SyuyoTab");
		Assert.Equal((Grey, Color.white), (daily.color, main.color));
		// The unchosen tab's label turns grey as well.
		Assert.Equal(Grey, daily.GetComponentInChildren<Text>().color);

		Image handle = Named<ScrollRectPlus>("SyuyoScroll").verticalScrollbar.GetComponentInChildren<Image>();
		// The handle is hidden while the list is at rest.
		Assert.Equal(0f, handle.crossFadeAlpha);
		Play("drag SyuyoScroll 0 300", "wait 1"); // the finger is off, the list still coasts
		Assert.Equal(0.5f, handle.crossFadeAlpha);
		Play("wait 3");
		// Once the list stops, the handle fades out again.
		Assert.Equal(0f, handle.crossFadeAlpha);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Coins_ClearingEverySwordShowsAnInterstitialFiveSecondsLater()
	{
		ConstManager.adFreqOnCleanAll = "1"; // the server's chance, here certain
		// No interstitial appears while the swords are being cleared; it comes within the next
		// five seconds.
		Assert.DoesNotContain(Interstitial, ClearEverySword());
		Assert.Contains(Interstitial, Logged("wait 5"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Coins_TheAdChanceReadsTheSameUnderACommaDecimalLocale()
	{
		// Under a locale that uses '.' as the group separator, "0.001" could be read as 1 and make
		// the ad certain. The missing interstitial shows it was read as one in a thousand.
		ConstManager.adFreqOnCleanAll = "0.001";
		string log = "";
		Fresh.InCommaLocale(() => log = ClearEverySword() + Logged("wait 5"));
		Assert.DoesNotContain(Interstitial, log);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Kuji_TooFewCoinsGiveAMessageAndNoDraw()
	{
		// Takes one coin, leaving 49999, which is one short of the 50000 a paid draw takes.
		Engine.Run(() => CoinSystemManager.Instance.ChangeHaveCoinWithSaveData(-1, true));
		Play("click Kuji", "click KujiOkButton", "wait 1");
		// No draw happens: the scene stays Top, and a message starting with the shown text
		// appears.
		Assert.Equal("Top", Engine.loadedScene);
		Assert.StartsWith("コインが足らないため", Named<Text>("ResultText").text);
		Play("click KujiResultOkButton");
		Assert.False(AdditionalUIManager.Instance.kuji.activeSelf);
		// The balance is unchanged and no draw is counted.
		Assert.Equal((49999, 0), (Coins, GrossPlayDataManager.Instance.CGrossPlayData.gPlayKujiCount));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Gacha_ThePrizeShinesWithRays_OkReturnsToTopWhereAnInterstitialFollows()
	{
		// A fixed seed makes the draw the same on each run.
		UnityEngine.Random.InitState(3);
		Play("click Kuji", "click KujiOkButton", "wait 7", "tap BambooGold", "wait 10");
		RayControl[] rays = All<RayControl>();
		Assert.NotEmpty(rays);
		float alpha = rays[0].GetComponent<Image>().color.a;
		Play("wait 1");
		Assert.InRange(rays[0].GetComponent<Image>().color.a, 0.001f, alpha - 0.001f); // fading on its 20-30 s swing

		ConstManager.adFreqAfterKuji = "1";
		// Within 2.5 s of OK the scene is back at Top with no interstitial; the interstitial
		// prints in the following 2 s.
		Assert.DoesNotContain(Interstitial, Logged("click OkButton", "wait 2.5"));
		Assert.Equal("Top", Engine.loadedScene);
		Assert.Contains(Interstitial, Logged("wait 2"));
		Assert.Empty(Engine.errors);
	}
}
