/*
 * Keeps the player's list of NinmuData goals, each pairing a type with a current and required
 * count, a difficulty, and completion and reward flags. The list is loaded lazily through
 * PrimaryNinmuList from SaveDataManager, or built from a fixed starting set when nothing is saved.
 * It is saved on quit and on pause, and reloaded on resume. After a statistic changes, game code
 * calls CheckCompleteNinmuList, which copies the live value from GrossPlayDataManager,
 * InteriorItemManager or RoomListManager into the first unfinished entry of that type and marks it
 * complete when it reaches its target. GetNinmuReward then marks an entry rewarded, appends the
 * next tier from EvolutionPrimaryNinmu and returns coins, and onBadgeNinmu is recomputed after
 * each change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One goal entry. Several entries can share a typeOfNinmu once later tiers are appended, and the
/// manager's lookups take the first entry in list order that passes their test.
/// </summary>
public class NinmuData
{
	public TypeOfNinmu typeOfNinmu;

	public int currentCount;
	public int requiredCount;

	/// <summary>
	/// Multiplied by ConstManager.coinRatioForDifficulty in GetNinmuReward to give the coin payout.
	/// </summary>
	public int difficulty;

	/// <summary>
	/// didComplete is set once currentCount reaches requiredCount, and didGetReward is set when the
	/// payout is taken. An entry with the first flag but not the second turns on the badge.
	/// </summary>
	public bool didComplete;
	public bool didGetReward;

	public NinmuData(TypeOfNinmu aTypeOfNinmu, int aCurrentCount, int aRequiredCount, int aDifficulty, bool aDidComplete, bool aDidGetReward)
	{
		typeOfNinmu = aTypeOfNinmu;

		currentCount = aCurrentCount;
		requiredCount = aRequiredCount;

		difficulty = aDifficulty;

		didComplete = aDidComplete;
		didGetReward = aDidGetReward;
	}
}

public class NinmuDataManager : SingletonMonoBehaviour<NinmuDataManager> {

	/// <summary>
	/// True while at least one entry is complete but unrewarded. CheckOnBadgeNinmu refreshes it
	/// after each load and each change.
	/// </summary>
	public bool onBadgeNinmu;

	#region プロパティ(Property)

	/// <summary>
	/// Stays null until the first read or LoadData, so SaveData can tell whether anything has been
	/// loaded to write.
	/// </summary>
	private List<NinmuData> primaryNinmuList = null;

	[HideInInspector]
	public List<NinmuData> PrimaryNinmuList
	{
		// The first read loads from save or builds the starting list. Every method below goes
		// through this property, so none of them needs LoadData called first.
		get
		{
			if(primaryNinmuList == null)
			{
				LoadData();
			}

			return this.primaryNinmuList;
		}
	}

	#endregion

	/// <summary>
	/// Skips the write while the list has never been loaded, so quitting or pausing before any
	/// access does not force a load just to save the same data back.
	/// </summary>
	void SaveData()
	{
		if(primaryNinmuList != null)
		{
			SingletonMonoBehaviour<SaveDataManager>.Instance.SavePrimaryNinmuData(PrimaryNinmuList);
		}
	}

	/// <summary>
	/// Replaces the in-memory list with the saved one and discards unsaved changes, which is why
	/// OnApplicationPause saves before pausing. A null result from SaveDataManager falls back to
	/// the fifteen-entry starting list, and the badge flag is then recomputed for whichever list is
	/// in place.
	/// </summary>
	public void LoadData()
	{
		List<NinmuData> l_primaryNinmuList = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadPrimaryNinmuData();

		if(l_primaryNinmuList != null)
		{
			primaryNinmuList = l_primaryNinmuList;
		}
		else
		{
			primaryNinmuList = CreateNewPrimaryNinmuList();
		}

		CheckOnBadgeNinmu();
	}

	void OnApplicationQuit()
	{
		SaveData();
	}
	
	/// <summary>
	/// Pausing writes the list out and resuming reads it back, so the copy in memory after a resume
	/// is the one just saved.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			SaveData();
		}
		else
		{
			LoadData();
		}
	}

	/// <summary>
	/// A second instance removes this component, not its GameObject, so only the singleton instance
	/// handles the save and load callbacks.
	/// </summary>
	void Start()
	{
		if (this != SingletonMonoBehaviour<NinmuDataManager>.Instance)
		{
			Destroy(this);
			return;
		}
	}

	/// <summary>
	/// Debug helper that prints every entry to the Unity console.
	/// </summary>
	public void TestLog()
	{
		foreach (NinmuData P_NinmuData in PrimaryNinmuList)
		{
			Debug.Log("P_NinmuType = " + P_NinmuData.typeOfNinmu + "/ P_CurrentCount = " + P_NinmuData.currentCount + "/ P_RequiredCount = " + P_NinmuData.requiredCount
					  + "/ P_DidComplete = " + P_NinmuData.didComplete + "/ P_DidGetReward = " + P_NinmuData.didGetReward);
		}
	}

	#region レビュー(おまけ)

	/// <summary>
	/// Takes the first entry of the given type whatever its flags, adds one to the gross review
	/// count, and sets that entry to a count of 1 and complete. Nothing happens if no entry of that
	/// type exists. The list is saved at once and the badge is refreshed, so the entry turns on the
	/// badge until its reward is taken.
	/// </summary>
	public void AddPrimaryReviewCount(TypeOfNinmu aTypeOfNinmu)
	{
		NinmuData P_NinmuData = null;
		
		foreach(NinmuData ninmuData in PrimaryNinmuList)
		{
			if(ninmuData.typeOfNinmu == aTypeOfNinmu)
			{
				P_NinmuData = ninmuData;
				break;
			}
		}
		
		if(P_NinmuData == null) return;
		
		int index = PrimaryNinmuList.IndexOf(P_NinmuData);

		//データを操作♪♪♪
		SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gReviewCount += 1;

		PrimaryNinmuList[index].currentCount = 1;
		PrimaryNinmuList[index].didComplete = true;

		//達成かどうか関係なく保存♪♪♪
		SaveData();
		
		CheckOnBadgeNinmu();
	}

	#endregion

	#region クリアシチュエーションの確認

	/// <summary>
	/// Refreshes the first entry of the type that is not yet complete, so when several tiers share
	/// a type only the oldest open one moves. Returns unchanged if no such entry exists. Each
	/// branch overwrites currentCount with the live figure rather than adding to it, so repeated
	/// calls give the same result.
	/// </summary>
	public void CheckCompleteNinmuList(TypeOfNinmu aTypeOfNinmu)
	{
		NinmuData P_NinmuData = null;

		foreach(NinmuData ninmuData in PrimaryNinmuList)
		{
			if(ninmuData.typeOfNinmu == aTypeOfNinmu && ninmuData.didComplete == false)
			{
				P_NinmuData = ninmuData;
				break;
			}
		}

		if(P_NinmuData == null) return;

		int index = PrimaryNinmuList.IndexOf(P_NinmuData);

		//現在の数値を確認して代入
		if(aTypeOfNinmu == TypeOfNinmu.Ponpon)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gPonponCount;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.GetCoin)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gGetCoinCount;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.PlayKuji)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gPlayKujiCount;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.Fever)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gFeverCount;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.InteriorKind)
		{
			// Counts interior items owned at least once, not total copies.
			int count = 0;

			foreach(InteriorItemData interiorItemData in SingletonMonoBehaviour<InteriorItemManager>.Instance.InteriorItemList)
			{
				if(interiorItemData.getCount > 0)
				{
					count += 1;
				}
			}

			PrimaryNinmuList[index].currentCount = count;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.CharacterKind)
		{
			// Counts characters with a nonzero count, giving how many kinds have been obtained.
			int count = 0;

			foreach(int characterCount in SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gCharacterCountList)
			{
				if(characterCount > 0)
				{
					count += 1;
				}
			}

			PrimaryNinmuList[index].currentCount = count;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.RoomKind)
		{
			// Counts rooms whose didUsed flag is set.
			int count = 0;

			foreach(RoomData roomData in SingletonMonoBehaviour<RoomListManager>.Instance.RoomDataList)
			{
				if(roomData.didUsed)
				{
					count += 1;
				}
			}
			Debug.Log(count);
			PrimaryNinmuList[index].currentCount = count;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.GetSpecialRoom)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<RoomListManager>.Instance.GetSpecialRoomDidUsedCount();
		}
		else if(aTypeOfNinmu == TypeOfNinmu.LoginCount)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gLoginDayList.Count;
		}
		else if(aTypeOfNinmu == TypeOfNinmu.ShareTwitter)
		{
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gTweetCount;
		}
		else if((int)aTypeOfNinmu >= 100 && (int)aTypeOfNinmu < 200)
		{
			TypeOfInteriorSpot typeOfInteriorSpot = TypeOfInteriorSpot.Kakejiku;
			
			if((int)aTypeOfNinmu >= 125 && (int)aTypeOfNinmu < 150)
			{
				typeOfInteriorSpot = TypeOfInteriorSpot.Tsubo;
			}
			else if((int)aTypeOfNinmu >= 150 && (int)aTypeOfNinmu < 175)
			{
				typeOfInteriorSpot = TypeOfInteriorSpot.Fusuma;
			}
			else if((int)aTypeOfNinmu >= 175 && (int)aTypeOfNinmu < 200)
			{
				typeOfInteriorSpot = TypeOfInteriorSpot.Kabin;
			}

			TypeOfInteriorItem typeOfInteriorItem = (TypeOfInteriorItem)((int)aTypeOfNinmu % 25);
			
			if(SingletonMonoBehaviour<InteriorItemManager>.Instance.GetInteriorItemGetCount(new InteriorItem(typeOfInteriorSpot, typeOfInteriorItem)) > 0)
			{
				PrimaryNinmuList[index].currentCount = 1;
			}
			else
			{
				PrimaryNinmuList[index].currentCount = 0;
			}
		}
		else if((int)aTypeOfNinmu >= 200 && (int)aTypeOfNinmu < 300)
		{
			// Values 200 to 299 map to character index value minus 200, the same offset
			// CheckNewNinmuOfGetCharacter uses when it creates them. For example, 203 reads
			// gCharacterCountList[3].
			PrimaryNinmuList[index].currentCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gCharacterCountList[(int)aTypeOfNinmu - 200];
		}
		else if((int)aTypeOfNinmu >= 300)
		{
			// Values from 300 up map to room index value minus 300, as created by
			// CheckNewNinmuOfCompChara. The count is how many characters in that room have a
			// nonzero count.
			RoomData roomData = SingletonMonoBehaviour<RoomListManager>.Instance.RoomDataList[(int)aTypeOfNinmu - 300];
			
			int count = 0;
			
			foreach(int charaCount in roomData.charaCountList)
			{
				if(charaCount > 0)
				{
					count += 1;
				}
			}
			
			PrimaryNinmuList[index].currentCount = count;
		}

		// Completion is only ever switched on here. A count that later drops below requiredCount
		// does not clear it.
		if(PrimaryNinmuList[index].currentCount >= P_NinmuData.requiredCount)
		{
			PrimaryNinmuList[index].didComplete = true;
		}
		
		CheckOnBadgeNinmu();

		// Only these two types are saved immediately. Other updates stay in memory until a reward,
		// a review, a pause or a quit saves the list.
		if(aTypeOfNinmu == TypeOfNinmu.LoginCount || aTypeOfNinmu == TypeOfNinmu.RoomKind)
		{
			SaveData();
		}
	}

	//キャラクターを取得した際に呼ばれる。項目一覧にない場合は新規ninmuを追加する
	public void CheckNewNinmuOfGetCharacter(TypeOfCharacter typeOfCharacter)
	{
		int characterCount = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gCharacterCountList[(int)typeOfCharacter];

		// Nothing is added before the first copy of the character or once 1000 copies are reached.
		if(characterCount <= 0 || characterCount >= 1000) return;

		// Character entries use the character's enum value plus 200, inside the 200 to 299 range
		// read by CheckCompleteNinmuList and EvolutionPrimaryNinmu.
		TypeOfNinmu typeOfNinmu = (TypeOfNinmu)((int)typeOfCharacter + 200);

		bool containsInNinmuList = false;

		foreach (NinmuData primaryNinmu in PrimaryNinmuList)
		{
			if(primaryNinmu.typeOfNinmu == typeOfNinmu)
			{
				containsInNinmuList = true;
				break;
			}
		}

		// At most one entry per character is created here; later tiers come from
		// EvolutionPrimaryNinmu.
		if(containsInNinmuList) return;

		int typeOfReality = SingletonMonoBehaviour<DataCreateManager>.Instance.CharacterReality(typeOfCharacter);

		// The first target depends on CharacterReality: 15 for 4, 5 for 5, and 50 otherwise. For
		// values 4, 5 and below 4, this matches the lowest thresholds of the 200 to 299 branch in
		// EvolutionPrimaryNinmu.
		int requiredCount = 50;

		if(typeOfReality == 4)
		{
			requiredCount = 15;
		}
		else if(typeOfReality == 5)
		{
			requiredCount = 5;
		}

		//新しいキャラクターに関するnimuを追加する
		NinmuData addNinmuData = new NinmuData(typeOfNinmu, characterCount, requiredCount, 6, false, false);
		PrimaryNinmuList.Add(addNinmuData);
		
		// Runs straight away because characterCount may already meet the target. For example, a
		// character whose CharacterReality is 5 and who has 7 copies completes here at once.
		CheckCompleteNinmuList(typeOfNinmu);
	}

	//お部屋の全キャラクター取得の際に呼ばれる。項目一覧にない場合は新規ninmuを追加する
	public void CheckNewNinmuOfCompChara(TypeOfRoom roomType)
	{
		// Counts this room's characters with a nonzero count, for comparison below with the room's
		// full character list from DataBaseManager.
		List<int> charaCountList = SingletonMonoBehaviour<RoomListManager>.Instance.RoomDataList[(int)roomType].charaCountList;

		int gottenCount = 0;

		foreach (int charaCount in charaCountList)
		{
			if(charaCount > 0)
			{
				gottenCount += 1;
			}
		}

		List<TypeOfCharacter> characterListInRoom = SingletonMonoBehaviour<DataBaseManager>.Instance.CharacterListInRoom(roomType);

		// An entry is added only while the room is short of its full set. When gottenCount equals
		// the room's total, nothing is added, and an existing entry is left for
		// CheckCompleteNinmuList to update.
		if(gottenCount != characterListInRoom.Count)
		{
			// Room entries use the room's enum value plus 300, the range CheckCompleteNinmuList
			// reads as a room index.
			TypeOfNinmu typeOfNinmu = (TypeOfNinmu)((int)roomType + 300);

			bool containsInNinmuList = false;
			
			foreach (NinmuData primaryNinmu in PrimaryNinmuList)
			{
				if(primaryNinmu.typeOfNinmu == typeOfNinmu)
				{
					containsInNinmuList = true;
					break;
				}
			}
			
			if(containsInNinmuList) return;

			//新しいお部屋に関するninmuを追加する
			NinmuData addNinmuData = new NinmuData(typeOfNinmu, gottenCount, characterListInRoom.Count, 20, false, false);
			PrimaryNinmuList.Add(addNinmuData);
			
			CheckCompleteNinmuList(typeOfNinmu);
		}
	}

	#endregion

	#region クリアしたninmuに対する操作

	/// <summary>
	/// Pays out the first entry of the type whose reward is not yet taken and returns the coin
	/// amount, or 0 when there is none. Only didGetReward is tested, so the entry is marked
	/// rewarded whether or not didComplete is set.
	/// </summary>
	public int GetNinmuReward(TypeOfNinmu aTypeOfNinmu)
	{
		NinmuData P_NinmuData = null;

		foreach(NinmuData ninmuData in PrimaryNinmuList)
		{
			if(ninmuData.typeOfNinmu == aTypeOfNinmu && ninmuData.didGetReward == false)
			{
				P_NinmuData = ninmuData;
				break;
			}
		}

		if(P_NinmuData == null) return 0;
		
		int index = PrimaryNinmuList.IndexOf(P_NinmuData);

		NinmuData completeNinmuData = PrimaryNinmuList[index];

		int difficulty = completeNinmuData.difficulty;

		PrimaryNinmuList[index].didGetReward = true;

		// The next tier is built from the rewarded entry's currentCount and appended at the end of
		// the list, so older entries of the same type stay in the list marked rewarded.
		NinmuData evolutionNinmu = EvolutionPrimaryNinmu(completeNinmuData);

		if(evolutionNinmu != null)
		{
			PrimaryNinmuList.Add(evolutionNinmu);

			// Refreshes the first entry of this type that is not complete. When the older entries
			// are all complete this is the new one, which may complete at once if the live figure
			// already passes its target.
			CheckCompleteNinmuList(aTypeOfNinmu);
		}

		CheckOnBadgeNinmu();

		SaveData();

		// The payout scales linearly with difficulty; at difficulty 6 the return is six times
		// ConstManager.coinRatioForDifficulty.
		return difficulty * ConstManager.coinRatioForDifficulty;
	}

	/// <summary>
	/// Sets onBadgeNinmu to true when any entry is complete and not yet rewarded, and false
	/// otherwise, including for an empty list.
	/// </summary>
	void CheckOnBadgeNinmu()
	{
		bool on = false;

		foreach (NinmuData ninmuData in PrimaryNinmuList)
		{
			if(ninmuData.didComplete == true && ninmuData.didGetReward == false)
			{
				on = true;
				break;
			}
		}

		onBadgeNinmu = on;
	}

	/// <summary>
	/// Returns the next goal for a just-rewarded entry, or null when the chain for that type ends.
	/// The tier is chosen from the entry's currentCount rather than its requiredCount, so an
	/// overshoot skips ahead. The new entry carries that count over, starts unfinished and
	/// unrewarded, and gets a fixed difficulty per tier.
	/// </summary>
	NinmuData EvolutionPrimaryNinmu(NinmuData didGetRewardNinmu)
	{
		TypeOfNinmu typeOfNinmu = didGetRewardNinmu.typeOfNinmu;

		int currentCount = didGetRewardNinmu.currentCount;

		if(typeOfNinmu == TypeOfNinmu.Ponpon)
		{
			if(currentCount < 100)
			{
				return null;
			}
			else if(currentCount >= 100 && currentCount < 200)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 200, 4, false, false);
			}
			else if(currentCount >= 200 && currentCount < 500)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 500, 6, false, false);
			}
			else if(currentCount >= 500 && currentCount < 1000)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 1000, 6, false, false);
			}
			else if(currentCount >= 1000 && currentCount < 2000)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 2000, 10, false, false);
			}
			else if(currentCount >= 2000 && currentCount < 3000)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 3000, 10, false, false);
			}
			else if(currentCount >= 3000 && currentCount < 4000)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 4000, 10, false, false);
			}
			else if(currentCount >= 4000 && currentCount < 5000)
			{
				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, 5000, 20, false, false);
			}
			else
			{
				// Past 5000, the target is one thousand above the rounded-up count. For example,
				// 5300 gives ceil(5.3) = 6, plus 1, so 7000 at difficulty 20, while 8500 gives
				// 10000, a multiple of 5000, so difficulty 40. Exactly 5000 gives 6000.
				int requiredCount = 1000 * (Mathf.CeilToInt(currentCount / 1000.0F) + 1);

				int difficulty = requiredCount % 5000 == 0 ? 40 : 20;

				return new NinmuData(TypeOfNinmu.Ponpon, currentCount, requiredCount, difficulty, false, false);
			}
		}
		else if(typeOfNinmu == TypeOfNinmu.GetCoin)
		{
			if(currentCount < 5000)
			{
				return null;
			}
			else if(currentCount >= 5000 && currentCount < 10000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 10000, 4, false, false);
			}
			else if(currentCount >= 10000 && currentCount < 30000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 30000, 6, false, false);
			}
			else if(currentCount >= 30000 && currentCount < 50000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 50000, 6, false, false);
			}
			else if(currentCount >= 50000 && currentCount < 100000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 100000, 10, false, false);
			}
			else if(currentCount >= 100000 && currentCount < 200000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 200000, 10, false, false);
			}
			else if(currentCount >= 200000 && currentCount < 500000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 500000, 20, false, false);
			}
			else if(currentCount >= 500000 && currentCount < 1000000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 1000000, 20, false, false);
			}
			else if(currentCount >= 1000000 && currentCount < 1500000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 1500000, 40, false, false);
			}
			else if(currentCount >= 1500000 && currentCount < 2000000)
			{
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, 2000000, 40, false, false);
			}
			else
			{
				// Past 2,000,000, the step is a million. For example, 2,300,000 gives ceil(2.3) =
				// 3, plus 1, so a target of 4,000,000 at difficulty 60.
				int requiredCount = 1000000 * (Mathf.CeilToInt(currentCount / 1000000.0F) + 1);
				
				return new NinmuData(TypeOfNinmu.GetCoin, currentCount, requiredCount, 60, false, false);
			}
		}
		else if(typeOfNinmu == TypeOfNinmu.PlayKuji)
		{
			if(currentCount < 3)
			{
				return null;
			}
			else if(currentCount >= 3 && currentCount < 5)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 5, 4, false, false);
			}
			else if(currentCount >= 5 && currentCount < 10)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 10, 6, false, false);
			}
			else if(currentCount >= 10 && currentCount < 15)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 15, 6, false, false);
			}
			else if(currentCount >= 15 && currentCount < 20)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 20, 10, false, false);
			}
			else if(currentCount >= 20 && currentCount < 25)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 25, 10, false, false);
			}
			else if(currentCount >= 25 && currentCount < 30)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 30, 20, false, false);
			}
			else if(currentCount >= 30 && currentCount < 40)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 40, 20, false, false);
			}
			else if(currentCount >= 40 && currentCount < 50)
			{
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, 50, 40, false, false);
			}
			else
			{
				// From 50 on, targets step by 25. For example, 60 gives ceil(2.4) = 3, plus 1, so
				// 100.
				int requiredCount = 25 * (Mathf.CeilToInt(currentCount / 25.0F) + 1);
				
				return new NinmuData(TypeOfNinmu.PlayKuji, currentCount, requiredCount, 60, false, false);
			}
		}
		else if(typeOfNinmu == TypeOfNinmu.Fever)
		{
			if(currentCount < 5)
			{
				return null;
			}
			else if(currentCount >= 5 && currentCount < 10)
			{
				return new NinmuData(TypeOfNinmu.Fever, currentCount, 10, 6, false, false);
			}
			else if(currentCount >= 10 && currentCount < 15)
			{
				return new NinmuData(TypeOfNinmu.Fever, currentCount, 15, 10, false, false);
			}
			else if(currentCount >= 15 && currentCount < 20)
			{
				return new NinmuData(TypeOfNinmu.Fever, currentCount, 20, 10, false, false);
			}
			else if(currentCount >= 20 && currentCount < 25)
			{
				return new NinmuData(TypeOfNinmu.Fever, currentCount, 25, 20, false, false);
			}
			else if(currentCount >= 25 && currentCount < 30)
			{
				return new NinmuData(TypeOfNinmu.Fever, currentCount, 30, 20, false, false);
			}
			else
			{
				// From 30 on, targets step by 10. For example, 30 gives 40, while 31 gives
				// ceil(3.1) = 4, plus 1, so 50.
				int requiredCount = 10 * (Mathf.CeilToInt(currentCount / 10.0F) + 1);
				
				return new NinmuData(TypeOfNinmu.Fever, currentCount, requiredCount, 40, false, false);
			}
		}
		// InteriorKind has no rolling tier; from 40 kinds onward the chain ends with null.
		if(typeOfNinmu == TypeOfNinmu.InteriorKind)
		{
			if(currentCount < 5)
			{
				return null;
			}
			else if(currentCount >= 5 && currentCount < 10)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 10, 20, false, false);
			}
			else if(currentCount >= 10 && currentCount < 15)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 15, 40, false, false);
			}
			else if(currentCount >= 15 && currentCount < 20)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 20, 40, false, false);
			}
			else if(currentCount >= 20 && currentCount < 25)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 25, 40, false, false);
			}
			else if(currentCount >= 25 && currentCount < 30)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 30, 60, false, false);
			}
			else if(currentCount >= 30 && currentCount < 35)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 35, 100, false, false);
			}
			else if(currentCount >= 35 && currentCount < 40)
			{
				return new NinmuData(TypeOfNinmu.InteriorKind, currentCount, 40, 100, false, false);
			}
			else
			{
				return null;
			}
		}
		// CharacterKind stops with a null result once the count reaches 30.
		if(typeOfNinmu == TypeOfNinmu.CharacterKind)
		{
			if(currentCount < 3)
			{
				return null;
			}
			else if(currentCount >= 3 && currentCount < 5)
			{
				return new NinmuData(TypeOfNinmu.CharacterKind, currentCount, 5, 20, false, false);
			}
			else if(currentCount >= 5 && currentCount < 10)
			{
				return new NinmuData(TypeOfNinmu.CharacterKind, currentCount, 10, 40, false, false);
			}
			else if(currentCount >= 10 && currentCount < 15)
			{
				return new NinmuData(TypeOfNinmu.CharacterKind, currentCount, 15, 40, false, false);
			}
			else if(currentCount >= 15 && currentCount < 20)
			{
				return new NinmuData(TypeOfNinmu.CharacterKind, currentCount, 20, 60, false, false);
			}
			else if(currentCount >= 20 && currentCount < 25)
			{
				return new NinmuData(TypeOfNinmu.CharacterKind, currentCount, 25, 60, false, false);
			}
			else if(currentCount >= 25 && currentCount < 30)
			{
				return new NinmuData(TypeOfNinmu.CharacterKind, currentCount, 30, 100, false, false);
			}
			else
			{
				return null;
			}
		}
		if(typeOfNinmu == TypeOfNinmu.RoomKind)
		{
			if(currentCount < 3)
			{
				return null;
			}
			else if(currentCount >= 3 && currentCount < 5)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 5, 6, false, false);
			}
			else if(currentCount >= 5 && currentCount < 10)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 10, 10, false, false);
			}
			else if(currentCount >= 10 && currentCount < 15)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 15, 10, false, false);
			}
			else if(currentCount >= 15 && currentCount < 20)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 20, 20, false, false);
			}
			else if(currentCount >= 20 && currentCount < 25)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 25, 20, false, false);
			}
			else if(currentCount >= 25 && currentCount < 30)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 30, 20, false, false);
			}
			else if(currentCount >= 30 && currentCount < 40)
			{
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, 40, 40, false, false);
			}
			else if(currentCount >= 40 && currentCount < 100)
			{
				// Between 40 and 99, targets step by 10; for example, 45 gives ceil(4.5) = 5, plus
				// 1, so 60. From 100 the chain ends.
				int requiredCount = 10 * (Mathf.CeilToInt(currentCount / 10.0F) + 1);
				
				return new NinmuData(TypeOfNinmu.RoomKind, currentCount, requiredCount, 40, false, false);
			}
			else
			{
				return null;
			}
		}
		// GetSpecialRoom ends once the count reaches 20.
		if(typeOfNinmu == TypeOfNinmu.GetSpecialRoom)
		{
			if(currentCount < 1)
			{
				return null;
			}
			else if(currentCount >= 1 && currentCount < 5)
			{
				return new NinmuData(TypeOfNinmu.GetSpecialRoom, currentCount, 5, 20, false, false);
			}
			else if(currentCount >= 5 && currentCount < 10)
			{
				return new NinmuData(TypeOfNinmu.GetSpecialRoom, currentCount, 10, 40, false, false);
			}
			else if(currentCount >= 10 && currentCount < 15)
			{
				return new NinmuData(TypeOfNinmu.GetSpecialRoom, currentCount, 15, 60, false, false);
			}
			else if(currentCount >= 15 && currentCount < 20)
			{
				return new NinmuData(TypeOfNinmu.GetSpecialRoom, currentCount, 20, 100, false, false);
			}
			else
			{
				return null;
			}
		}
		if(typeOfNinmu == TypeOfNinmu.LoginCount)
		{
			if(currentCount < 3)
			{
				return null;
			}
			else if(currentCount >= 3 && currentCount < 5)
			{
				return new NinmuData(TypeOfNinmu.LoginCount, currentCount, 5, 100, false, false);
			}
			else
			{
				// From 5 logins on, targets step by 5, each at difficulty 100. For example, 12
				// gives ceil(2.4) = 3, plus 1, so 20.
				int requiredCount = 5 * (Mathf.CeilToInt(currentCount / 5.0F) + 1);
				
				return new NinmuData(TypeOfNinmu.LoginCount, currentCount, requiredCount, 100, false, false);
			}
		}
		// Single interior item goals are one-shot and never get a next tier.
		if((int)typeOfNinmu >= 100 && (int)typeOfNinmu < 200)
		{
			return null;
		}
		if((int)typeOfNinmu >= 200 && (int)typeOfNinmu < 300)
		{
			// Character goals follow one of three tables chosen by CharacterReality. Below 4 the
			// targets are 100, 200, 500 and 1000, then every 500. At 4 they are 50, 100, 200 and
			// 300, then every 100. At 5 they are 10, 20, 50 and 100, then every 50. Any other
			// value ends the chain.
			int typeOfReality = SingletonMonoBehaviour<DataCreateManager>.Instance.CharacterReality((TypeOfCharacter)((int)typeOfNinmu - 200));

			if(typeOfReality < 4)
			{
				if(currentCount < 50)
				{
					return null;
				}
				else if(currentCount >= 50 && currentCount < 100)
				{
					return new NinmuData(typeOfNinmu, currentCount, 100, 10, false, false);
				}
				else if(currentCount >= 100 && currentCount < 200)
				{
					return new NinmuData(typeOfNinmu, currentCount, 200, 20, false, false);
				}
				else if(currentCount >= 200 && currentCount < 500)
				{
					return new NinmuData(typeOfNinmu, currentCount, 500, 40, false, false);
				}
				else if(currentCount >= 500 && currentCount < 1000)
				{
					return new NinmuData(typeOfNinmu, currentCount, 1000, 100, false, false);
				}
				else
				{
					// For example, 1200 gives ceil(2.4) = 3, plus 1, so 2000.
					int requiredCount = 500 * (Mathf.CeilToInt(currentCount / 500.0F) + 1);
				
					return new NinmuData(typeOfNinmu, currentCount, requiredCount, 100, false, false);
				}
			}
			else if(typeOfReality == 4)
			{
				if(currentCount < 15)
				{
					return null;
				}
				else if(currentCount >= 15 && currentCount < 50)
				{
					return new NinmuData(typeOfNinmu, currentCount, 50, 10, false, false);
				}
				else if(currentCount >= 50 && currentCount < 100)
				{
					return new NinmuData(typeOfNinmu, currentCount, 100, 20, false, false);
				}
				else if(currentCount >= 100 && currentCount < 200)
				{
					return new NinmuData(typeOfNinmu, currentCount, 200, 40, false, false);
				}
				else if(currentCount >= 200 && currentCount < 300)
				{
					return new NinmuData(typeOfNinmu, currentCount, 300, 100, false, false);
				}
				else
				{
					int requiredCount = 100 * (Mathf.CeilToInt(currentCount / 100.0F) + 1);
				
					return new NinmuData(typeOfNinmu, currentCount, requiredCount, 100, false, false);
				}
			}
			else if(typeOfReality == 5)
			{
				if(currentCount < 5)
				{
					return null;
				}
				else if(currentCount >= 5 && currentCount < 10)
				{
					return new NinmuData(typeOfNinmu, currentCount, 10, 10, false, false);
				}
				else if(currentCount >= 10 && currentCount < 20)
				{
					return new NinmuData(typeOfNinmu, currentCount, 20, 20, false, false);
				}
				else if(currentCount >= 20 && currentCount < 50)
				{
					return new NinmuData(typeOfNinmu, currentCount, 50, 40, false, false);
				}
				else if(currentCount >= 50 && currentCount < 100)
				{
					return new NinmuData(typeOfNinmu, currentCount, 100, 100, false, false);
				}
				else
				{
					int requiredCount = 50 * (Mathf.CeilToInt(currentCount / 50.0F) + 1);
				
					return new NinmuData(typeOfNinmu, currentCount, requiredCount, 100, false, false);
				}
			}
			
			return null;
		}
		// Room goals end after their single target.
		if((int)typeOfNinmu >= 300)
		{
			return null;
		}

		// Any type that no branch above matches gets no next tier.
		return null;
	}

	/// <summary>
	/// Builds the fifteen starting entries used when nothing is saved, each at count 0, unfinished
	/// and unrewarded. Character and room entries are not included; CheckNewNinmuOfGetCharacter and
	/// CheckNewNinmuOfCompChara append those later. For the counted types, each first target equals
	/// the count at which EvolutionPrimaryNinmu starts returning a next tier, so the chain
	/// continues after the first reward.
	/// </summary>
	List<NinmuData> CreateNewPrimaryNinmuList()
	{
		List<NinmuData> newPrimaryNinmuList = new List<NinmuData>();

		NinmuData ponponNinmu = new NinmuData(TypeOfNinmu.Ponpon, 0, 100, 4, false, false);
		newPrimaryNinmuList.Add(ponponNinmu);

		NinmuData getCoinNinmu = new NinmuData(TypeOfNinmu.GetCoin, 0, 5000, 4, false, false);
		newPrimaryNinmuList.Add(getCoinNinmu);

		NinmuData playKujiNinmu = new NinmuData(TypeOfNinmu.PlayKuji, 0, 3, 6, false, false);
		newPrimaryNinmuList.Add(playKujiNinmu);

		NinmuData feverNinmu = new NinmuData(TypeOfNinmu.Fever, 0, 5, 6, false, false);
		newPrimaryNinmuList.Add(feverNinmu);

		NinmuData interiorKindNinmu = new NinmuData(TypeOfNinmu.InteriorKind, 0, 5, 6, false, false);
		newPrimaryNinmuList.Add(interiorKindNinmu);

		NinmuData characterKindNinmu = new NinmuData(TypeOfNinmu.CharacterKind, 0, 3, 10, false, false);
		newPrimaryNinmuList.Add(characterKindNinmu);

		NinmuData roomKindNinmu = new NinmuData(TypeOfNinmu.RoomKind, 0, 3, 6, false, false);
		newPrimaryNinmuList.Add(roomKindNinmu);

		NinmuData getSpecialRoomKindNinmu = new NinmuData(TypeOfNinmu.GetSpecialRoom, 0, 1, 10, false, false);
		newPrimaryNinmuList.Add(getSpecialRoomKindNinmu);

		// AddPrimaryReviewCount sets this entry's count to 1 and completes it.
		NinmuData reviewNinmu = new NinmuData(TypeOfNinmu.Review, 0, 1, 100, false, false);
		newPrimaryNinmuList.Add(reviewNinmu);

		NinmuData loginCountNinmu = new NinmuData(TypeOfNinmu.LoginCount, 0, 3, 60, false, false);
		newPrimaryNinmuList.Add(loginCountNinmu);
		
		NinmuData getInterior_Kakejiku_Heian = new NinmuData(TypeOfNinmu.GetInterior_Kakejiku_Heian, 0, 1, 10, false, false);
		newPrimaryNinmuList.Add(getInterior_Kakejiku_Heian);
		
		NinmuData getInterior_Tsubo_WhiteSilver = new NinmuData(TypeOfNinmu.GetInterior_Tsubo_WhiteSilver, 0, 1, 10, false, false);
		newPrimaryNinmuList.Add(getInterior_Tsubo_WhiteSilver);
		
		NinmuData getInterior_Kabin_WhiteSilver = new NinmuData(TypeOfNinmu.GetInterior_Kabin_WhiteSilver, 0, 1, 10, false, false);
		newPrimaryNinmuList.Add(getInterior_Kabin_WhiteSilver);
		
		NinmuData getInterior_Kakejiku_BlueBlack = new NinmuData(TypeOfNinmu.GetInterior_Kakejiku_BlueBlack, 0, 1, 10, false, false);
		newPrimaryNinmuList.Add(getInterior_Kakejiku_BlueBlack);
		
		NinmuData getInterior_Fusuma_BlueBlack = new NinmuData(TypeOfNinmu.GetInterior_Fusuma_BlueBlack, 0, 1, 10, false, false);
		newPrimaryNinmuList.Add(getInterior_Fusuma_BlueBlack);

		return newPrimaryNinmuList;
	}

	#endregion

}
