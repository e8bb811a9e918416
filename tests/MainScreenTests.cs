/*
 * Plays the main screen through the host's commands: swords breaking and refilling, coins flying
 * in and being credited, characters and their pay, fever from the leaf, the treasure box, video
 * rewards, music and sound, and saving across a restart. Pay and AssertPaid hold the expected pay
 * for each rarity. NextStartAt restarts the game with the Parse client's clock pinned, and Dispose
 * puts that clock back to real UTC time so a pinned clock never reaches the next test.
 */
using System;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;
using static Player;

/// <summary>The main screen's jobs, played through the host's commands as a player types them.</summary>
public class MainScreenTests : IDisposable
{
	public MainScreenTests()
	{
		Fresh.Start();
		Program.Start();
	}

	public void Dispose()
	{
		ParseClient.Clock = () => DateTime.UtcNow;
		Engine.Reset();
	}

	/// <summary>
	/// Sums the pay of the coins still on screen, before they are credited.
	/// </summary>
	static int CoinsOnScreen => All<CoinController>().Sum(c => c.addCoin);

	/// <summary>What a character of this rarity pays before the 0.95-1.1 jitter: coins and amount.</summary>
	static (int count, int amount) Pay(TypeOfCharacter type)
	{
		// The rarity picks how many coins drop and their total; for example, rarity 4 drops 10
		// coins worth 800.
		switch (DataCreateManager.Instance.CharacterReality(type))
		{
			case 2: return (4, 300);
			case 3: return (6, 400);
			case 4: return (10, 800);
			case 5: return (16, 2000);
			default: return (3, 200);
		}
	}

	/// <summary>Starts the game anew, the server's clock reading serverTime, and plays its first two seconds.</summary>
	static void NextStartAt(DateTime serverTime)
	{
		ParseClient.Clock = () => serverTime;
		// Resetting and starting again stands for a relaunch; the saved game survives it, as the
		// Saving tests show.
		Engine.Reset();
		Program.Start();
		Play("wait 2");
	}

	/// <summary>
	/// The index of the one character met exactly once, or -1 if there is none.
	/// </summary>
	static TypeOfCharacter OnlyCharacterMet() => (TypeOfCharacter)Gross.gCharacterCountList.FindIndex(n => n == 1);

	static void AssertPaid(int paid, TypeOfCharacter type, int factor)
	{
		var (count, amount) = Pay(type);
		// Allows 0.95 to 1.1 of amount × factor, less one per coin at the low end. For example,
		// fever's factor of 3 on rarity 2 gives 900, which allows 851 to 990.
		Assert.InRange(paid, (int)(amount * factor * 0.95f) - count, (int)(amount * factor * 1.1f));
	}

