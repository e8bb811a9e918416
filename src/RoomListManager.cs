/*
 * Keeps per-room play statistics in memory as a list indexed by TypeOfRoom and persists the list
 * through SaveDataManager. The list is loaded on Start, reloaded on resume, and saved on pause, on
 * quit and the first time a room is used. The counting methods act on whichever room
 * RoomTitleManager reports as current. The two query methods report how many character kinds a
 * room has seen and how many rooms from index 80 upward have been used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One room's counters; charaCountList is indexed by TypeOfCharacter and holds how many times each
/// character appeared there.
/// </summary>
public class RoomData {
	public bool		didUsed;
	public bool		didCheckNew;
	public int		ponponCount;
	public int		getCoinCount;
	public List<int>	charaCountList;

	/// <summary>
	/// The list reference is stored as given, so the caller must not share it between rooms.
	/// </summary>
	public RoomData (bool aDidUsed, bool aDidCheckNew, int aPonponCount, int aGetCoinCount, List<int> aCharaCountList) {
		didUsed			= aDidUsed;
		didCheckNew		= aDidCheckNew;
		ponponCount		= aPonponCount;
		getCoinCount	= aGetCoinCount;
		charaCountList	= aCharaCountList;
	}
}

public class RoomListManager : SingletonMonoBehaviour <RoomListManager> {

	/// <summary>
	/// Rooms at this index and above count as special rooms in GetSpecialRoomDidUsedCount.
	/// </summary>
	private const int			SPECIAL_ROOM_START_INDEX	= 80;

	private List <RoomData>		roomDataList;
	[HideInInspector]
	public List<RoomData>		RoomDataList {
		// Loads on first access, so readers through this property never see null, unlike methods
		// that use the field directly.
		get {
			if (roomDataList == null) {
				LoadData();
			}
			return roomDataList;
		}
	}

	/// <summary>
	/// Skips saving when nothing has been loaded, so an empty list never overwrites stored data.
	/// </summary>
	private void SaveData () {
		if (roomDataList != null) {
			SingletonMonoBehaviour <SaveDataManager>.Instance.SaveRoomListData(roomDataList);
		}
	}

	public void LoadData () {
		// A null result means nothing is stored yet, and a fresh default list of roomListCount
		// rooms is built.
		List <RoomData>		roomList	= SingletonMonoBehaviour <SaveDataManager>.Instance.LoadRoomListData();
		if (roomList != null) {
			roomDataList	= roomList;
		} else {
			List<RoomData>	newRoomList		= new List<RoomData>();
			List<int>		emptyCharaList	= new List<int>();
			for (int i = 0; i < ConstManager.charaListCount; i++) {
				emptyCharaList.Add(0);
			}
			for (int i = 0; i < ConstManager.roomListCount; i++) {
				// Each room gets its own copy of the zero list; sharing emptyCharaList would make
				// a count increment in one room show up in every room.
				RoomData	roomData		= new RoomData(
					false,
					false,
					0,
					0,
					new List<int>(emptyCharaList)
				);
				newRoomList.Add(roomData);
			}
			roomDataList = newRoomList;
		}
	}

	void OnApplicationQuit () {
		SaveData();
	}

	/// <summary>
	/// Saving on pause and reloading on resume keeps memory and storage in step across
	/// backgrounding.
	/// </summary>
	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
			SaveData();
		} else {
			LoadData();
		}
	}

	// Use this for initialization
	void Start () {
		// SingletonチェックはAwake時に実行しているので常に先頭に記述すること
		if (this != SingletonMonoBehaviour <RoomListManager>.Instance) {
			// Destroy(this) removes only this duplicate component, not its GameObject.
			Destroy(this);
			return;
		}
		LoadData();
	}

	//----------------------------

	public void SetDidUsedInRoom () {
		// Uses the field directly, so LoadData must have run, as Start does; the room enum value
		// is used as the list index.
		TypeOfRoom		roomType	= SingletonMonoBehaviour <RoomTitleManager>.Instance.CurrentRoomType;
		RoomData		roomData	= roomDataList[(int)roomType];
		// Only the first use of a room triggers the ninmu checks and an immediate save. The other
		// counters below are saved only on pause or quit.
		if (!roomData.didUsed) {
			roomData.didUsed		= true;
			SingletonMonoBehaviour <NinmuDataManager>.Instance.CheckCompleteNinmuList (TypeOfNinmu.RoomKind);
			SingletonMonoBehaviour <NinmuDataManager>.Instance.CheckCompleteNinmuList (TypeOfNinmu.GetSpecialRoom);
			SingletonMonoBehaviour <NinmuDataManager>.Instance.CheckNewNinmuOfCompChara( roomType );
			SaveData();
		}
	}
	public void SetDidCheckNewInRoom () {
		TypeOfRoom		roomType	= SingletonMonoBehaviour <RoomTitleManager>.Instance.CurrentRoomType;
		RoomData		roomData	= roomDataList[(int)roomType];
		// The flag is kept in memory only until the next pause or quit save.
		roomData.didCheckNew		= true;
	}
	public void AddPonponCountInRoom () {
		TypeOfRoom		roomType	= SingletonMonoBehaviour <RoomTitleManager>.Instance.CurrentRoomType;
		RoomData		roomData	= roomDataList[(int)roomType];
		roomData.ponponCount++;
	}
	public void AddGetCoinCountInRoom ( int addCoin ) {
		TypeOfRoom		roomType	= SingletonMonoBehaviour <RoomTitleManager>.Instance.CurrentRoomType;
		RoomData		roomData	= roomDataList[(int)roomType];
		roomData.getCoinCount += addCoin;
	}

	public void AddCharacterCountInRoom( TypeOfCharacter typeOfCharacter ) {
		//	どの部屋のデータか
		TypeOfRoom		roomType	= SingletonMonoBehaviour <RoomTitleManager>.Instance.CurrentRoomType;
		RoomData		roomData	= roomDataList[(int)roomType];
		roomData.charaCountList[(int)typeOfCharacter]++;
	}

	//	各部屋のキャラ種類数取得
	public int GetCharacterCountInRoom(TypeOfRoom roomType) {
		// Counts character kinds seen, not total appearances; for example, [0,3,1,0] gives 2.
		List <int>		roomCharaCount	= RoomDataList[ (int)roomType ].charaCountList;
		int 			foundCount		= 0;
		foreach (int count in roomCharaCount) {
			if (count > 0) {
				foundCount += 1;
			}
		}
		return foundCount;
	}
	//	隠し部屋の使用済みCount
	public int GetSpecialRoomDidUsedCount () {
		int foundCount = 0;
		// With roomListCount 90, only indices 80 to 89 are checked; at 80 or fewer rooms, the
		// result is 0.
		for ( int i = 0; i < ConstManager.roomListCount; i++) {
			if ( i >= SPECIAL_ROOM_START_INDEX ) {
				if ( roomDataList[i].didUsed ) {
					foundCount += 1;
				}
			}
		}
		Debug.Log("GetSpecialRoomDidUsedCount = " + foundCount);
		return foundCount;
	}

	/// <summary>
	/// Logs the current room's counters and its per-character counts as a comma-separated line.
	/// </summary>
	private void TestLog () {
		TypeOfRoom		roomType	= SingletonMonoBehaviour <RoomTitleManager>.Instance.CurrentRoomType;
		RoomData		roomData	= roomDataList[(int)roomType];
		Debug.Log("RoomType = " + SingletonMonoBehaviour <DataCreateManager>.Instance.GetRoomTitleText(roomType) + " / didUsed = " + roomData.didUsed + " / didCheckdNew = " + roomData.didCheckNew + " / ponponCount = " + roomData.ponponCount + " / getCoinCount = " + roomData.getCoinCount);
		String[]	countList	= Array.ConvertAll(roomData.charaCountList.ToArray(), value => value.ToString());
		String		countString	= String.Join(",", countList);
		Debug.Log("characterCount = " + countString);
	}
}
