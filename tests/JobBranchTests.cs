/*
 * Plays the rarer branches through the host: a publish setting that pays coins instead of showing
 * a character, the room-completion and character missions, sharing a character with an edited line
 * and a screenshot, and the lifetime of tap and smoke effects. xUnit builds a new instance for
 * each test. So the constructor's fresh engine, started program and five played seconds come
 * before every test, and Dispose resets the engine after it.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

/// <summary>Branches of the swords, missions, share and small parts no other test takes, played through the host.</summary>
public class JobBranchTests : IDisposable
{
	/// <summary>
	/// The test's own save folder, where the share screenshot is looked for.
	/// </summary>
	readonly string dir;

	public JobBranchTests()
	{
		dir = Fresh.Start();
		Program.Start();
		Play("wait 5");
	}

	public void Dispose() => Engine.Reset();

	/// <summary>
	/// Formats invariantly so the command reads "wait 0.1" and never "wait 0,1", whatever the
	/// current culture is.
	/// </summary>
	static void Wait(float seconds) => Play(FormattableString.Invariant($"wait {seconds}"));
	/// <summary>
	/// Takes the type as an int so callers can add offsets such as 300 + room; it fails unless
	/// exactly one primary mission has that type.
	/// </summary>
	static NinmuData Mission(int type) => Assert.Single(NinmuDataManager.Instance.PrimaryNinmuList, n => (int)n.typeOfNinmu == type);
	static int Effects(string name) => All<UchikoParticle>().Count(p => p.name == name);

	[Fact]
	public void Swords_TestNinmuCharaNothingPaysCoinsAtOnceInsteadOfACharacter()
	{
		TypeOfPublish publish = ConstManager.typeOfPublish;
		ConstManager.typeOfPublish = TypeOfPublish.TestNinmuCharaNothing;
		// The publish type is static and would outlive the test, so it is put back in finally.
		try
		{
			BreakSword();
			Play("wait 1"); // a character would still be on screen; its coins come ~3 s later
			Assert.Empty(All<CharacterController>());
			Assert.Equal(0, Gross.gCharacterCountList.Sum());
			CoinController[] coins = All<CoinController>();
			// The number of coins tells the rarity's base pay. A count outside the table gives 0,
			// and then a positive pay falls outside the range below.
			int paid = coins.Sum(c => c.addCoin), basePay = coins.Length switch { 3 => 200, 4 => 300, 6 => 400, 10 => 800, 16 => 2000, _ => 0 };
			float boosted = Mathf.RoundToInt(basePay * (1f + InteriorItemManager.Instance.GetBoostPercentRoomItem() / 100f));
			// Allows 0.95 to 1.1 of the boosted pay, less one per coin at the low end. For
			// example, a base of 800 with a 10% boost is 880, which allows 826 to 968.
			Assert.InRange(paid, (int)(boosted * 0.95f) - coins.Length, (int)(boosted * 1.1f));
			Play("wait 6"); // 3-5 s on the ground, then a 1 s flight to the symbol
			Assert.Equal(50000 + paid, CoinSystemManager.Instance.coinData.currentCoin);
			Assert.Empty(Engine.errors);
		}
		finally { ConstManager.typeOfPublish = publish; }
	}

	[Fact]
	public void Missions_TheStartRoomHasItsCompCharaMission_MeetingACharacterFirstAddsItsOwn()
	{
		TypeOfRoom room = RoomTitleManager.Instance.CurrentRoomType;
		// The start room's completion mission is numbered 300 plus the room, and it needs as many
		// characters as the database lists for that room.
		NinmuData comp = Mission(300 + (int)room);
		Assert.Equal((0, DataBaseManager.Instance.CharacterListInRoom(room).Count, 20, false), (comp.currentCount, comp.requiredCount, comp.difficulty, comp.didComplete));

		BreakSword();
		Play("wait 2");
		var met = (TypeOfCharacter)Gross.gCharacterCountList.FindIndex(n => n > 0);
		// Rarity 4 needs 15 meetings, rarity 5 needs 5, and any other rarity needs 50.
		int required = DataCreateManager.Instance.CharacterReality(met) switch { 4 => 15, 5 => 5, _ => 50 };
		NinmuData chara = Mission(200 + (int)met);
		Assert.Equal((1, required, 6, false), (chara.currentCount, chara.requiredCount, chara.difficulty, chara.didComplete));
		// The same meeting also counts toward the start room's mission.
		Assert.Equal(1, comp.currentCount);

		Play("click Footer/Ninmu", "click SyuyoTab");
		NinmuRow row = Assert.Single(All<NinmuRow>(), r => r.ninmuData == chara);
		Assert.Equal(DataCreateManager.Instance.NinmuTitleString(chara.typeOfNinmu, required, false), row.ninmuTitle.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Missions_ANewRoomAddsItsCompCharaMission_ItsLastCharacterCompletesItAndLightsTheBadge()
	{
		Image badge = All<Image>().Single(i => i.name == "Badge");
		Engine.Run(() => DailyDataManager.Instance.GetNinmuReward(TypeOfNinmu.DailyLogin)); // the start's only unclaimed reward
		Play("wait 1.1");
		// With the login reward claimed and 1.1 s passed, the badge is dark.
		Assert.False(badge.enabled);

		// Two Colorful items, a Jiba and a Shinsengumi one make Dou2_Colorful, a room of two characters.
		var set = new[] { TypeOfInteriorItem.Colorful, TypeOfInteriorItem.Colorful, TypeOfInteriorItem.Jiba, TypeOfInteriorItem.Shinsengumi };
		Engine.Run(() =>
		{
			for (int spot = 0; spot < 4; spot++) InteriorItemManager.Instance.ChangeSettingForInteriorItem(new InteriorItem((TypeOfInteriorSpot)spot, set[spot]));
			UnityEngine.Object.FindObjectOfType<RoomTitleMakimono>().SetRoomTitle(); // as the decorating panel's close does
		});
		Assert.Equal(TypeOfRoom.Dou2_Colorful, RoomTitleManager.Instance.CurrentRoomType);
		NinmuData comp = Mission(300 + (int)TypeOfRoom.Dou2_Colorful);
		Assert.Equal((0, 2, 20, false), (comp.currentCount, comp.requiredCount, comp.difficulty, comp.didComplete));
		Assert.Equal(2, Mission((int)TypeOfNinmu.RoomKind).currentCount);
		Assert.False(NinmuDataManager.Instance.onBadgeNinmu);

		// A fixed seed lets the swords below meet both characters within 14 tries.
		UnityEngine.Random.InitState(7);
		var found = RoomListManager.Instance.RoomDataList[(int)TypeOfRoom.Dou2_Colorful].charaCountList;
		for (int i = 0; i < 14 && found.Count(n => n > 0) < 2; i++) // each sword shows one of the two, half and half
		{
			Assert.False(comp.didComplete);
			BreakSword();
			Play("wait 1");
		}
		// Meeting the second character completes the mission and raises the badge flag at once.
		Assert.True(comp.didComplete && comp.currentCount == 2 && NinmuDataManager.Instance.onBadgeNinmu);
		Play("wait 1.1");
		// The badge image follows the flag only after a wait, just as it did when it went dark.
		Assert.True(badge.enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Share_AnEmptyEditKeepsTheLastLine_TheScreenshotIsAPngTheIntentSends()
	{
		AndroidJavaObject.calls.Clear();
		// Counts Midare as met so its share button can be clicked.
		Gross.gCharacterCountList[(int)TypeOfCharacter.Midare] = 1;
		Play("click Footer/KatanaCho", "click ShareButton " + (int)TypeOfCharacter.Midare, "type InputField 今日もぽんぽん", "wait 1");
		// Typing nothing leaves both the field and the shown line at the last text.
		Play("type InputField", "wait 1");
		TokenShareController share = All<TokenShareController>().Single();
		Assert.Equal(("今日もぽんぽん", "今日もぽんぽん"), (share.inputField.text, share.decisionText.text));

		string png = Assert.Single(Directory.GetFiles(dir, "*.png")); // the first edit's screenshot was replaced
		byte[] bytes = File.ReadAllBytes(png);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes[..4]);
		// In the PNG format, bytes 16-19 and 20-23 are the big-endian width and height from the
		// IHDR chunk.
		Assert.Equal((640, 568), (BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20))));

		Play("click TwitterButton");
		// The Android bridge records each call, so the file path and the intent's text can be
		// matched against them.
		Assert.Contains("new java.io.File(" + png + ")", AndroidJavaObject.calls);
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("android.content.Intent.putExtra(android.intent.extra.TEXT, 『今日もぽんぽん』"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SmallParts_TapParticlesAndSmokeRemoveThemselvesAfterTheirDuration()
	{
		UchikoSystem uchiko = All<UchikoSystem>().Single();
		float tapLife = uchiko.uchikoParticlePrefab.GetComponent<ParticleSystem>().duration;
		float smokeLife = uchiko.smokeEffectPrefab.GetComponent<ParticleSystem>().duration;
		Play("tap Katana(Clone)");
		// 0.1 s before the tap particle's duration it is still there; 0.1 s after, it is gone.
		Wait(tapLife - 0.1f);
		Assert.Equal(1, Effects("UchikoParticle(Clone)"));
		Wait(0.2f);
		Assert.Equal(0, Effects("UchikoParticle(Clone)"));

		Play("tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 0.9"); // the broken sword's smoke comes at 0.8 s
		Assert.Equal(3, Effects("Smoke(Clone)")); // three clouds on Android
		// The smoke came at 0.8 s and the clock is now at 0.9 s, so this check falls at its
		// duration less 0.1 s, and the next wait brings it to its duration plus 0.1 s.
		Wait(smokeLife - 0.2f);
		Assert.Equal(3, Effects("Smoke(Clone)"));
		Wait(0.2f);
		Assert.Equal(0, Effects("Smoke(Clone)"));
		Assert.Empty(Engine.errors);
	}
}
