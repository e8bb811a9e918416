/*
 * Saves, loads and deletes the game's persistent records through the ES2 save API, using one save
 * file for each kind of record. Each file holds a save timestamp, a format version string "1.0",
 * and the record's fields, each under its own tag. List-shaped records are split into parallel
 * per-field lists on save and rebuilt by index on load, so the lists stay aligned only if they are
 * written and read together. Load methods return null, or 0 for play time, when the file is
 * absent, its version is not "1.0", or a checked value comes back null. The component keeps itself
 * a single instance by destroying duplicate copies in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager>
{
	// ===========================================================================
	// - Const variables.
	// ===========================================================================
	const string FILENAME_INTERIORITEMLIST_DATA = "InteriorItemList.txt";
	/// <summary>
	/// Each tag constant is the file name followed by "?tag=" and a field name, so every value of
	/// one record lands in the same file under a separate key, while Exists and Delete take the
	/// bare file name and act on the whole file at once.
	/// </summary>
	const string TAGNAME_INTERIORITEMLIST_SAVEDATE = FILENAME_INTERIORITEMLIST_DATA + "?tag=SaveDate";
	const string TAGNAME_INTERIORITEMLIST_VERSION = FILENAME_INTERIORITEMLIST_DATA + "?tag=Version";
	const string TAGNAME_INTERIORITEMLIST_SPOT = FILENAME_INTERIORITEMLIST_DATA + "?tag=InteriorItemSpot";
	const string TAGNAME_INTERIORITEMLIST_TYPE = FILENAME_INTERIORITEMLIST_DATA + "?tag=InteriorItemType";
	const string TAGNAME_INTERIORITEMLIST_GETCOUNT = FILENAME_INTERIORITEMLIST_DATA + "?tag=InteriorItemGetCount";
	const string TAGNAME_INTERIORITEMLIST_ISSETTING = FILENAME_INTERIORITEMLIST_DATA + "?tag=InteriorItemIsSetting";

	/// <summary>
	/// The coin file holds one integer value besides the shared save date and version tags.
	/// </summary>
	const string FILENAME_COIN_DATA = "CoinData.txt";
	const string TAGNAME_COINDATA_SAVEDATE = FILENAME_COIN_DATA + "?tag=SaveDate";
	const string TAGNAME_COINDATA_VERSION = FILENAME_COIN_DATA + "?tag=Version";
	const string TAGNAME_COINDATA_VALUE = FILENAME_COIN_DATA + "?tag=Value";

	const string FILENAME_ROOMLIST_DATA = "RoomListData.txt";
	const string TAGNAME_ROOMLISTDATA_SAVEDATE = FILENAME_ROOMLIST_DATA + "?tag=SaveDate";
	const string TAGNAME_ROOMLISTDATA_VERSION = FILENAME_ROOMLIST_DATA + "?tag=Version";
	const string TAGNAME_ROOMLISTDATA_DIDUSED = FILENAME_ROOMLIST_DATA + "?tag=DidUsed";
	const string TAGNAME_ROOMLISTDATA_DIDCHECKED = FILENAME_ROOMLIST_DATA + "?tag=DidCheckedNew";
	const string TAGNAME_ROOMLISTDATA_PONPONCOUNT = FILENAME_ROOMLIST_DATA + "?tag=PonponCount";
	const string TAGNAME_ROOMLISTDATA_GETCOINCOUNT = FILENAME_ROOMLIST_DATA + "?tag=GetCoinCount";
	/// <summary>
	/// Per-room character counts are stored as one comma-joined string per room rather than as a
	/// nested list.
	/// </summary>
	const string TAGNAME_ROOMLISTDATA_CHARACOUNTLIST = FILENAME_ROOMLIST_DATA + "?tag=CharaCountList";

	const string FILENAME_CWORDSLIST_DATA = "CharacterWordsListData.txt";
	const string TAGNAME_CWORDSLIST_SAVEDATE = FILENAME_CWORDSLIST_DATA + "?tag=SaveDate";
	const string TAGNAME_CWORDSLIST_VERSION = FILENAME_CWORDSLIST_DATA + "?tag=Version";
	/// <summary>
	/// Separate from the Version tag: Version is this file's format marker, while VersionText
	/// stores the version string carried inside the saved words data itself.
	/// </summary>
	const string TAGNAME_CWORDSLIST_VERSIONTEXT = FILENAME_CWORDSLIST_DATA + "?tag=VersionText";
	const string TAGNAME_CWORDSLIST_WORDSLIST = FILENAME_CWORDSLIST_DATA + "?tag=WordsList";

	const string FILENAME_GROSSPLAY_DATA = "GrossPlayData.txt";
	const string TAGNAME_GROSSPLAYDATA_SAVEDATE = FILENAME_GROSSPLAY_DATA + "?tag=SaveDate";
	const string TAGNAME_GROSSPLAYDATA_VERSION = FILENAME_GROSSPLAY_DATA + "?tag=Version";
	const string TAGNAME_GROSSPLAYDATA_USERID = FILENAME_GROSSPLAY_DATA + "?tag=UserID";
	const string TAGNAME_GROSSPLAYDATA_LOGINDAYLIST = FILENAME_GROSSPLAY_DATA + "?tag=LoginDayList";
	const string TAGNAME_GROSSPLAYDATA_PONPONCOUNT = FILENAME_GROSSPLAY_DATA + "?tag=PonponCount";
	const string TAGNAME_GROSSPLAYDATA_GETCOINCOUNT = FILENAME_GROSSPLAY_DATA + "?tag=GetCoinCount";
	const string TAGNAME_GROSSPLAYDATA_PLAYKUJICOUNT = FILENAME_GROSSPLAY_DATA + "?tag=PlayKujiCount";
	const string TAGNAME_GROSSPLAYDATA_FEVERCOUNT = FILENAME_GROSSPLAY_DATA + "?tag=FeverCount";
	const string TAGNAME_GROSSPLAYDATA_REVIEWCOUNT = FILENAME_GROSSPLAY_DATA + "?tag=ReviewCount";
	const string TAGNAME_GROSSPLAYDATA_TWEETCOUNT = FILENAME_GROSSPLAY_DATA + "?tag=TweetCount";
	const string TAGNAME_GROSSPLAYDATA_CHARACOUNTLIST = FILENAME_GROSSPLAY_DATA + "?tag=CharaCountList";

	const string FILENAME_DAILY_DATA = "DailyPlayData.txt";
	const string TAGNAME_DAILYDATA_SAVEDATE = FILENAME_DAILY_DATA + "?tag=SaveDate";
	const string TAGNAME_DAILYDATA_VERSION = FILENAME_DAILY_DATA + "?tag=Version";
	/// <summary>
	/// The day string is stored and returned as given; nothing here parses or compares it.
	/// </summary>
	const string TAGNAME_DAILYDATA_DAYSTR = FILENAME_DAILY_DATA + "?tag=DayString";
	const string TAGNAME_DAILYDATA_PONPONCOUNT = FILENAME_DAILY_DATA + "?tag=PonponCount";
	const string TAGNAME_DAILYDATA_GETCOINCOUNT = FILENAME_DAILY_DATA + "?tag=GetCoinCount";
	const string TAGNAME_DAILYDATA_KUJICOUNT = FILENAME_DAILY_DATA + "?tag=KujiCount";
	const string TAGNAME_DAILYDATA_FEVERCOUNT = FILENAME_DAILY_DATA + "?tag=FeverCount";
	const string TAGNAME_DAILYDATA_NINMULIST_TYPE = FILENAME_DAILY_DATA + "?tag=NinmuListType";
	const string TAGNAME_DAILYDATA_NINMULIST_CURCOUNT = FILENAME_DAILY_DATA + "?tag=NinmuListCurrentCount";
	const string TAGNAME_DAILYDATA_NINMULIST_REQCOUNT = FILENAME_DAILY_DATA + "?tag=NinmuListRequiredCount";
	const string TAGNAME_DAILYDATA_NINMULIST_DIFFICULTY = FILENAME_DAILY_DATA + "?tag=NinmuListDifficulty";
	const string TAGNAME_DAILYDATA_NINMULIST_DIDCOMPLETE = FILENAME_DAILY_DATA + "?tag=NinmuListDidComplete";
	const string TAGNAME_DAILYDATA_NINMULIST_DIDGETREWARD = FILENAME_DAILY_DATA + "?tag=NinmuListDidGetReward";

	/// <summary>
	/// The primary ninmu file uses the same six per-field list layout as the ninmu part of the
	/// daily file, but with its own file name and tags, so the two sets never overwrite each other.
	/// </summary>
	const string FILENAME_PRIMARY_NINMU_DATA = "PrimaryNinmuData.txt";
	const string TAGNAME_PRIMARY_NINMU_SAVEDATE = FILENAME_PRIMARY_NINMU_DATA + "?tag=SaveDate";
	const string TAGNAME_PRIMARY_NINMU_VERSION = FILENAME_PRIMARY_NINMU_DATA + "?tag=Version";
	const string TAGNAME_PRIMARY_NINMU_TYPELIST = FILENAME_PRIMARY_NINMU_DATA + "?tag=NinmuListType";
	const string TAGNAME_PRIMARY_NINMU_CURCOUNTLIST = FILENAME_PRIMARY_NINMU_DATA + "?tag=NinmuListCurrentCount";
	const string TAGNAME_PRIMARY_NINMU_REQCOUNTLIST = FILENAME_PRIMARY_NINMU_DATA + "?tag=NinmuListRequiredCount";
	const string TAGNAME_PRIMARY_NINMU_DIFFICULTYLIST = FILENAME_PRIMARY_NINMU_DATA + "?tag=NinmuListDifficulty";
	const string TAGNAME_PRIMARY_NINMU_DIDCOMPLETELIST = FILENAME_PRIMARY_NINMU_DATA + "?tag=NinmuListDidComplete";
	const string TAGNAME_PRIMARY_NINMU_DIDGETREWARDLIST = FILENAME_PRIMARY_NINMU_DATA + "?tag=NinmuListDidGetReward";

	/// <summary>
	/// Play time is kept as a single running integer total rather than per session.
	/// </summary>
	const string FILENAME_PLAYTIME_DATA = "PlayTimeData.txt";
	const string TAGNAME_PLAYTIME_SAVEDATE = FILENAME_PLAYTIME_DATA + "?tag=SaveDate";
	const string TAGNAME_PLAYTIME_VERSION = FILENAME_PLAYTIME_DATA + "?tag=Version";
	const string TAGNAME_PLAYTIME_TIME = FILENAME_PLAYTIME_DATA + "?tag=Time";

	/// <summary>
	/// The katana file keeps a list of flags plus a last update time stored as text.
	/// </summary>
	const string FILENAME_KATANA_DATA = "KatanaExistData.txt";
	const string TAGNAME_KATANA_SAVEDATE = FILENAME_KATANA_DATA + "?tag=SaveDate";
	const string TAGNAME_KATANA_VERSION = FILENAME_KATANA_DATA + "?tag=Version";
	const string TAGNAME_KATANA_EXISTLIST = FILENAME_KATANA_DATA + "?tag=KatanaList";
	const string TAGNAME_KATANA_UPDATETIME = FILENAME_KATANA_DATA + "?tag=LastUpdateTime";

	// ===========================================================================
	// - Script life circle.
	// ===========================================================================
	private void Start()
	{
		// A second SaveDataManager, for example one created when a scene that also contains one is
		// loaded, compares unequal to the registered singleton instance and removes itself.
		if (this != SingletonMonoBehaviour<SaveDataManager>.Instance)
		{
			// Destroys only this component, not the GameObject it sits on, so other components on
			// that object keep running.
			Destroy(this);
			return;
		}
	}

	/// <summary>
	/// Clears the interior item, coin, room list and character words files; the first three are
	/// each followed at once by their manager's LoadData so that in-memory state is rebuilt from
	/// the now missing file.
	/// </summary>
	private void AllDataDelete()
	{
		// Delete all saved data.
		DeleteInteriorItemListData();
		// Must come after the delete, so that LoadData finds no file and falls back to whatever
		// that manager does on a null load.
		SingletonMonoBehaviour<InteriorItemManager>.Instance.LoadData();

		DeleteCoinData();
		SingletonMonoBehaviour<CoinSystemManager>.Instance.LoadData();

		DeleteRoomListData();
		SingletonMonoBehaviour<RoomListManager>.Instance.LoadData();

		DeleteCharacterWordsListData();
	}

	// ===========================================================================
	// - InteriorItemList save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Interior Item List Data.
	/// </summary>
	/// <param name="saveElement">Interior Item List.</param>
	public void SaveInteriorItemListData(List<InteriorItemData> saveElement)
	{
		// A null argument writes nothing, leaving any earlier file, its date and its version
		// untouched.
		if (saveElement == null)
		{
			return;
		}

		// The record list is split into four parallel lists; entry i of each belongs to item i,
		// which is how LoadInteriorItemListData puts the items back together.
		List<int> savePlaceList = new List<int>();
		List<int> saveTypeList = new List<int>();
		List<int> saveGetCountList = new List<int>();
		List<bool> saveIsSettingList = new List<bool>();

		foreach (InteriorItemData saveData in saveElement)
		{
			// The enum values are stored as their int values, so renumbering TypeOfInteriorSpot or
			// TypeOfInteriorItem would change what existing saves load back as.
			savePlaceList.Add((int)saveData.itemSpot);
			saveTypeList.Add((int)saveData.itemType);
			saveGetCountList.Add(saveData.getCount);
			saveIsSettingList.Add(saveData.isSetting);
		}

		// The current UTC time is stored as the decimal text of DateTime.ToBinary's 64-bit value;
		// nothing in this class reads the SaveDate tag back.
		ES2.Save(DateTime.UtcNow.ToBinary().ToString(), TAGNAME_INTERIORITEMLIST_SAVEDATE);
		// The format marker that every Load method checks for before reading anything else.
		ES2.Save("1.0", TAGNAME_INTERIORITEMLIST_VERSION);

		ES2.Save(savePlaceList, TAGNAME_INTERIORITEMLIST_SPOT);
		ES2.Save(saveTypeList, TAGNAME_INTERIORITEMLIST_TYPE);
		ES2.Save(saveGetCountList, TAGNAME_INTERIORITEMLIST_GETCOUNT);
		ES2.Save(saveIsSettingList, TAGNAME_INTERIORITEMLIST_ISSETTING);
	}

	/// <summary>
	/// Load Interior Item List Data.
	/// </summary>
	public List<InteriorItemData> LoadInteriorItemListData()
	{
		// Checking for the file first means a fresh install reaches the null return without trying
		// to read any tags.
		if (ES2.Exists(FILENAME_INTERIORITEMLIST_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_INTERIORITEMLIST_VERSION);

			// Only the exact string "1.0" is accepted; any other stored version skips all the
			// reads and falls through to null.
			if (version.Equals("1.0"))
			{
				List<int> loadPlaceList = ES2.LoadList<int>(TAGNAME_INTERIORITEMLIST_SPOT);
				List<int> loadTypeList = ES2.LoadList<int>(TAGNAME_INTERIORITEMLIST_TYPE);
				List<int> loadGetCountList = ES2.LoadList<int>(TAGNAME_INTERIORITEMLIST_GETCOUNT);
				List<bool> loadIsSettingList = ES2.LoadList<bool>(TAGNAME_INTERIORITEMLIST_ISSETTING);

				// If any one of the four lists comes back null, the whole record is dropped and
				// null is returned; no partial list is built.
				if (loadPlaceList != null && loadTypeList != null && loadGetCountList != null && loadIsSettingList != null)
				{
					List<InteriorItemData> retList = new List<InteriorItemData>();
					// The loop runs to ConstManager.interiorItemListCount, not to the loaded
					// lists' Count, so each stored list must hold at least that many entries, and
					// any extra entries beyond it are ignored.
					for (int i = 0; i < ConstManager.interiorItemListCount; ++i)
					{
						// Rebuilds item i from entry i of every list, casting the stored ints back
						// to the two enum types.
						InteriorItemData element = new InteriorItemData((TypeOfInteriorSpot)loadPlaceList[i], (TypeOfInteriorItem)loadTypeList[i], loadGetCountList[i], loadIsSettingList[i]);
						retList.Add(element);
					}
					return retList;
				}
			}
		}
		// Reached when the file is missing, its version is not "1.0", or a list failed to load.
		return null;
	}

	/// <summary>
	/// Delete Interior Item List Data.
	/// </summary>
	public void DeleteInteriorItemListData()
	{
		// Removes the whole file and so every tag in it; does nothing, and logs nothing, when the
		// file does not exist.
		if (ES2.Exists(FILENAME_INTERIORITEMLIST_DATA))
		{
			Debug.Log("DeleteInteriorItemListData");
			ES2.Delete(FILENAME_INTERIORITEMLIST_DATA);
		}
	}

	// ===========================================================================
	// - CoinData save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save CoinData.
	/// </summary>
	/// <param name="saveElement">Coin Data.</param>
	public void SaveCoinData(CoinData saveElement)
	{
		// Null skips the save, so the stored coin value stays as it was.
		if (saveElement == null)
		{
			return;
		}

		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_COINDATA_SAVEDATE);
		ES2.Save("1.0", TAGNAME_COINDATA_VERSION);
		// Only currentCount's value is kept; LoadCoinData passes it back to the CoinData
		// constructor.
		ES2.Save(saveElement.currentCoin, TAGNAME_COINDATA_VALUE);
	}

	/// <summary>
	/// Load CoinData.
	/// </summary>
	public CoinData LoadCoinData()
	{
		// Without the file, or with another version, the method returns null rather than a
		// CoinData holding zero.
		if (ES2.Exists(FILENAME_COIN_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_COINDATA_VERSION);

			if (version.Equals("1.0"))
			{
				// Because this is a value type, it has no null check, unlike the list and string
				// loads.
				int loadCoinValue = ES2.Load<int>(TAGNAME_COINDATA_VALUE);
				return new CoinData(loadCoinValue);
			}
		}

		return null;
	}

	/// <summary>
	/// Delete CoinData.
	/// </summary>
	public void DeleteCoinData()
	{
		if (ES2.Exists(FILENAME_COIN_DATA))
		{
			Debug.Log("DeleteCoinData");
			ES2.Delete(FILENAME_COIN_DATA);
		}
	}

	// ===========================================================================
	// - RoomList save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Room List Data.
	/// </summary>
	/// <param name="saveElement">Room List.</param>
	public void SaveRoomListData(List<RoomData> saveElement)
	{
		if (saveElement == null)
		{
			return;
		}

		// Five parallel lists, one entry per room, kept in the order of saveElement.
		List<bool> saveDidUsedList = new List<bool>();
		List<bool> saveDidCheckedList = new List<bool>();
		List<int> savePonponCountList = new List<int>();
		List<int> saveGetCoinCountList = new List<int>();
		List<string> saveCharaCountList = new List<string>();

		foreach (RoomData saveData in saveElement)
		{
			saveDidUsedList.Add(saveData.didUsed);
			saveDidCheckedList.Add(saveData.didCheckNew);
			savePonponCountList.Add(saveData.ponponCount);
			saveGetCoinCountList.Add(saveData.getCoinCount);

			// Each room's counts become one string, for example the list 3, 0, 5 becomes "3,0,5".
			var strArray = Array.ConvertAll(saveData.charaCountList.ToArray(), value => value.ToString());
			string joinedStr = string.Join(",", strArray);

			saveCharaCountList.Add(joinedStr);
		}

		// The date and version tags are written before the data tags, but all of them go to the
		// same file.
		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_ROOMLISTDATA_SAVEDATE);
		ES2.Save("1.0", TAGNAME_ROOMLISTDATA_VERSION);
		ES2.Save(saveDidUsedList, TAGNAME_ROOMLISTDATA_DIDUSED);
		ES2.Save(saveDidCheckedList, TAGNAME_ROOMLISTDATA_DIDCHECKED);
		ES2.Save(savePonponCountList, TAGNAME_ROOMLISTDATA_PONPONCOUNT);
		ES2.Save(saveGetCoinCountList, TAGNAME_ROOMLISTDATA_GETCOINCOUNT);
		ES2.Save(saveCharaCountList, TAGNAME_ROOMLISTDATA_CHARACOUNTLIST);
	}

	/// <summary>
	/// Load Room List Data.
	/// </summary>
	public List<RoomData> LoadRoomListData()
	{
		if (ES2.Exists(FILENAME_ROOMLIST_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_ROOMLISTDATA_VERSION);

			if (version.Equals("1.0"))
			{
				List<bool> loadDidUsedList = ES2.LoadList<bool>(TAGNAME_ROOMLISTDATA_DIDUSED);
				List<bool> loadDidCheckedList = ES2.LoadList<bool>(TAGNAME_ROOMLISTDATA_DIDCHECKED);
				List<int> loadPonponCountList = ES2.LoadList<int>(TAGNAME_ROOMLISTDATA_PONPONCOUNT);
				List<int> loadGetCoinCountList = ES2.LoadList<int>(TAGNAME_ROOMLISTDATA_GETCOINCOUNT);
				List<string> loadCharaCountList = ES2.LoadList<string>(TAGNAME_ROOMLISTDATA_CHARACOUNTLIST);

				if (loadDidUsedList != null && loadDidCheckedList != null && 
					loadPonponCountList != null && loadGetCoinCountList != null && loadCharaCountList != null)
				{
					List<RoomData> loadElement = new List<RoomData>();
					// Like the interior loader, this reads exactly ConstManager.roomListCount
					// rooms by index, however long the stored lists are.
					for (int i = 0; i < ConstManager.roomListCount; ++i)
					{
						// Reverses the join in SaveRoomListData: "3,0,5" splits into "3", "0", "5"
						// and int.Parse turns these into the list 3, 0, 5.
						string[] strArray = loadCharaCountList[i].Split(',');
						int[] counts = Array.ConvertAll(strArray, value => int.Parse(value));
						List<int> charaCount = new List<int>(counts);

						// Argument order matches the order the fields were collected in on save:
						// used, checked, ponpon count, coin count, character counts.
						RoomData data = new RoomData(loadDidUsedList[i], loadDidCheckedList[i], loadPonponCountList[i], loadGetCoinCountList[i], charaCount);
						loadElement.Add(data);
					}

					return loadElement;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Delete Room List Data.
	/// </summary>
	public void DeleteRoomListData()
	{
		if (ES2.Exists(FILENAME_ROOMLIST_DATA))
		{
			Debug.Log("DeleteRoomDataList");
			ES2.Delete(FILENAME_ROOMLIST_DATA);
		}
	}

	// ===========================================================================
	// - CharacterWords save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Character Words List Data.
	/// </summary>
	/// <param name="saveElement">Character Words List Data Class</param>
	public void SaveCharacterWordsListData(CharaWordsDataClass saveElement)
	{
		// A null data object skips the save and leaves the earlier words file as it was.
		if (saveElement == null)
		{
			return;
		}

		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_CWORDSLIST_SAVEDATE);
		ES2.Save("1.0", TAGNAME_CWORDSLIST_VERSION);
		// The object's own version text is stored apart from the "1.0" format marker written just
		// above.
		ES2.Save(saveElement.version, TAGNAME_CWORDSLIST_VERSIONTEXT);
		ES2.Save(saveElement.charaWordsList, TAGNAME_CWORDSLIST_WORDSLIST);
	}

	/// <summary>
	/// Load Character Words List Data.
	/// </summary>
	public CharaWordsDataClass LoadCharacterWordsListData()
	{
		if (ES2.Exists(FILENAME_CWORDSLIST_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_CWORDSLIST_VERSION);

			if (version.Equals("1.0"))
			{
				string loadVersionText = ES2.Load<string>(TAGNAME_CWORDSLIST_VERSIONTEXT);
				List<string> loadWordsList = ES2.LoadList<string>(TAGNAME_CWORDSLIST_WORDSLIST);

				// Both the version text and the words list must be present; if either is null, no
				// object is built.
				if (loadVersionText != null && loadWordsList != null)
				{
					CharaWordsDataClass loadElement = new CharaWordsDataClass(loadVersionText, loadWordsList);
					return loadElement;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Delete Character Words List Data.
	/// </summary>
	public void DeleteCharacterWordsListData()
	{
		if (ES2.Exists(FILENAME_CWORDSLIST_DATA))
		{
			Debug.Log("DeleteCharacterWordsListData");
			ES2.Delete(FILENAME_CWORDSLIST_DATA);
		}
	}

	// ===========================================================================
	// - GrossPlay save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Gross Play Data.
	/// </summary>
	/// <param name="saveElement">Gross Play Data Class</param>
	public void SaveGrossPlayData(GrossPlayData saveElement)
	{
		// Null input writes nothing.
		if (saveElement == null)
		{
			return;
		}

		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_GROSSPLAYDATA_SAVEDATE);
		ES2.Save("1.0", TAGNAME_GROSSPLAYDATA_VERSION);
		// Every field of the gross data is written to a tag of its own; the list fields go in as
		// whole lists.
		ES2.Save(saveElement.gUserID, TAGNAME_GROSSPLAYDATA_USERID);
		ES2.Save(saveElement.gLoginDayList, TAGNAME_GROSSPLAYDATA_LOGINDAYLIST);
		ES2.Save(saveElement.gPonponCount, TAGNAME_GROSSPLAYDATA_PONPONCOUNT);
		ES2.Save(saveElement.gGetCoinCount, TAGNAME_GROSSPLAYDATA_GETCOINCOUNT);
		ES2.Save(saveElement.gPlayKujiCount, TAGNAME_GROSSPLAYDATA_PLAYKUJICOUNT);
		ES2.Save(saveElement.gFeverCount, TAGNAME_GROSSPLAYDATA_FEVERCOUNT);
		ES2.Save(saveElement.gReviewCount, TAGNAME_GROSSPLAYDATA_REVIEWCOUNT);
		ES2.Save(saveElement.gTweetCount, TAGNAME_GROSSPLAYDATA_TWEETCOUNT);
		ES2.Save(saveElement.gCharacterCountList, TAGNAME_GROSSPLAYDATA_CHARACOUNTLIST);
	}

	/// <summary>
	/// Load Gross Play Data.
	/// </summary>
	public GrossPlayData LoadGrossPlayData()
	{
		if (ES2.Exists(FILENAME_GROSSPLAY_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_GROSSPLAYDATA_VERSION);

			if (version.Equals("1.0"))
			{
				// The user ID, login day list and character count list are the only values checked
				// for null below; the six int counters are used as loaded.
				string loadUserID = ES2.Load<string>(TAGNAME_GROSSPLAYDATA_USERID);
				List<string> loadLoginList = ES2.LoadList<string>(TAGNAME_GROSSPLAYDATA_LOGINDAYLIST);
				int loadPonponCount = ES2.Load<int>(TAGNAME_GROSSPLAYDATA_PONPONCOUNT);
				int loadGetCoinCount = ES2.Load<int>(TAGNAME_GROSSPLAYDATA_GETCOINCOUNT);
				int loadKujiCount = ES2.Load<int>(TAGNAME_GROSSPLAYDATA_PLAYKUJICOUNT);
				int loadFeverCount = ES2.Load<int>(TAGNAME_GROSSPLAYDATA_FEVERCOUNT);
				int loadReviewCount = ES2.Load<int>(TAGNAME_GROSSPLAYDATA_REVIEWCOUNT);
				int loadTweetCount = ES2.Load<int>(TAGNAME_GROSSPLAYDATA_TWEETCOUNT);
				List<int> loadCharaCounts = ES2.LoadList<int>(TAGNAME_GROSSPLAYDATA_CHARACOUNTLIST);

				// If any of the three reference values is missing, null is returned even when the
				// counters loaded.
				if (loadUserID != null && loadLoginList != null && loadCharaCounts != null)
				{
					// Constructor argument order follows the tag order used in SaveGrossPlayData.
					GrossPlayData retData =
						new GrossPlayData(loadUserID, loadLoginList, loadPonponCount,
										  loadGetCoinCount, loadKujiCount, loadFeverCount,
										  loadReviewCount, loadTweetCount, loadCharaCounts);

					return retData;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Delete Gross Play Data.
	/// </summary>
	public void DeleteGrossPlayData()
	{
		if (ES2.Exists(FILENAME_GROSSPLAY_DATA))
		{
			Debug.Log("DeleteGrossPlayData");
			ES2.Delete(FILENAME_GROSSPLAY_DATA);
		}
	}

	// ===========================================================================
	// - DailyData save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Daily Play Data.
	/// </summary>
	/// <param name="saveElement">Daily Data Element.</param>
	public void SaveDailyPlayData(DailyData saveElement)
	{
		// Null skips the save entirely, including the day string and counters.
		if (saveElement == null)
		{
			return;
		}

		// The ninmu entries are split into six parallel per-field lists, in the same layout that
		// SavePrimaryNinmuData uses.
		List<int> saveTypeList = new List<int>();
		List<int> saveCurCountList = new List<int>();
		List<int> saveReqCountList = new List<int>();
		List<int> saveDifficultyList = new List<int>();
		List<bool> saveDidCompleteList = new List<bool>();
		List<bool> saveDidGetRewardList = new List<bool>();

		foreach (NinmuData data in saveElement.ninmuList)
		{
			// The ninmu type is stored as its int value and cast back to TypeOfNinmu on load.
			saveTypeList.Add((int)data.typeOfNinmu);
			saveCurCountList.Add(data.currentCount);
			saveReqCountList.Add(data.requiredCount);
			saveDifficultyList.Add(data.difficulty);
			saveDidCompleteList.Add(data.didComplete);
			saveDidGetRewardList.Add(data.didGetReward);
		}

		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_DAILYDATA_SAVEDATE);
		ES2.Save("1.0", TAGNAME_DAILYDATA_VERSION);
		// The day-level values are stored once per file, beside the per-ninmu lists.
		ES2.Save(saveElement.dayStr, TAGNAME_DAILYDATA_DAYSTR);
		ES2.Save(saveElement.ponponCount, TAGNAME_DAILYDATA_PONPONCOUNT);
		ES2.Save(saveElement.getCoinCount, TAGNAME_DAILYDATA_GETCOINCOUNT);
		ES2.Save(saveElement.kujiCount, TAGNAME_DAILYDATA_KUJICOUNT);
		ES2.Save(saveElement.feverCount, TAGNAME_DAILYDATA_FEVERCOUNT);
		ES2.Save(saveTypeList, TAGNAME_DAILYDATA_NINMULIST_TYPE);
		ES2.Save(saveCurCountList, TAGNAME_DAILYDATA_NINMULIST_CURCOUNT);
		ES2.Save(saveReqCountList, TAGNAME_DAILYDATA_NINMULIST_REQCOUNT);
		ES2.Save(saveDifficultyList, TAGNAME_DAILYDATA_NINMULIST_DIFFICULTY);
		ES2.Save(saveDidCompleteList, TAGNAME_DAILYDATA_NINMULIST_DIDCOMPLETE);
		ES2.Save(saveDidGetRewardList, TAGNAME_DAILYDATA_NINMULIST_DIDGETREWARD);
	}

	/// <summary>
	/// Load Daily Play Data.
	/// </summary>
	public DailyData LoadDailyPlayData()
	{
		if (ES2.Exists(FILENAME_DAILY_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_DAILYDATA_VERSION);

			if (version.Equals("1.0"))
			{
				// All six ninmu lists are read before the day fields, but only the ones named in
				// the condition below decide whether a record is returned.
				List<int> loadTypeList = ES2.LoadList<int>(TAGNAME_DAILYDATA_NINMULIST_TYPE);
				List<int> loadCurCountList = ES2.LoadList<int>(TAGNAME_DAILYDATA_NINMULIST_CURCOUNT);
				List<int> loadReqCountList = ES2.LoadList<int>(TAGNAME_DAILYDATA_NINMULIST_REQCOUNT);
				List<int> loadDifficultyList = ES2.LoadList<int>(TAGNAME_DAILYDATA_NINMULIST_DIFFICULTY);
				List<bool> loadDidCompleteList = ES2.LoadList<bool>(TAGNAME_DAILYDATA_NINMULIST_DIDCOMPLETE);
				List<bool> loadDidGetRewardList = ES2.LoadList<bool>(TAGNAME_DAILYDATA_NINMULIST_DIDGETREWARD);

				string loadDayStr = ES2.Load<string>(TAGNAME_DAILYDATA_DAYSTR);
				int loadPonponCount = ES2.Load<int>(TAGNAME_DAILYDATA_PONPONCOUNT);
				int loadGetCoinCount = ES2.Load<int>(TAGNAME_DAILYDATA_GETCOINCOUNT);
				int loadKujiCount = ES2.Load<int>(TAGNAME_DAILYDATA_KUJICOUNT);
				int loadFeverCount = ES2.Load<int>(TAGNAME_DAILYDATA_FEVERCOUNT);

				// A missing day string or any of the five named ninmu lists makes the method
				// return null.
				if (loadTypeList != null && loadCurCountList != null && loadReqCountList != null &&
					loadDifficultyList != null && loadDidCompleteList != null && loadDayStr != null)
				{
					List<NinmuData> ninmuList = new List<NinmuData>();
					// The ninmu count comes from the type list's length, and entry i of each other
					// list is read by the same index.
					for (int i = 0; i < loadTypeList.Count; ++i)
					{
						NinmuData element = new NinmuData((TypeOfNinmu)loadTypeList[i], loadCurCountList[i], loadReqCountList[i], loadDifficultyList[i], loadDidCompleteList[i], loadDidGetRewardList[i]);
						ninmuList.Add(element);
					}

					// Day values and the rebuilt ninmu list are combined into one DailyData.
					DailyData retVal = new DailyData(loadDayStr, loadPonponCount, loadGetCoinCount, loadKujiCount, loadFeverCount, ninmuList);
					return retVal;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Delete Daily Play Data.
	/// </summary>
	public void DeleteDailyPlayData()
	{
		if (ES2.Exists(FILENAME_DAILY_DATA))
		{
			Debug.Log("DeleteDailyPlayData");
			ES2.Delete(FILENAME_DAILY_DATA);
		}
	}

	// ===========================================================================
	// - PrimaryNinmuData save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Primary Ninmu Data.
	/// </summary>
	/// <param name="saveElement">List of Ninmu.</param>
	public void SavePrimaryNinmuData(List<NinmuData> saveElement)
	{
		// Null skips the save; an empty list writes six empty lists, which load back as an empty
		// ninmu list.
		if (saveElement == null)
		{
			return;
		}

		List<int> saveTypeList = new List<int>();
		List<int> saveCurCountList = new List<int>();
		List<int> saveReqCountList = new List<int>();
		List<int> saveDifficultyList = new List<int>();
		List<bool> saveDidCompleteList = new List<bool>();
		List<bool> saveDidGetRewardList = new List<bool>();

		// Each ninmu adds one entry to each of the six lists, in list order.
		foreach (NinmuData data in saveElement)
		{
			saveTypeList.Add((int)data.typeOfNinmu);
			saveCurCountList.Add(data.currentCount);
			saveReqCountList.Add(data.requiredCount);
			saveDifficultyList.Add(data.difficulty);
			saveDidCompleteList.Add(data.didComplete);
			saveDidGetRewardList.Add(data.didGetReward);
		}

		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_PRIMARY_NINMU_SAVEDATE);
		ES2.Save("1.0", TAGNAME_PRIMARY_NINMU_VERSION);
		ES2.Save(saveTypeList, TAGNAME_PRIMARY_NINMU_TYPELIST);
		ES2.Save(saveCurCountList, TAGNAME_PRIMARY_NINMU_CURCOUNTLIST);
		ES2.Save(saveReqCountList, TAGNAME_PRIMARY_NINMU_REQCOUNTLIST);
		ES2.Save(saveDifficultyList, TAGNAME_PRIMARY_NINMU_DIFFICULTYLIST);
		ES2.Save(saveDidCompleteList, TAGNAME_PRIMARY_NINMU_DIDCOMPLETELIST);
		ES2.Save(saveDidGetRewardList, TAGNAME_PRIMARY_NINMU_DIDGETREWARDLIST);
	}

	/// <summary>
	/// Load Primary Ninmu Data.
	/// </summary>
	public List<NinmuData> LoadPrimaryNinmuData()
	{
		if (ES2.Exists(FILENAME_PRIMARY_NINMU_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_PRIMARY_NINMU_VERSION);

			if (version.Equals("1.0"))
			{
				// Reads the six lists in the same layout that LoadDailyPlayData reads from the
				// daily file.
				List<int> loadTypeList = ES2.LoadList<int>(TAGNAME_PRIMARY_NINMU_TYPELIST);
				List<int> loadCurCountList = ES2.LoadList<int>(TAGNAME_PRIMARY_NINMU_CURCOUNTLIST);
				List<int> loadReqCountList = ES2.LoadList<int>(TAGNAME_PRIMARY_NINMU_REQCOUNTLIST);
				List<int> loadDifficultyList = ES2.LoadList<int>(TAGNAME_PRIMARY_NINMU_DIFFICULTYLIST);
				List<bool> loadDidCompleteList = ES2.LoadList<bool>(TAGNAME_PRIMARY_NINMU_DIDCOMPLETELIST);
				List<bool> loadDidGetRewardList = ES2.LoadList<bool>(TAGNAME_PRIMARY_NINMU_DIDGETREWARDLIST);

				// Five lists are checked here before anything is built; when one is null, null is
				// returned.
				if (loadTypeList != null && loadCurCountList != null && loadReqCountList != null &&
					loadDifficultyList != null && loadDidCompleteList != null)
				{
					List<NinmuData> ninmuList = new List<NinmuData>();
					// Loops over the type list's Count and takes entry i from each of the other
					// lists.
					for (int i = 0; i < loadTypeList.Count; ++i)
					{
						NinmuData element = new NinmuData((TypeOfNinmu)loadTypeList[i], loadCurCountList[i], loadReqCountList[i], loadDifficultyList[i], loadDidCompleteList[i], loadDidGetRewardList[i]);
						ninmuList.Add(element);
					}

					return ninmuList;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Delete Primary Ninmu Data.
	/// </summary>
	public void DeletePrimaryNinmuData()
	{
		if (ES2.Exists(FILENAME_PRIMARY_NINMU_DATA))
		{
			Debug.Log("DeletePrimaryNinmuData");
			ES2.Delete(FILENAME_PRIMARY_NINMU_DATA);
		}
	}

	// ===========================================================================
	// - PlayTimeData save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Play Time Data.
	/// </summary>
	/// <param name="time">Play Time.</param>
	public void SavePlayTimeData(float time)
	{
		// Saving adds to the stored total rather than replacing it: with 120 already stored and
		// time 59.6, RoundToInt gives 60 and 180 is written.
		int loadOldTimer = LoadPlayTimeData();

		// Mathf.RoundToInt rounds halves to the even number, so 2.5 adds 2 and 3.5 adds 4.
		loadOldTimer += Mathf.RoundToInt(time);

		// The date and version are rewritten on each save along with the new total.
		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_PLAYTIME_SAVEDATE);
		ES2.Save("1.0", TAGNAME_PLAYTIME_VERSION);
		ES2.Save(loadOldTimer, TAGNAME_PLAYTIME_TIME);
	}

	/// <summary>
	/// Load Play Time Data.
	/// </summary>
	public int LoadPlayTimeData()
	{
		// The same existence and version checks as the other loaders guard the read.
		if (ES2.Exists(FILENAME_PLAYTIME_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_PLAYTIME_VERSION);

			if (version.Equals("1.0"))
			{
				int loadTimer = ES2.Load<int>(TAGNAME_PLAYTIME_TIME);
				return loadTimer;
			}
		}

		// A missing file or another version gives 0, so the first SavePlayTimeData starts the
		// total from zero.
		return 0;
	}

	/// <summary>
	/// Delete Play Time Data.
	/// </summary>
	public void DeletePlayTimeData()
	{
		if (ES2.Exists(FILENAME_PLAYTIME_DATA))
		{
			Debug.Log("DeletePlayTimeData");
			ES2.Delete(FILENAME_PLAYTIME_DATA);
		}
	}

	// ===========================================================================
	// - KatanaExistData save, load and delete functions.
	// ===========================================================================
	/// <summary>
	/// Save Katana Exist Data.
	/// </summary>
	/// <param name="saveElement">Katana Exist List.</param>
	public void SaveKatanaExistData(KatanaElement saveElement)
	{
		// Null skips the save.
		if (saveElement == null)
		{
			return;
		}

		ES2.Save(System.DateTime.UtcNow.ToBinary().ToString(), TAGNAME_KATANA_SAVEDATE);
		ES2.Save("1.0", TAGNAME_KATANA_VERSION);
		// The flag list is written as it is, one bool per entry.
		ES2.Save(saveElement.katanaExistList, TAGNAME_KATANA_EXISTLIST);
		// lastUpdateTime is stored as the decimal text of ToBinary, which also encodes the
		// DateTime kind, so the load below gets the same kind back.
		ES2.Save(saveElement.lastUpdateTime.ToBinary().ToString(), TAGNAME_KATANA_UPDATETIME);
	}

	/// <summary>
	/// Load Katana Exist Data.
	/// </summary>
	public KatanaElement LoadKatanaExistData()
	{
		if (ES2.Exists(FILENAME_KATANA_DATA))
		{
			string version = ES2.Load<string>(TAGNAME_KATANA_VERSION);

			if (version.Equals("1.0"))
			{
				// The flag list and the time string are both needed; if either is null, the method
				// returns null.
				List<bool> loadExistList = ES2.LoadList<bool>(TAGNAME_KATANA_EXISTLIST);
				string loadUpdateTimeStr = ES2.Load<string>(TAGNAME_KATANA_UPDATETIME);

				if (loadExistList != null && loadUpdateTimeStr != null)
				{
					// Parses the stored text as a 64-bit integer and turns it back into a DateTime
					// with FromBinary, reversing the save step.
					return new KatanaElement { katanaExistList = loadExistList, lastUpdateTime = System.DateTime.FromBinary(System.Convert.ToInt64(loadUpdateTimeStr))};
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Delete Katana Exist Data.
	/// </summary>
	public void DeleteKatanaExistData()
	{
		// Deletes the whole katana file, flags and update time together, and only when it exists.
		if (ES2.Exists(FILENAME_KATANA_DATA))
		{
			Debug.Log("DeleteKatanaExistData");
			ES2.Delete(FILENAME_KATANA_DATA);
		}
	}
}