	[Fact]
	public void Swords_ThirdTapBreaksASwordAndTheSlotRefillsAfter15Seconds()
	{
		Play("wait 5");
		Assert.Equal(15, All<Katana>().Length);
		Katana sword = All<Katana>()[0];
		Play("tap Katana(Clone)", "wait 0.5", "tap Katana(Clone)", "wait 0.5");
		// Two taps are counted on the sword; the third breaks it.
		Assert.Equal(2, sword.PonPonCount);
		Play("tap Katana(Clone)", "wait 1");
		Assert.True(sword == null);
		Assert.Equal(14, All<Katana>().Length);
		Assert.Single(All<CharacterController>());
		// All three taps, the breaking one too, go into the lifetime totals.
		Assert.Equal(3, Gross.gPonponCount);

		Play("wait 9"); // play time passes 15 s
		Assert.Equal(15, All<Katana>().Length);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Coins_FlyToTheSymbolOnTapOrByThemselvesAndAreCredited()
	{
		Play("wait 5");
		BreakSword();
		Play("wait 4");
		int paid = CoinsOnScreen;
		Assert.True(paid > 0);
		Play("tap Coin(Clone)", "wait 1.1");
		Assert.InRange(Coins, 50001, 50000 + paid - 1); // the tapped coin only; the others wait 3-5 s
		Play("wait 5");
		Assert.Equal(50000 + paid, Coins);
		// The coin text shows the credited total in the game's own format.
		Assert.Equal(DataCreateManager.Instance.CoinHoboString(50000 + paid), CoinSystemManager.Instance.haveCoinText.text);
		// Lifetime coins gained equal the pay that landed.
		Assert.Equal(paid, Gross.gGetCoinCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Characters_SpeakAServerLineAreCountedAndPayByRarity()
	{
		Play("wait 5");
		BreakSword();
		Play("wait 2");
		TypeOfCharacter type = OnlyCharacterMet();
		var room = RoomListManager.Instance.RoomDataList[(int)RoomTitleManager.Instance.CurrentRoomType];
		Assert.Equal(1, room.charaCountList[(int)type]);
		string said = All<ChatBubbleController>().Single().chatText.text;
		// A character's server lines are stored as one comma-separated string, with '|' where a
		// line break goes.
		Assert.Contains(said, CharaWordsListManager.Instance.CharaWordsData.charaWordsList[(int)type].Replace('|', '\n').Split(','));
		Play("wait 2");
		AssertPaid(CoinsOnScreen, type, 1);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Fever_TheFallenLeafGives20SecondsOfOneTapBreaksAndFeverMusic()
	{
		Play("wait 601"); // the leaf falls at 600 s of play
		Play("tap Leaf", "wait 1");
		Play("tap Leaf", "wait 1"); // the hidden leaf, still drifting, is not tapped again
		Assert.True(TopViewController.Instance.IsFeverMode);
		Assert.Equal(1, Gross.gFeverCount);
		Assert.Same(SoundManager.Instance.feverBGM, SoundManager.Instance.CurrentAudioSource.clip);
		Katana sword = All<Katana>()[0];
		Play("tap Katana(Clone)", "wait 0.5");
		// In fever, a single tap breaks a sword.
		Assert.True(sword == null);
		Play("wait 20");
		// After the 20 s fever ends, the normal music is back.
		Assert.False(TopViewController.Instance.IsFeverMode);
		Assert.Same(SoundManager.Instance.normalBGM, SoundManager.Instance.CurrentAudioSource.clip);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Fever_CharactersPayThreeTimes()
	{
		Play("wait 3");
		// Starts fever directly instead of through the leaf.
		Engine.Run(() => TopViewController.Instance.StartFeverMode(20f));
		Play("tap Katana(Clone)", "wait 2.5");
		AssertPaid(CoinsOnScreen, OnlyCharacterMet(), 3);
	}

	[Fact]
	public void TreasureBox_FallsEvery450SecondsAndOpensToLeafVideoOrCoins()
	{
		Play("wait 452");
		var box = GameObject.FindWithTag("Tamate").GetComponent<UnityEngine.UI.Image>();
		Play("tap Tamate(Clone)", "wait 0.6");
		Assert.Equal("Tamate_Open", box.sprite.name);
		bool leaf = All<LeafController>().Single().leafImage.enabled;
		bool video = All<VideoCheckAlert>().Length == 1;
		bool coins = CoinsOnScreen == 10000;
		// Exactly one of the three outcomes happens.
		Assert.Equal(1, (leaf ? 1 : 0) + (video ? 1 : 0) + (coins ? 1 : 0));
		Play("wait 1");
		// The opened box removes itself within a second.
		Assert.True(box == null);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void VideoReward_WatchingPays20000_ASecondVideoFailsToLoad()
	{
		Play("wait 3");
		Engine.Run(() => AdditionalUIManager.Instance.ShowVideoAlert());
		Play("click OkButton");
		Assert.Equal("任務完了です！", All<VideoCheckAlert>().Single().titleText.text);
		Play("click GetButton", "wait 7");
		Assert.Empty(All<VideoCheckAlert>());
		// The starting 50000 plus the video's 20000.
		Assert.Equal(70000, Coins);

		Engine.Run(() => AdditionalUIManager.Instance.ShowVideoAlert());
		Play("click OkButton");
		// The second video does not load, and an error button shows instead.
		Assert.True(All<VideoCheckAlert>().Single().errorButton.gameObject.activeSelf);
		Play("click ErrorButton", "wait 0.1");
		Assert.Empty(All<VideoCheckAlert>());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Sound_MusicCrossFadesToFeverAndBack_TapsPlaySounds()
	{
		Play("wait 5");
		SoundManager sound = SoundManager.Instance;
		AudioSource normal = sound.CurrentAudioSource;
		Assert.True(normal.isPlaying && normal.clip == sound.normalBGM && normal.volume == 1f);
		Engine.Run(() => TopViewController.Instance.StartFeverMode(5f));
		Play("wait 1");
		Assert.True(sound.CurrentAudioSource.clip == sound.feverBGM && sound.CurrentAudioSource.isPlaying);
		// Partway through the cross-fade, the old music is between full volume and silence.
		Assert.InRange(normal.volume, 0.1f, 0.9f);
		Play("wait 1.5");
		// It stops once it has faded out.
		Assert.False(normal.isPlaying);
		Play("wait 3");
		// By 5.5 s after it started, the 5 s fever is over and the normal clip is current again.
		Assert.Same(sound.normalBGM, sound.CurrentAudioSource.clip);

		AudioSource effects = All<UchikoSystem>().Single().GetComponent<AudioSource>();
		BreakSword();
		Play("wait 1");
		Assert.Equal(4, effects.oneShotCount); // three taps and the smoke's bang
		Assert.Equal("Bon", effects.lastOneShot.name);
	}

	[Fact]
	public void Sound_StopImmediatelyEndsTheFadesUnderWay()
	{
		Play("wait 5");
		SoundManager sound = SoundManager.Instance;
		Engine.Run(() => TopViewController.Instance.StartFeverMode(20f));
		Play("wait 1");
		AudioSource fever = sound.CurrentAudioSource, normal = sound.SubAudioSource;
		float volume = fever.volume;
		Engine.Run(() => sound.StopImmediately());
		Play("wait 3");
		// The fever music keeps the volume it had when stopped and no longer plays; no fade moves
		// it afterwards.
		Assert.Equal((volume, false), (fever.volume, fever.isPlaying));
		Assert.False(normal.isPlaying);
	}

	[Fact]
	public void Saving_AfterQuitTheNextStartGoesOnWithCoinsAndSwords()
	{
		Play("wait 2");
		BreakSword();
		Play("wait 10");
		Assert.Equal(14, All<Katana>().Length);
		int coins = Coins;
		Assert.True(coins > 50000);
		// The sword slots in sorted order, for comparison with those after the restart.
		int[] swords = All<Katana>().Select(k => k.katanaIndex).OrderBy(i => i).ToArray();
		Play("quit");

		Engine.Reset();
		Program.Start();
		Play("wait 2");
		Assert.Equal(coins, Coins);
		Assert.Equal(swords, All<Katana>().Select(k => k.katanaIndex).OrderBy(i => i).ToArray());
		// Lifetime totals are restored from the save as well.
		Assert.Equal(3, Gross.gPonponCount);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Saving_SwordsGrowOnePer15SecondsAwayOnTheNextStart()
	{
		DateTime now = DateTime.UtcNow;
		// The server's clock stands still, so the time away at the next start can be set exactly.
		ParseClient.Clock = () => now;
		Play("wait 3");
		for (int i = 0; i < 3; i++) { BreakSword(); Play("wait 1"); }
		Assert.Equal(12, All<Katana>().Length);
		Play("quit");

		// The next start is 30 s later on the server's clock, which is 30 s after the swords' last update.
		NextStartAt(now.AddSeconds(30));
		// 30 s away at one sword per 15 s refills two of the three empty slots: 12 + 2 = 14.
		Assert.Equal(14, All<Katana>().Length);
	}

	[Fact]
	public void Saving_TimeInPlayWithEverySlotFullIsNotCountedAsTimeAwayOnTheNextStart()
	{
		DateTime now = DateTime.UtcNow;
		ParseClient.Clock = () => now;
		Play("wait 62"); // every slot is full all along
		BreakSword();
		Play("wait 1");
		Assert.Equal(14, All<Katana>().Length);
		Play("quit");

		// The next start comes at once: the minute played is no time away.
		NextStartAt(now.AddSeconds(64));
		// Had all 64 s counted as time away, the one empty slot would have refilled to 15.
		Assert.Equal(14, All<Katana>().Length);
	}
}
