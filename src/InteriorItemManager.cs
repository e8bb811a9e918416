/*
 * Keeps the player's interior items, one record per spot and type holding an owned count and a
 * placed flag, and works out which four of them make up a given room layout. The list is loaded
 * lazily from SaveDataManager through InteriorItemList. When nothing is stored, a default list
 * with a random starting layout is built and saved instead. The list is saved again on pause, on
 * quit and on each count increase. Placing an item or applying a room type rewrites the placed
 * flags, then calls RoomTitleManager.UpdateRoomType and raises onDidChangeInteriorItemHandler, in
 * that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteriorItemManager : SingletonMonoBehaviour<InteriorItemManager> {
	public delegate void DidChangeInteriorItemHandler();
	/// <summary>
	/// Raised with no arguments after the placed flags change, only by ChangeSettingForInteriorItem
	/// and ChangeSettingFromRoomType, and only after RoomTitleManager has been updated. Loads and
	/// count increases do not raise it. The null check at each call skips it when nothing has
	/// subscribed.
	/// </summary>
	public event DidChangeInteriorItemHandler onDidChangeInteriorItemHandler;

	/// <summary>
	/// Backing list, null until the first LoadData. Methods that go through InteriorItemList
	/// trigger that load, but SaveData and TestLog read this field directly and see null before it.
	/// </summary>
	private List<InteriorItemData> interiorItemList;

	[HideInInspector]
	public List<InteriorItemData> InteriorItemList {
		// Loads on first read, so callers can use the list before Start has run. Once a list is
		// held, later reads return that same object without asking SaveDataManager again.
		get {
			if (interiorItemList == null) {
				LoadData();
			}
			return interiorItemList;
		}
		// Replaces the held list without saving; the new list is only written by a later SaveData
		// call.
		set {
			interiorItemList = value;
		}
	}
	
	private void SaveData() {
		// Skips the write while no list has been loaded or set, so a pause or quit before the
		// first load stores nothing.
		if (interiorItemList != null) {
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveInteriorItemListData(interiorItemList);
		}
	}
	/* インスタンスの所持インテリアをリストに投げる */
	public void LoadData() {
		// A stored list is adopted as it is and replaces whatever is in memory. Only a null result
		// leads to building a fresh default list.
		List<InteriorItemData> listData = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadInteriorItemListData();
		if (listData != null) {
			interiorItemList = listData;
		} else {
			/* インテリアリストを作成 */
			List<InteriorItemData> itemList = new List<InteriorItemData>();
			
			// Builds one record per index with no copies owned and nothing placed. The type comes
			// from blocks of four indices: 0-3 Colorful, 4-7 Jiba, 8-11 WhiteSilver, 12-15
			// BlueBlack, 16-19 Shinsengumi, 20-23 Kinsei, 24-27 Oda, 28-31 Muromachi, 32-35
			// Kamakura and 36-39 Heian. Any index from 40 up also keeps Colorful. For example i =
			// 13 gives BlueBlack at spot 13 % 4 = 1.
			for (int i = 0; i < ConstManager.interiorItemListCount; i++) {
				TypeOfInteriorItem typeItem = TypeOfInteriorItem.Colorful;
				if (i >= 4 && i < 8) {
					typeItem = TypeOfInteriorItem.Jiba;
				}
				else if (i >= 8 && i < 12) {
					typeItem = TypeOfInteriorItem.WhiteSilver;
				}
				else if (i >= 12 && i < 16) {
					typeItem = TypeOfInteriorItem.BlueBlack;
				}
				else if (i >= 16 && i < 20) {
					typeItem = TypeOfInteriorItem.Shinsengumi;
				}
				else if (i >= 20 && i < 24) {
					typeItem = TypeOfInteriorItem.Kinsei;
				}
				else if (i >= 24 && i < 28) {
					typeItem = TypeOfInteriorItem.Oda;
				}
				else if (i >= 28 && i < 32) {
					typeItem = TypeOfInteriorItem.Muromachi;
				}
				else if (i >= 32 && i < 36) {
					typeItem = TypeOfInteriorItem.Kamakura;
				}
				else if (i >= 36 && i < 40) {
					typeItem = TypeOfInteriorItem.Heian;
				}
 
				// The spot cycles 0, 1, 2, 3 within each block, so within the first 40 indices
				// each type has exactly one record per spot. The spot-and-type searches below stop
				// at the first match and find that single record.
				TypeOfInteriorSpot typeSpot = (TypeOfInteriorSpot)(i % 4);

				// Arguments are spot, type, owned count 0 and not placed.
				InteriorItemData item = new InteriorItemData(typeSpot, typeItem, 0, false);

				itemList.Add(item);
			}
			
			// These four types are shuffled and then dealt one per spot, so a new save starts with
			// four placed items of four different types.
			TypeOfInteriorItem[] types = {
				TypeOfInteriorItem.Colorful,
				TypeOfInteriorItem.Jiba,
				TypeOfInteriorItem.Muromachi,
				TypeOfInteriorItem.Kamakura
			}; 
			
			// Fisher–Yates shuffle: n runs 3, 2, 1, and each step swaps position n with a random k
			// in 0..n. For example, if rand gives k = 1, then 0, then 0, the array goes Colorful,
			// Jiba, Muromachi, Kamakura, then Colorful, Kamakura, Muromachi, Jiba, then Muromachi,
			// Kamakura, Colorful, Jiba, and ends as Kamakura, Muromachi, Colorful, Jiba.
			System.Random rand = new System.Random();
			int n = types.Length;
			while (n > 1) {
				n--;
				int k = rand.Next(n + 1);
				var tmp = types[k];
				types[k] = types[n];
				types[n] = tmp;
			}
			// Spot i receives types[i], so with the order above spot 0 gets Kamakura and spot 3
			// gets Jiba. The record is a new object with one copy owned and marked placed. It
			// takes the place of the matching zero-count record, and if no record matches it is
			// not added at all.
			for (int i = 0; i < 4; i++) {
				TypeOfInteriorSpot typeSpot = (TypeOfInteriorSpot)i;
				TypeOfInteriorItem typeItem = types[i];
				InteriorItemData item = new InteriorItemData((TypeOfInteriorSpot)i, types[i], 1, true);

				for (int j = 0; j < ConstManager.interiorItemListCount; j++) {
					if (itemList[j].itemSpot == typeSpot && itemList[j].itemType == typeItem) {
						itemList[j] = item;
						break;
					}
				}
			}
			
			// Saved at once, so later loads return this random starting layout instead of building
			// a new one.
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveInteriorItemListData(itemList);
			
			interiorItemList = itemList;
		}
	}

	private void TestLog() {
		foreach(InteriorItemData itemData in interiorItemList) {
			Debug.Log(itemData.itemSpot+"|"+itemData.itemType+" / GetCount ="+itemData.getCount+" / IsSetting ="+itemData.isSetting);
		}
	}

	private void OnApplicationQuit() {
		// Writes the held list on quit, which stores any placed-flag changes made since the last
		// pause or count-increase save.
		SaveData();
	}

	private void OnApplicationPause(bool pauseStatus) {
		// Saves when the app is paused and reloads from SaveDataManager on resume, replacing the
		// held list with whatever that load returns.
		if (pauseStatus) {
		    SaveData();
		} else {
			LoadData();
		}
	}

	private void Start () {
		// Only the instance returned by the singleton accessor keeps this component; any other
		// copy removes itself before loading, so all callers share one list through Instance.
		if (this != SingletonMonoBehaviour<InteriorItemManager>.Instance) {
			Destroy (this);
			return;
		}
		
		// Loads even if a property read has already loaded the list, replacing that list with the
		// stored one.
		LoadData();
	}

	/// <summary>
	/// Places aItem at its spot. It first clears the placed flag of the first record at that spot
	/// that has one, then sets the flag on the record whose spot and type match aItem. Ownership is
	/// not checked, and the change is not saved until the next pause, quit or count-increase save.
	/// </summary>
	public void ChangeSettingForInteriorItem(InteriorItem aItem) {
		for(int i=0; i < InteriorItemList.Count; i++) {
			if (InteriorItemList[i].itemSpot == aItem.itemSpot && InteriorItemList[i].isSetting == true) {
				InteriorItemList[i].isSetting = false;
				break;
			}
		}
		// If no record matches aItem's spot and type, the spot is left with nothing placed.
		for(int i=0; i < InteriorItemList.Count; i++) {
			if (InteriorItemList[i].itemSpot == aItem.itemSpot && InteriorItemList[i].itemType == aItem.itemType) {
				InteriorItemList[i].isSetting = true;
				break;
			}
		}
		
		// RoomTitleManager is told first and subscribers afterwards, so handlers run after
		// UpdateRoomType has returned.
		SingletonMonoBehaviour<RoomTitleManager>.Instance.UpdateRoomType();

		if(onDidChangeInteriorItemHandler != null) {
		    onDidChangeInteriorItemHandler();
		}
	}
	
	/// <summary>
	/// Adds one owned copy to the first record matching aItem's spot and type, then saves the whole
	/// list at once.
	/// </summary>
	public void AddGetCountForInteriorItem(InteriorItem aItem) {
		for(int i=0; i < InteriorItemList.Count; i++) {
			if (InteriorItemList[i].itemSpot == aItem.itemSpot && InteriorItemList[i].itemType == aItem.itemType) {
				InteriorItemList[i].getCount++;
				break;
			}
		}
		// Runs whether or not a record matched, so an unmatched item still causes a full save.
		SaveData();
	}
	
	/// <summary>
	/// Returns the owned count of the first record matching aItem's spot and type, or 0 when none
	/// matches, so an unknown item reads the same as an unowned one.
	/// </summary>
	public int GetInteriorItemGetCount(InteriorItem aItem) {
		for (int i=0; i < InteriorItemList.Count; i++) {
			if (InteriorItemList[i].itemSpot == aItem.itemSpot && InteriorItemList[i].itemType == aItem.itemType) {
				return InteriorItemList[i].getCount;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Applies the layout that GetInteriorItemListFromRoomType finds for roomType, or writes a log
	/// line and does nothing when none is found. On success it clears every placed flag and sets
	/// the found four. It then notifies RoomTitleManager and subscribers, hands the full list to
	/// backgroundController and refreshes roomTitleMakimono's title.
	/// </summary>
	public void ChangeSettingFromRoomType(TypeOfRoom roomType,BackgroundController backgroundController,RoomTitleMakimono roomTitleMakimono) {
			List<InteriorItemData> aList = null;
			aList = GetInteriorItemListFromRoomType(roomType);
			
			// Both guards return before any flag is touched, so a room type the player cannot make
			// leaves the current layout as it was.
			if (aList == null) {
				Debug.Log("GetInteriorItemListFromRoomType == null");
				return;
			}
			if (aList.Count != 4) {
				Debug.Log("GetInteriorItemListFromRoomType != 4");
				return;
			}
		
		
			// Every placed flag is cleared, not just one per spot, so no flag from an earlier
			// layout stays set beside the new four.
			for(int i=0; i < InteriorItemList.Count; i++) {
				if (InteriorItemList[i].isSetting == true) {
					InteriorItemList[i].isSetting = false;
				}
			}
			
			// The found records are objects taken from InteriorItemList itself, so each
			// spot-and-type search lands on a record whose spot and type match, and four records
			// end up placed.
			foreach(InteriorItemData itemData in aList) {
				for(int i=0; i < InteriorItemList.Count; i++) {
					if (InteriorItemList[i].itemSpot == itemData.itemSpot && InteriorItemList[i].itemType == itemData.itemType) {
						InteriorItemList[i].isSetting = true;
						break;
					}
				}
			}
			
			SingletonMonoBehaviour<RoomTitleManager>.Instance.UpdateRoomType();
	
			if(onDidChangeInteriorItemHandler != null) {
			    onDidChangeInteriorItemHandler();
			}
			
			// The background receives the whole list, placed and unplaced, after the subscribers
			// have run; the title refresh comes last.
			backgroundController.SettingInteriorItemFromList(InteriorItemList);
			roomTitleMakimono.SetRoomTitle();
	}

	//スポットのアイテムのリストを返す
	public List<InteriorItemData> GetSpotInteriorItemList(TypeOfInteriorSpot spot) {
	    // Collects every record at the given spot, owned or not, into a new list. The records are
	    // the same objects held in InteriorItemList, so changing one changes the manager's data.
	    List<InteriorItemData> itemList = new List<InteriorItemData>();
		
		foreach(InteriorItemData item in InteriorItemList) {
			if (item.itemSpot.Equals(spot)) {
				itemList.Add(item);
			}
		}
		return itemList;
	}

	
	// 4つ飾られているオブジェクトが返る。
	public List<InteriorItemData> GetSettingInteriorItemList() {
	    // Returns the placed records in list order. A count other than four is only logged, and
	    // the list is returned anyway, so callers may receive fewer or more than four.
	    List<InteriorItemData> aList = new List<InteriorItemData>();
		
		for(int i=0; i < InteriorItemList.Count; i++) {
			if (InteriorItemList[i].isSetting) {
				// The field can be read here because the loop condition has already gone through
				// the property, which loads the list.
				aList.Add(interiorItemList[i]);
			}
		}
		if (aList.Count != 4) {
			Debug.Log("SettingInteriorItemList Count Not 4!!!");
		}
		
		return aList;
	}
	
	/// <summary>
	/// Sums a bonus over the placed records, where each record adds ten points for every owned copy
	/// beyond the first. For example, placed records owning 1, 3, 2 and 1 copies give 0 + 20 + 10 +
	/// 0 = 30.
	/// </summary>
	public int GetBoostPercentRoomItem() {
		
		List<InteriorItemData> aList = GetSettingInteriorItemList();
		
		int percent = 0;
		
		foreach(InteriorItemData itemData in aList) {
			percent += (itemData.getCount-1)*10;
		}
		
		return percent;
	}
	
	/* 部屋に飾ると何になるか判定する */
	public List<InteriorItemData> GetInteriorItemListFromRoomType(TypeOfRoom roomType) {
		// Searches owned records (count above zero) for four that form roomType and returns them,
		// or null when roomType is unhandled or nothing fits. The returned records are the objects
		// held in InteriorItemList. Each room family has its own rule, and where several
		// arrangements fit, the first one reached in the loops wins.
		List<InteriorItemData> aList = new List<InteriorItemData>();
		
		
		switch (roomType) {
			case TypeOfRoom.Dou4_Jiba:
			case TypeOfRoom.Dou4_Shinsengumi:
			case TypeOfRoom.Dou4_Oda:
			case TypeOfRoom.Dou4_Colorful:
			case TypeOfRoom.Dou4_WhiteSilver:
			case TypeOfRoom.Dou4_BlueBlack:
			case TypeOfRoom.Dou4_Kinsei:
			case TypeOfRoom.Dou4_Kamakura:
			case TypeOfRoom.Dou4_Muromachi:
			case TypeOfRoom.Dou4_Heian: {
				
				// Maps the room type to its item type; Dou4_Heian matches none of the ifs and
				// keeps the Heian default.
				TypeOfInteriorItem typeItem = TypeOfInteriorItem.Heian;
				if (roomType == TypeOfRoom.Dou4_Muromachi) {typeItem = TypeOfInteriorItem.Muromachi;}
				if (roomType == TypeOfRoom.Dou4_Kamakura) {typeItem = TypeOfInteriorItem.Kamakura;}
				if (roomType == TypeOfRoom.Dou4_Kinsei) {typeItem = TypeOfInteriorItem.Kinsei;}
				if (roomType == TypeOfRoom.Dou4_BlueBlack) {typeItem = TypeOfInteriorItem.BlueBlack;}
				if (roomType == TypeOfRoom.Dou4_WhiteSilver) {typeItem = TypeOfInteriorItem.WhiteSilver;}
				if (roomType == TypeOfRoom.Dou4_Colorful) {typeItem = TypeOfInteriorItem.Colorful;}
				if (roomType == TypeOfRoom.Dou4_Oda) {typeItem = TypeOfInteriorItem.Oda;}
				if (roomType == TypeOfRoom.Dou4_Shinsengumi) {typeItem = TypeOfInteriorItem.Shinsengumi;}
				if (roomType == TypeOfRoom.Dou4_Jiba) {typeItem = TypeOfInteriorItem.Jiba;}
				
				
				// Collects every owned record of that type, whatever its spot.
				foreach(InteriorItemData itemData in InteriorItemList) {
					if (itemData.itemType == typeItem && itemData.getCount > 0) {
						aList.Add(itemData);
					}
				}
				
				// Exactly four owned records are required, and any other count, including more
				// than four, gives null. With one record per spot and type, four means the type is
				// owned at every spot.
				if (aList.Count == 4) {
					return aList;
				} else {
					return null;
				}
				
			}
			case TypeOfRoom.Dou3_Jiba:
			case TypeOfRoom.Dou3_Shinsengumi:
			case TypeOfRoom.Dou3_Oda:
			case TypeOfRoom.Dou3_Colorful:
			case TypeOfRoom.Dou3_WhiteSilver:
			case TypeOfRoom.Dou3_BlueBlack:
			case TypeOfRoom.Dou3_Kinsei:
			case TypeOfRoom.Dou3_Kamakura:
			case TypeOfRoom.Dou3_Muromachi:
			case TypeOfRoom.Dou3_Heian: {
				
				// Same mapping as the Dou4 case; Dou3_Heian keeps the Heian default.
				TypeOfInteriorItem typeItem = TypeOfInteriorItem.Heian;
				if (roomType == TypeOfRoom.Dou3_Muromachi) {typeItem = TypeOfInteriorItem.Muromachi;}
				if (roomType == TypeOfRoom.Dou3_Kamakura) {typeItem = TypeOfInteriorItem.Kamakura;}
				if (roomType == TypeOfRoom.Dou3_Kinsei) {typeItem = TypeOfInteriorItem.Kinsei;}
				if (roomType == TypeOfRoom.Dou3_BlueBlack) {typeItem = TypeOfInteriorItem.BlueBlack;}
				if (roomType == TypeOfRoom.Dou3_WhiteSilver) {typeItem = TypeOfInteriorItem.WhiteSilver;}
				if (roomType == TypeOfRoom.Dou3_Colorful) {typeItem = TypeOfInteriorItem.Colorful;}
				if (roomType == TypeOfRoom.Dou3_Oda) {typeItem = TypeOfInteriorItem.Oda;}
				if (roomType == TypeOfRoom.Dou3_Shinsengumi) {typeItem = TypeOfInteriorItem.Shinsengumi;}
				if (roomType == TypeOfRoom.Dou3_Jiba) {typeItem = TypeOfInteriorItem.Jiba;}
				
				foreach(InteriorItemData itemData in InteriorItemList) {
					if (itemData.itemType == typeItem && itemData.getCount > 0) {
						aList.Add(itemData);
					}
				}
				
				// The type is owned at all four spots: three are kept and one is swapped for an
				// owned record of another type at the same spot. Records are tried in aList order,
				// and at each one the first other-type owned record in InteriorItemList order is
				// taken, so each spot still holds one item.
				if (aList.Count == 4) {
					
					for(int i = 0; i < aList.Count; i++) {
						InteriorItemData replaceItemData = aList[i];
						
						foreach(InteriorItemData itemData in InteriorItemList) {
							if (itemData.itemType != typeItem && itemData.getCount > 0 && itemData.itemSpot == replaceItemData.itemSpot) {
								// aList is edited inside its own for loop, but the return that
								// follows means the loop never continues over the shifted list.
								aList.Remove(replaceItemData);
								aList.Add(itemData);
								return aList;
							}
						}
					}
					
					// No spot had an owned record of another type, so no three-plus-one layout
					// exists.
					return null;
				} else if (aList.Count == 3) {
					
					// Three owned: the fourth spot is the one none of them occupy, found by
					// marking their spots. For example, records at spots 0, 1 and 3 leave spot 2.
					TypeOfInteriorSpot[] spots = {aList[0].itemSpot,aList[1].itemSpot,aList[2].itemSpot};
					
					bool isFind = false;
					TypeOfInteriorSpot lastSpot = TypeOfInteriorSpot.Kakejiku;
					
					bool[] isVisitedSpot = new bool[4];
					foreach(TypeOfInteriorSpot spot in spots) {
						// The spot value indexes a four-element array, so every spot must cast to
						// 0..3 or this throws.
						isVisitedSpot[(int)(spot)] = true;
					}
					int j = 0;
					foreach(bool isVisited in isVisitedSpot) {
						if (isVisited == false) {
							lastSpot = (TypeOfInteriorSpot)j;
							isFind = true;
							break;
						}
						j++;
					}
					
					// Three records mark at most three of the four spots, so an unvisited spot is
					// found here whenever this point is reached.
					if (isFind == false) {
						return null;
					}
					
					// Takes the first owned record of another type at the missing spot. If there
					// is none, the list stays at three and null is returned below.
					foreach(InteriorItemData itemData in InteriorItemList) {
						if (itemData.itemType != typeItem && 
							itemData.getCount > 0 && 
							itemData.itemSpot == lastSpot) {
							
							aList.Add(itemData);
							
							break;
						}
					}
					
					if (aList.Count == 4) {
						return aList;
					} else {
						return null;
					}
				} else {
					return null;
				}
			}
			case TypeOfRoom.Dou2_Jiba:
			case TypeOfRoom.Dou2_Shinsengumi:
			case TypeOfRoom.Dou2_Oda:
			case TypeOfRoom.Dou2_Colorful:
			case TypeOfRoom.Dou2_WhiteSilver:
			case TypeOfRoom.Dou2_BlueBlack:
			case TypeOfRoom.Dou2_Kinsei:
			case TypeOfRoom.Dou2_Kamakura:
			case TypeOfRoom.Dou2_Muromachi:
			case TypeOfRoom.Dou2_Heian: {
				
				// Same mapping again; Dou2_Heian keeps the Heian default.
				TypeOfInteriorItem typeItem = TypeOfInteriorItem.Heian;
				if (roomType == TypeOfRoom.Dou2_Muromachi) {typeItem = TypeOfInteriorItem.Muromachi;}
				if (roomType == TypeOfRoom.Dou2_Kamakura) {typeItem = TypeOfInteriorItem.Kamakura;}
				if (roomType == TypeOfRoom.Dou2_Kinsei) {typeItem = TypeOfInteriorItem.Kinsei;}
				if (roomType == TypeOfRoom.Dou2_BlueBlack) {typeItem = TypeOfInteriorItem.BlueBlack;}
				if (roomType == TypeOfRoom.Dou2_WhiteSilver) {typeItem = TypeOfInteriorItem.WhiteSilver;}
				if (roomType == TypeOfRoom.Dou2_Colorful) {typeItem = TypeOfInteriorItem.Colorful;}
				if (roomType == TypeOfRoom.Dou2_Oda) {typeItem = TypeOfInteriorItem.Oda;}
				if (roomType == TypeOfRoom.Dou2_Shinsengumi) {typeItem = TypeOfInteriorItem.Shinsengumi;}
				if (roomType == TypeOfRoom.Dou2_Jiba) {typeItem = TypeOfInteriorItem.Jiba;}
				
				foreach(InteriorItemData itemData in InteriorItemList) {
					if (itemData.itemType == typeItem && itemData.getCount > 0) {
						aList.Add(itemData);
					}
				}
				
				// The type is owned at all four spots: two of them are swapped for owned records
				// of two different other types at the same spots. The first result that does not
				// match a CheckTokushuKaburi pattern is returned.
				if (aList.Count == 4) {
					
					for(int i = 0; i < aList.Count; i++) {
						InteriorItemData replaceItemData = aList[i];
						
						// Only the first other-type owned record at replaceItemData's spot is
						// considered. When there is none, this spot cannot be swapped and the next
						// i is tried.
						InteriorItemData spot1Item = null;
						foreach(InteriorItemData itemData in InteriorItemList) {
							if (itemData.itemType != typeItem && 
								itemData.getCount > 0 && 
								itemData.itemSpot == replaceItemData.itemSpot) {
								spot1Item = itemData;
								break;
							}
						}
						if (spot1Item == null) {
							continue;
						}
						
						// j starts at 1 and skips i, so aList[0] is only ever the first record
						// swapped, never the second.
						for(int j = 1; j < aList.Count; j++) {
							if (j == i) {
								continue;
							}
							InteriorItemData replaceItemData2 = aList[j];
							
							InteriorItemData spot2Item = null;
							foreach(InteriorItemData itemData in InteriorItemList) {
								// The second replacement must differ in type from the first as
								// well as from the room's type, so a result holds two of the
								// room's type and two different others.
								if (itemData.itemType != typeItem && 
									itemData.itemType != spot1Item.itemType &&
									itemData.getCount > 0 && 
									itemData.itemSpot == replaceItemData2.itemSpot) {
									spot2Item = itemData;
									break;
								}
							}
							if (spot2Item == null) {
								continue;
							}
							
							if (spot1Item != null && spot2Item != null) {
								// The swap is made on a copy, so the next pair is tried on the four
								// owned items of the type.
								List<InteriorItemData> completeItemList = new List<InteriorItemData>(aList);
								completeItemList.Remove(replaceItemData);
								completeItemList.Remove(replaceItemData2);

								completeItemList.Add(spot1Item);
								completeItemList.Add(spot2Item);							
							
								// A layout matching a CheckTokushuKaburi pattern is dropped, and
								// the search moves on to the next pair.
								if (CheckTokushuKaburi(completeItemList) == false) {
									return completeItemList;
								}
							}
						}
						
					}
					return null;
				} else if (aList.Count == 3) {
					
					// Three owned: one of them is swapped for an owned record of another type at
					// its spot. The spot none of the three occupied is then filled with a record
					// of yet another type.
					for(int i = 0; i < aList.Count; i++) {
						InteriorItemData replaceItemData = aList[i];
						
						InteriorItemData spot4Item = null;
						foreach(InteriorItemData itemData in InteriorItemList) {
							if (itemData.itemType != typeItem && 
								itemData.getCount > 0 && 
								itemData.itemSpot == replaceItemData.itemSpot) {
								spot4Item = itemData;
								break;
							}
						}
						if (spot4Item == null) {
							continue;
						}
						
						// The swap is made on aList itself: the original leaves and spot4Item goes
						// to the end, so aList[0..2] now hold two records of the room's type plus
						// spot4Item.
						aList.Remove(replaceItemData);
						aList.Add(spot4Item);
						
						// A swap within one spot keeps the same three occupied spots, so the
						// missing spot is the one the three owned records never had. For example,
						// records at 0, 2 and 3 leave spot 1.
						TypeOfInteriorSpot[] spots = {aList[0].itemSpot,aList[1].itemSpot,aList[2].itemSpot};
						
						bool isFind = false;
						TypeOfInteriorSpot lastSpot = TypeOfInteriorSpot.Kakejiku;
						
						bool[] isVisitedSpot = new bool[4];
						foreach(TypeOfInteriorSpot spot in spots) {
							isVisitedSpot[(int)(spot)] = true;
						}
						int j = 0;
						foreach(bool isVisited in isVisitedSpot) {
							if (isVisited == false) {
								lastSpot = (TypeOfInteriorSpot)j;
								isFind = true;
								break;
							}
							j++;
						}
						
						// break leaves the outer for loop, so the method returns null instead of
						// trying further values of i.
						if (isFind == false) {
							break;
						}
						
						// Every owned record at the missing spot whose type differs from both the
						// room's type and spot4Item's type is tried, not only the first, until one
						// gives a layout outside the CheckTokushuKaburi patterns.
						foreach(InteriorItemData itemData in InteriorItemList) {
							if (itemData.itemType != typeItem && 
								itemData.itemType != spot4Item.itemType &&
								itemData.getCount > 0 && 
								itemData.itemSpot == lastSpot) {
								
								List<InteriorItemData> completeItemList = new List<InteriorItemData>();
								
								completeItemList.Add(aList[0]);
								completeItemList.Add(aList[1]);
								completeItemList.Add(aList[2]);
								completeItemList.Add(itemData);
								
								if (CheckTokushuKaburi(completeItemList) == false) {
									return completeItemList;
								}
							}
						}
						
						// The swap is undone, so the next try starts from the three owned items of
						// the type.
						aList.Remove(spot4Item);
						aList.Insert(i, replaceItemData);
					}
					return null;
				} else if (aList.Count == 2) {
					
					// Two owned: both are kept, and each of the two spots they do not occupy must
					// get an owned record of another type, with the two types differing from each
					// other.
					TypeOfInteriorSpot[] spots = {aList[0].itemSpot,aList[1].itemSpot};

					bool isFind = false;
					bool isFind2 = false;
					TypeOfInteriorSpot[] lastSpots = new TypeOfInteriorSpot[2];
					
					bool[] isVisitedSpot = new bool[4];
					foreach(TypeOfInteriorSpot spot in spots) {
						isVisitedSpot[(int)(spot)] = true;
					}
					int j = 0;
					// The first unvisited spot goes to lastSpots[0], and each later one overwrites
					// lastSpots[1]. For example, records at spots 1 and 3 give lastSpots 0 and 2.
					// If both records shared a spot, three spots would be unvisited and the last
					// of them would end up in lastSpots[1].
					foreach(bool isVisited in isVisitedSpot) {
						if (isVisited == false && isFind == false) {
							lastSpots[0] = (TypeOfInteriorSpot)j;
							isFind = true;
						} else if(isVisited == false && isFind == true) {
							lastSpots[1] = (TypeOfInteriorSpot)j;
							isFind2 = true;
						}
						j++;
					}
					
					// Two records mark at most two spots, so both missing spots are found whenever
					// this point is reached.
					if (isFind == false || isFind2 == false) {
						return null;
					}
					
					TypeOfInteriorSpot lastSpot1 = lastSpots[0];
					TypeOfInteriorSpot lastSpot2 = lastSpots[1];
					
					List<InteriorItemData> spot1ItemList = new List<InteriorItemData>();
					List<InteriorItemData> spot2ItemList = new List<InteriorItemData>();
					
					// Collects owned records of any type at each missing spot; the room's own type
					// is excluded later, in the pair check.
					foreach(InteriorItemData itemData in InteriorItemList) {
						if (itemData.itemSpot == lastSpot1 && itemData.getCount > 0) {
							spot1ItemList.Add(itemData);
						} else if (itemData.itemSpot == lastSpot2 && itemData.getCount > 0) {
							spot2ItemList.Add(itemData);
						}
					}
					
					// A missing spot with no owned record rules the room out.
					if (spot1ItemList.Count < 1 || spot2ItemList.Count < 1) {
						return null;
					}
					
					for(int i = 0; i < spot1ItemList.Count; i++) {
						InteriorItemData itemData1 = spot1ItemList[i];
						
						for(int k = 0; k < spot2ItemList.Count; k++) {
							InteriorItemData itemData2 = spot2ItemList[k];
							
							// Pairs are tried in list order with the first spot outermost. A pair
							// qualifies when neither record has the room's type and their two
							// types differ.
							if (itemData1.itemType != typeItem && 
								itemData2.itemType != typeItem && 
								itemData1.itemType != itemData2.itemType) {
								
								List<InteriorItemData> completeItemList = new List<InteriorItemData>();
								completeItemList.Add(aList[0]);
								completeItemList.Add(aList[1]);
								completeItemList.Add(itemData1);
								completeItemList.Add(itemData2);

								// Logs the candidate's size and each record's spot and type for
								// every qualifying pair.
								Debug.Log(completeItemList.Count);
								foreach(InteriorItemData itemData in completeItemList) {
								    Debug.Log(itemData.itemSpot +"/"+ itemData.itemType);
								}
								
								if (CheckTokushuKaburi(completeItemList) == false) {
									return completeItemList;
								}
							}
							
							
						}
					}
					return null;
				} else {
					return null;
				}
			}
			case TypeOfRoom.Niconico_Muromachi_Heian:
			case TypeOfRoom.Niconico_Kamakura_Heian:
			case TypeOfRoom.Niconico_Kinsei_Heian:
			case TypeOfRoom.Niconico_BlueBlack_Heian:
			case TypeOfRoom.Niconico_WhiteSilver_Heian:
			case TypeOfRoom.Niconico_Colorful_Heian:
			case TypeOfRoom.Niconico_Oda_Heian:
			case TypeOfRoom.Niconico_Shinsengumi_Heian:
			case TypeOfRoom.Niconico_Jiba_Heian:

			case TypeOfRoom.Niconico_Muromachi_Kamakura:
			case TypeOfRoom.Niconico_Kinsei_Muromachi:
			case TypeOfRoom.Niconico_BlueBlack_Muromachi:
			case TypeOfRoom.Niconico_WhiteSilver_Muromachi:
			case TypeOfRoom.Niconico_Colorful_Muromachi:
			case TypeOfRoom.Niconico_Oda_Muromachi:
			case TypeOfRoom.Niconico_Shinsengumi_Muromachi:
			case TypeOfRoom.Niconico_Jiba_Muromachi:
			
			case TypeOfRoom.Niconico_Kinsei_Kamakura:
			case TypeOfRoom.Niconico_BlueBlack_Kamakura:
			case TypeOfRoom.Niconico_WhiteSilver_Kamakura:
			case TypeOfRoom.Niconico_Colorful_Kamakura:
			case TypeOfRoom.Niconico_Oda_Kamakura:
			case TypeOfRoom.Niconico_Shinsengumi_Kamakura:
			case TypeOfRoom.Niconico_Jiba_Kamakura:
			
			case TypeOfRoom.Niconico_BlueBlack_Kinsei:
			case TypeOfRoom.Niconico_WhiteSilver_Kinsei:
			case TypeOfRoom.Niconico_Colorful_Kinsei:
			case TypeOfRoom.Niconico_Kinsei_Oda:
			case TypeOfRoom.Niconico_Shinsengumi_Kinsei:
			case TypeOfRoom.Niconico_Jiba_Kinsei:

			case TypeOfRoom.Niconico_WhiteSilver_BlueBlack:
			case TypeOfRoom.Niconico_Colorful_BlueBlack:
			case TypeOfRoom.Niconico_BlueBlack_Oda:
			case TypeOfRoom.Niconico_BlueBlack_Shinsengumi:
			case TypeOfRoom.Niconico_Jiba_BlueBlack:

			case TypeOfRoom.Niconico_Colorful_WhiteSilver:
			case TypeOfRoom.Niconico_WhiteSilver_Oda:
			case TypeOfRoom.Niconico_WhiteSilver_Shinsengumi:
			case TypeOfRoom.Niconico_Jiba_WhiteSilver:
			
			case TypeOfRoom.Niconico_Colorful_Oda:
			case TypeOfRoom.Niconico_Colorful_Shinsengumi:
			case TypeOfRoom.Niconico_Colorful_Jiba:
			
			case TypeOfRoom.Niconico_Shinsengumi_Oda:
			case TypeOfRoom.Niconico_Jiba_Oda:
			case TypeOfRoom.Niconico_Jiba_Shinsengumi:
			{

				// Niconico: two owned records of each of the two types from
				// Get2TypeOfInteriorItem, together covering all four spots. Both types need two
				// records, so their order in the pair does not matter here.
				TypeOfInteriorItem[] itemTypes = Get2TypeOfInteriorItem(roomType);
				
				TypeOfInteriorItem typeItem1 = itemTypes[0];
				TypeOfInteriorItem typeItem2 = itemTypes[1];
				
				List<InteriorItemData> item1List = new List<InteriorItemData>();
				List<InteriorItemData> item2List = new List<InteriorItemData>();
				
				foreach(InteriorItemData itemData in InteriorItemList) {
					if (itemData.itemType == typeItem1 && itemData.getCount > 0) {
						item1List.Add(itemData);
					} else if(itemData.itemType == typeItem2 && itemData.getCount > 0) {
						item2List.Add(itemData);
					}
				}
				
				// Fewer than two owned records of either type means no two-and-two layout exists.
				if (item1List.Count < 2 || item2List.Count < 2) {
					return null;
				}
				
				for(int i=0;i<item1List.Count;i++) {
					InteriorItemData item1a = item1List[i];
					
					// j, like l below, starts at 1, so index 0 is only ever the first of its pair;
					// i and j may be equal, which puts the same record in twice.
					for(int j=1;j<item1List.Count;j++) {
						InteriorItemData item1b = item1List[j];
						
						for(int k=0;k<item2List.Count;k++) {
							InteriorItemData item2a = item2List[k];
						
							for(int l=1;l<item2List.Count;l++) {
								InteriorItemData item2b = item2List[l];
								
								List<InteriorItemData> completeItemList = new List<InteriorItemData>();
								completeItemList.Add(item1a);
								completeItemList.Add(item1b);
								completeItemList.Add(item2a);
								completeItemList.Add(item2b);
								
								int item1Count = 0;
								int item2Count = 0;
								 
								// A record used twice marks only one spot. For example, item1a at
								// spot 0 used twice, with item2 records at spots 1 and 2, marks
								// three spots and is rejected below.
								bool[] isVisitedSpot = new bool[4];
								foreach(InteriorItemData itemData in completeItemList) {
									if (itemData.itemType == typeItem1) {
										item1Count++;
									} else if(itemData.itemType == typeItem2) {
										item2Count++;
									}
									
									isVisitedSpot[(int)(itemData.itemSpot)] = true;
								}
								
								int spotCount = 0; 
								foreach(bool isVisited in isVisitedSpot) {
									if (isVisited == true) {
										spotCount++;
									}
								}
								
								// Each list holds only its own type and the two types differ for
								// every Niconico room, so the counts are always 2 and 2 here and
								// the four-spot check decides.
								if (item1Count == 2 && item2Count == 2 && spotCount == 4) {
									return completeItemList;
								}
								
							}
							
						}
						
					}
					
				}
				
				return null;
			}
			case TypeOfRoom.Tokusyu1:
			case TypeOfRoom.Tokusyu2:
			case TypeOfRoom.Tokusyu3:
			case TypeOfRoom.Tokusyu4:
			case TypeOfRoom.Tokusyu5:
			case TypeOfRoom.Tokusyu6:
			case TypeOfRoom.Tokusyu7:
			case TypeOfRoom.Tokusyu8:
			case TypeOfRoom.Tokusyu9:
			case TypeOfRoom.Tokusyu10:
			
			case TypeOfRoom.Tokusyu18:
			case TypeOfRoom.Tokusyu19:
			case TypeOfRoom.Tokusyu20: {
				
				// Tokusyu1-10 and 18-20: one owned record of each of the four types from
				// GetTokushuZenbaraTypeOfInteriorItem, together covering all four spots.
				TypeOfInteriorItem[] itemTypes = GetTokushuZenbaraTypeOfInteriorItem(roomType);
				
				TypeOfInteriorItem typeItem1 = itemTypes[0];
				TypeOfInteriorItem typeItem2 = itemTypes[1];
				TypeOfInteriorItem typeItem3 = itemTypes[2];
				TypeOfInteriorItem typeItem4 = itemTypes[3];
				
				List<InteriorItemData> item1List = new List<InteriorItemData>();
				List<InteriorItemData> item2List = new List<InteriorItemData>();
				List<InteriorItemData> item3List = new List<InteriorItemData>();
				List<InteriorItemData> item4List = new List<InteriorItemData>();
				
				foreach(InteriorItemData itemData in InteriorItemList) {
					if (itemData.itemType == typeItem1 && itemData.getCount > 0) {
						item1List.Add(itemData);
					} else if(itemData.itemType == typeItem2 && itemData.getCount > 0) {
						item2List.Add(itemData);
					} else if(itemData.itemType == typeItem3 && itemData.getCount > 0) {
						item3List.Add(itemData);
					} else if(itemData.itemType == typeItem4 && itemData.getCount > 0) {
						item4List.Add(itemData);
					}
				}
				
				// Any of the four types left unowned rules the room out.
				if (item1List.Count == 0 ||
					item2List.Count == 0 ||
					item3List.Count == 0 ||
					item4List.Count == 0) {
					return null;
				}

				// Every combination of one record per type is tried, and the first that covers all
				// four spots is returned. For example, with two owned records of each type, up to
				// 2 × 2 × 2 × 2 = 16 candidates are built.
				for(int i=0;i<item1List.Count;i++) {
					InteriorItemData item1 = item1List[i];
					
					for(int j=0;j<item2List.Count;j++) {
						InteriorItemData item2 = item2List[j];
						
						for(int k=0;k<item3List.Count;k++) {
							InteriorItemData item3 = item3List[k];
						
							for(int l=0;l<item4List.Count;l++) {
								InteriorItemData item4 = item4List[l];
								
								List<InteriorItemData> completeItemList = new List<InteriorItemData>();
								completeItemList.Add(item1);
								completeItemList.Add(item2);
								completeItemList.Add(item3);
								completeItemList.Add(item4);
								
								int item1Count = 0;
								int item2Count = 0;
								int item3Count = 0;
								int item4Count = 0;
								 
								bool[] isVisitedSpot = new bool[4];
								foreach(InteriorItemData itemData in completeItemList) {
									if (itemData.itemType == typeItem1) {
										item1Count++;
									} else if(itemData.itemType == typeItem2) {
										item2Count++;
									} else if(itemData.itemType == typeItem3) {
										item3Count++;
									} else if(itemData.itemType == typeItem4) {
										item4Count++;
									}
									
									isVisitedSpot[(int)(itemData.itemSpot)] = true;
								}
								
								int spotCount = 0; 
								foreach(bool isVisited in isVisitedSpot) {
									if (isVisited == true) {
										spotCount++;
									}
								}
								
								// The four types differ for every room in this case, so each type
								// count is always 1 and the spot check decides.
								if (item1Count == 1 && item2Count == 1 && item3Count == 1 && item4Count == 1 && spotCount == 4) {
									return completeItemList;
								}
								
							}
							
						}
						
					}
					
				}
				
				return null;
			}
			case TypeOfRoom.Tokusyu11:
			case TypeOfRoom.Tokusyu12:
			case TypeOfRoom.Tokusyu13:
			case TypeOfRoom.Tokusyu14:
			case TypeOfRoom.Tokusyu15:
			case TypeOfRoom.Tokusyu16:
			case TypeOfRoom.Tokusyu17: {
				
				// Tokusyu11-17: two owned records of the first type from
				// GetTokushu2DouTypeOfInteriorItem plus one owned record of each of the other two,
				// together covering all four spots.
				TypeOfInteriorItem[] itemTypes = GetTokushu2DouTypeOfInteriorItem(roomType);
				
				TypeOfInteriorItem typeItem1 = itemTypes[0];
				TypeOfInteriorItem typeItem2 = itemTypes[1];
				TypeOfInteriorItem typeItem3 = itemTypes[2];
				
				List<InteriorItemData> item1List = new List<InteriorItemData>();
				List<InteriorItemData> item2List = new List<InteriorItemData>();
				List<InteriorItemData> item3List = new List<InteriorItemData>();
				
				foreach(InteriorItemData itemData in InteriorItemList) {
					if (itemData.itemType == typeItem1 && itemData.getCount > 0) {
						item1List.Add(itemData);
					} else if(itemData.itemType == typeItem2 && itemData.getCount > 0) {
						item2List.Add(itemData);
					} else if(itemData.itemType == typeItem3 && itemData.getCount > 0) {
						item3List.Add(itemData);
					}
				}
				
				// The room needs at least two owned records of the doubled type and one of each of
				// the others.
				if (item1List.Count < 2 ||
					item2List.Count < 1 ||
					item3List.Count < 1) {
					return null;
				}
				
				for(int i=0;i<item1List.Count;i++) {
					InteriorItemData item1a = item1List[i];
					
					// As in the Niconico case, j starts at 1 and may equal i, and a record picked
					// twice marks one spot, so the four-spot check rejects that candidate.
					for(int j=1;j<item1List.Count;j++) {
						InteriorItemData item1b = item1List[j];
						
						for(int k=0;k<item2List.Count;k++) {
							InteriorItemData item2a = item2List[k];
						
							for(int l=0;l<item3List.Count;l++) {
								InteriorItemData item3a = item3List[l];
								
								List<InteriorItemData> completeItemList = new List<InteriorItemData>();
								completeItemList.Add(item1a);
								completeItemList.Add(item1b);
								completeItemList.Add(item2a);
								completeItemList.Add(item3a);
								
								int item1Count = 0;
								int item2Count = 0;
								int item3Count = 0;
								 
								bool[] isVisitedSpot = new bool[4];
								foreach(InteriorItemData itemData in completeItemList) {
									if (itemData.itemType == typeItem1) {
										item1Count++;
									} else if(itemData.itemType == typeItem2) {
										item2Count++;
									} else if(itemData.itemType == typeItem3) {
										item3Count++;
									}
									
									isVisitedSpot[(int)(itemData.itemSpot)] = true;
								}
								
								int spotCount = 0; 
								foreach(bool isVisited in isVisitedSpot) {
									if (isVisited == true) {
										spotCount++;
									}
								}
								
								if (item1Count == 2 && item2Count == 1 && item3Count == 1 && spotCount == 4) {
									return completeItemList;
								}
								
							}
							
						}
						
					}
					
				}
				
				return null;
			}
			case TypeOfRoom.Bara_Rarity1:
			case TypeOfRoom.Bara_Rarity2:
			case TypeOfRoom.Bara_Rarity3:
			case TypeOfRoom.Bara_Rarity4:
			case TypeOfRoom.Bara_Rarity5: {
				
				// Bara_Rarity1-5: owned records are grouped by spot, with the Kakejiku spot in
				// topList. One record is picked per spot, all four of different types, and the
				// pick is scored by summing InteriorReality over their types.
				List<InteriorItemData> topList = new List<InteriorItemData>();
				List<InteriorItemData> tsuboList = new List<InteriorItemData>();
				List<InteriorItemData> fusumaList = new List<InteriorItemData>();
				List<InteriorItemData> kabinList = new List<InteriorItemData>();
				
				foreach(InteriorItemData itemData in InteriorItemList) {
					if(itemData.itemSpot == TypeOfInteriorSpot.Kakejiku && itemData.getCount > 0) {
						topList.Add(itemData);
					} else if(itemData.itemSpot == TypeOfInteriorSpot.Tsubo && itemData.getCount > 0) {
						tsuboList.Add(itemData);
					} else if(itemData.itemSpot == TypeOfInteriorSpot.Fusuma && itemData.getCount > 0) {
						fusumaList.Add(itemData);
					} else if(itemData.itemSpot == TypeOfInteriorSpot.Kabin && itemData.getCount > 0) {
						kabinList.Add(itemData);
					}
				}
				
				// A spot with nothing owned rules out every rarity.
				if (topList.Count < 1 ||
					tsuboList.Count < 1 ||
					fusumaList.Count < 1 ||
					kabinList.Count < 1) {
					return null;
				}
				
				for(int i=0;i<topList.Count;i++) {
					InteriorItemData topA = topList[i];
					
					for(int j=0;j<tsuboList.Count;j++) {
						InteriorItemData tsuboA = tsuboList[j];
						
						// A candidate whose type clashes with an earlier spot's choice is skipped,
						// and the next one at this spot is tried.
						if (topA.itemType == tsuboA.itemType) {
							continue;
						}
						
						for(int k=0;k<fusumaList.Count;k++) {
							InteriorItemData fusumaA = fusumaList[k];
							
							if (topA.itemType == fusumaA.itemType || tsuboA.itemType == fusumaA.itemType) {
								continue;
							}
						
							for(int l=0;l<kabinList.Count;l++) {
								InteriorItemData kabinA = kabinList[l];
								
								// Only picks with four different types reach the scoring, so no
								// candidate is scored with a repeated type.
								if (topA.itemType == kabinA.itemType || tsuboA.itemType == kabinA.itemType || fusumaA.itemType == kabinA.itemType) {
									continue;
								}
								
								List<InteriorItemData> completeItemList = new List<InteriorItemData>();
								completeItemList.Add(topA);
								completeItemList.Add(tsuboA);
								completeItemList.Add(fusumaA);
								completeItemList.Add(kabinA);
								
								// Adds InteriorReality for each of the four types, logging each
								// record as it goes.
								int wabi = 0;
								
								foreach(InteriorItemData itemData in completeItemList) {
									Debug.Log(itemData.itemSpot+"/"+ itemData.itemType);
									wabi += SingletonMonoBehaviour<DataCreateManager>.Instance.InteriorReality(itemData.itemType);
								}
								
								// && binds tighter than ||, so each line reads as one range paired
								// with one room type: 4-5 for Rarity1, 6-7 for Rarity2, 8-9 for
								// Rarity3, 10-11 for Rarity4 and exactly 12 for Rarity5. For
								// example, values of 1, 2, 1 and 2 sum to 6 and fit only Rarity2.
								// A sum below 4 or above 12 fits none, and the search goes on.
								if (wabi >= 4 && wabi < 6 && roomType == TypeOfRoom.Bara_Rarity1 ||
								    wabi >= 6 && wabi < 8 && roomType == TypeOfRoom.Bara_Rarity2 ||
								    wabi >= 8 && wabi < 10 && roomType == TypeOfRoom.Bara_Rarity3 ||
								    wabi >= 10 && wabi < 12 && roomType == TypeOfRoom.Bara_Rarity4 ||
								    wabi == 12 && roomType == TypeOfRoom.Bara_Rarity5) {
									return completeItemList;
								}
							}
							
						}
						
					}
					
				}
				
				return null;
			}
			// Any other room type has no layout rule and yields null.
			default:
				return null;
		}
	}
	
	
	// ２種の補正インテリア種類ペアを返す
	private TypeOfInteriorItem[] Get2TypeOfInteriorItem(TypeOfRoom roomType) {
	    // Each room type matches at most one of the ifs below. Niconico_Muromachi_Heian matches
	    // none and keeps this Heian, Muromachi default, as does any other room type. The pair
	    // order does not follow the enum name; for example, Niconico_Kinsei_Muromachi gives
	    // Muromachi, then Kinsei.
	    TypeOfInteriorItem typeItem1 = TypeOfInteriorItem.Heian;
	    TypeOfInteriorItem typeItem2 = TypeOfInteriorItem.Muromachi;
		
		if (roomType == TypeOfRoom.Niconico_Kamakura_Heian) {typeItem2 = TypeOfInteriorItem.Kamakura;}
		if (roomType == TypeOfRoom.Niconico_Kinsei_Heian) {typeItem2 = TypeOfInteriorItem.Kinsei;}
		if (roomType == TypeOfRoom.Niconico_BlueBlack_Heian) {typeItem2 = TypeOfInteriorItem.BlueBlack;}
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_Heian) {typeItem2 = TypeOfInteriorItem.WhiteSilver;}
		if (roomType == TypeOfRoom.Niconico_Colorful_Heian) {typeItem2 = TypeOfInteriorItem.Colorful;}
		if (roomType == TypeOfRoom.Niconico_Oda_Heian) {typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_Shinsengumi_Heian) {typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_Heian) {typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_Muromachi_Kamakura) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.Kamakura;}
		if (roomType == TypeOfRoom.Niconico_Kinsei_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.Kinsei;}
		if (roomType == TypeOfRoom.Niconico_BlueBlack_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.BlueBlack;}
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.WhiteSilver;}
		if (roomType == TypeOfRoom.Niconico_Colorful_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.Colorful;}
		if (roomType == TypeOfRoom.Niconico_Oda_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_Shinsengumi_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_Muromachi) {typeItem1 = TypeOfInteriorItem.Muromachi;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_Kinsei_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.Kinsei;}
		if (roomType == TypeOfRoom.Niconico_BlueBlack_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.BlueBlack;}
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.WhiteSilver;}
		if (roomType == TypeOfRoom.Niconico_Colorful_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.Colorful;}
		if (roomType == TypeOfRoom.Niconico_Oda_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_Shinsengumi_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_Kamakura) {typeItem1 = TypeOfInteriorItem.Kamakura;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_BlueBlack_Kinsei) {typeItem1 = TypeOfInteriorItem.Kinsei;typeItem2 = TypeOfInteriorItem.BlueBlack;}
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_Kinsei) {typeItem1 = TypeOfInteriorItem.Kinsei;typeItem2 = TypeOfInteriorItem.WhiteSilver;}
		if (roomType == TypeOfRoom.Niconico_Colorful_Kinsei) {typeItem1 = TypeOfInteriorItem.Kinsei;typeItem2 = TypeOfInteriorItem.Colorful;}
		if (roomType == TypeOfRoom.Niconico_Kinsei_Oda) {typeItem1 = TypeOfInteriorItem.Kinsei;typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_Shinsengumi_Kinsei) {typeItem1 = TypeOfInteriorItem.Kinsei;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_Kinsei) {typeItem1 = TypeOfInteriorItem.Kinsei;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_BlueBlack) {typeItem1 = TypeOfInteriorItem.BlueBlack;typeItem2 = TypeOfInteriorItem.WhiteSilver;}
		if (roomType == TypeOfRoom.Niconico_Colorful_BlueBlack) {typeItem1 = TypeOfInteriorItem.BlueBlack;typeItem2 = TypeOfInteriorItem.Colorful;}
		if (roomType == TypeOfRoom.Niconico_BlueBlack_Oda) {typeItem1 = TypeOfInteriorItem.BlueBlack;typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_BlueBlack_Shinsengumi) {typeItem1 = TypeOfInteriorItem.BlueBlack;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_BlueBlack) {typeItem1 = TypeOfInteriorItem.BlueBlack;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_Colorful_WhiteSilver) {typeItem1 = TypeOfInteriorItem.WhiteSilver;typeItem2 = TypeOfInteriorItem.Colorful;}
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_Oda) {typeItem1 = TypeOfInteriorItem.WhiteSilver;typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_WhiteSilver_Shinsengumi) {typeItem1 = TypeOfInteriorItem.WhiteSilver;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_WhiteSilver) {typeItem1 = TypeOfInteriorItem.WhiteSilver;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_Colorful_Oda) {typeItem1 = TypeOfInteriorItem.Colorful;typeItem2 = TypeOfInteriorItem.Oda;}
		if (roomType == TypeOfRoom.Niconico_Colorful_Shinsengumi) {typeItem1 = TypeOfInteriorItem.Colorful;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Colorful_Jiba) {typeItem1 = TypeOfInteriorItem.Colorful;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		if (roomType == TypeOfRoom.Niconico_Shinsengumi_Oda) {typeItem1 = TypeOfInteriorItem.Oda;typeItem2 = TypeOfInteriorItem.Shinsengumi;}
		if (roomType == TypeOfRoom.Niconico_Jiba_Oda) {typeItem1 = TypeOfInteriorItem.Oda;typeItem2 = TypeOfInteriorItem.Jiba;}
		if (roomType == TypeOfRoom.Niconico_Jiba_Shinsengumi) {typeItem1 = TypeOfInteriorItem.Shinsengumi;typeItem2 = TypeOfInteriorItem.Jiba;}
		
		return new TypeOfInteriorItem[]{typeItem1,typeItem2};
	}
	/* 特殊 4種類セットのタイプを返す */
	private TypeOfInteriorItem[] GetTokushuZenbaraTypeOfInteriorItem(TypeOfRoom roomType) {
	    // Tokusyu1 matches no branch and keeps the Heian, Kamakura, Muromachi, Kinsei default, as
	    // does any room type not listed below.
	    TypeOfInteriorItem typeItem1 = TypeOfInteriorItem.Heian;
	    TypeOfInteriorItem typeItem2 = TypeOfInteriorItem.Kamakura;
	    TypeOfInteriorItem typeItem3 = TypeOfInteriorItem.Muromachi;
	    TypeOfInteriorItem typeItem4 = TypeOfInteriorItem.Kinsei;
		
		if (roomType == TypeOfRoom.Tokusyu2) {
			typeItem1 = TypeOfInteriorItem.Heian;
			typeItem2 = TypeOfInteriorItem.BlueBlack;
			typeItem3 = TypeOfInteriorItem.WhiteSilver;
			typeItem4 = TypeOfInteriorItem.Colorful;
		} else if (roomType == TypeOfRoom.Tokusyu3) {
			typeItem1 = TypeOfInteriorItem.Kamakura;
			typeItem2 = TypeOfInteriorItem.BlueBlack;
			typeItem3 = TypeOfInteriorItem.WhiteSilver;
			typeItem4 = TypeOfInteriorItem.Colorful;
		} else if (roomType == TypeOfRoom.Tokusyu4) {
			typeItem1 = TypeOfInteriorItem.Muromachi;
			typeItem2 = TypeOfInteriorItem.BlueBlack;
			typeItem3 = TypeOfInteriorItem.WhiteSilver;
			typeItem4 = TypeOfInteriorItem.Colorful;
		} else if (roomType == TypeOfRoom.Tokusyu5) {
			typeItem1 = TypeOfInteriorItem.Kinsei;
			typeItem2 = TypeOfInteriorItem.BlueBlack;
			typeItem3 = TypeOfInteriorItem.WhiteSilver;
			typeItem4 = TypeOfInteriorItem.Colorful;
		} else if (roomType == TypeOfRoom.Tokusyu6) {
			typeItem1 = TypeOfInteriorItem.Oda;
			typeItem2 = TypeOfInteriorItem.Shinsengumi;
			typeItem3 = TypeOfInteriorItem.Kinsei;
			typeItem4 = TypeOfInteriorItem.Jiba;
		} else if (roomType == TypeOfRoom.Tokusyu7) {
			typeItem1 = TypeOfInteriorItem.Heian;
			typeItem2 = TypeOfInteriorItem.Kamakura;
			typeItem3 = TypeOfInteriorItem.Jiba;
			typeItem4 = TypeOfInteriorItem.WhiteSilver;
		} else if (roomType == TypeOfRoom.Tokusyu8) {
			typeItem1 = TypeOfInteriorItem.Kamakura;
			typeItem2 = TypeOfInteriorItem.Muromachi;
			typeItem3 = TypeOfInteriorItem.BlueBlack;
			typeItem4 = TypeOfInteriorItem.WhiteSilver;
		} else if (roomType == TypeOfRoom.Tokusyu9) {
			typeItem1 = TypeOfInteriorItem.Muromachi;
			typeItem2 = TypeOfInteriorItem.Kinsei;
			typeItem3 = TypeOfInteriorItem.BlueBlack;
			typeItem4 = TypeOfInteriorItem.WhiteSilver;
		} else if (roomType == TypeOfRoom.Tokusyu10) {
			typeItem1 = TypeOfInteriorItem.Heian;
			typeItem2 = TypeOfInteriorItem.Muromachi;
			typeItem3 = TypeOfInteriorItem.Shinsengumi;
			typeItem4 = TypeOfInteriorItem.BlueBlack;
		} else if (roomType == TypeOfRoom.Tokusyu18) {
			typeItem1 = TypeOfInteriorItem.Shinsengumi;
			typeItem2 = TypeOfInteriorItem.Heian;
			typeItem3 = TypeOfInteriorItem.Muromachi;
			typeItem4 = TypeOfInteriorItem.Jiba;
		} else if (roomType == TypeOfRoom.Tokusyu19) {
			typeItem1 = TypeOfInteriorItem.Shinsengumi;
			typeItem2 = TypeOfInteriorItem.Heian;
			typeItem3 = TypeOfInteriorItem.Kamakura;
			typeItem4 = TypeOfInteriorItem.Oda;
		} else if (roomType == TypeOfRoom.Tokusyu20) {
			typeItem1 = TypeOfInteriorItem.Kamakura;
			typeItem2 = TypeOfInteriorItem.Colorful;
			typeItem3 = TypeOfInteriorItem.BlueBlack;
			typeItem4 = TypeOfInteriorItem.Jiba;
		}
		return new TypeOfInteriorItem[]{typeItem1,typeItem2,typeItem3,typeItem4};
	}
	/* 特殊 2同じのタイプを返す */
	private TypeOfInteriorItem[] GetTokushu2DouTypeOfInteriorItem(TypeOfRoom roomType) {
	    // The first returned type is the one needed twice. Tokusyu11 and any room type not listed
	    // below keep the Heian, WhiteSilver, Colorful default.
	    TypeOfInteriorItem typeItem1 = TypeOfInteriorItem.Heian;
	    TypeOfInteriorItem typeItem2 = TypeOfInteriorItem.WhiteSilver;
	    TypeOfInteriorItem typeItem3 = TypeOfInteriorItem.Colorful;
		
		if (roomType == TypeOfRoom.Tokusyu12) {
			typeItem1 = TypeOfInteriorItem.Oda;
			typeItem2 = TypeOfInteriorItem.WhiteSilver;
			typeItem3 = TypeOfInteriorItem.Colorful;
		} else if (roomType == TypeOfRoom.Tokusyu13) {
			typeItem1 = TypeOfInteriorItem.Shinsengumi;
			typeItem2 = TypeOfInteriorItem.Colorful;
			typeItem3 = TypeOfInteriorItem.Kinsei;
		} else if (roomType == TypeOfRoom.Tokusyu14) {
			typeItem1 = TypeOfInteriorItem.Jiba;
			typeItem2 = TypeOfInteriorItem.Oda;
			typeItem3 = TypeOfInteriorItem.Shinsengumi;
		} else if (roomType == TypeOfRoom.Tokusyu15) {
			typeItem1 = TypeOfInteriorItem.Oda;
			typeItem2 = TypeOfInteriorItem.Shinsengumi;
			typeItem3 = TypeOfInteriorItem.Jiba;
		} else if (roomType == TypeOfRoom.Tokusyu16) {
			typeItem1 = TypeOfInteriorItem.Kamakura;
			typeItem2 = TypeOfInteriorItem.Kinsei;
			typeItem3 = TypeOfInteriorItem.Jiba;
		} else if (roomType == TypeOfRoom.Tokusyu17) {
			typeItem1 = TypeOfInteriorItem.Muromachi;
			typeItem2 = TypeOfInteriorItem.Oda;
			typeItem3 = TypeOfInteriorItem.Jiba;
		}
		return new TypeOfInteriorItem[]{typeItem1,typeItem2,typeItem3};
	}
	/* 特殊 4個の部屋を引数に渡す。 */
	private bool CheckTokushuKaburi(List<InteriorItemData> aList) {
		// Reports whether four records match one of a fixed set of type-count patterns. A list
		// that is not four long is logged and reported as no match.
		if (aList.Count != 4) {
			Debug.Log("SettingInteriorItemList Count Not 4!!!");
			return false;
		}
		
		// Counts records per type, indexed by the type's integer value, so every
		// TypeOfInteriorItem must cast to 0..9 or this throws. For example, Heian, Heian,
		// WhiteSilver, Colorful gives counts of 2, 1 and 1 in those three slots.
		int[] itemType = new int[10];
		
		foreach(InteriorItemData itemData in aList) {
			itemType[(int)(itemData.itemType)]++;
		}
		
		// 重複
		if (itemType[(int)TypeOfInteriorItem.Heian] == 1 && itemType[(int)TypeOfInteriorItem.Kamakura] == 1 && 
			itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && itemType[(int)TypeOfInteriorItem.Kinsei] == 1 ||

			itemType[(int)TypeOfInteriorItem.Heian] == 1 && itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && 
			itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||

			itemType[(int)TypeOfInteriorItem.Kamakura] == 1 && itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && 
			itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||

			itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && 
			itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||

			itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && 
			itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||

			itemType[(int)TypeOfInteriorItem.Kinsei] == 1 && itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && 
			itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||

			itemType[(int)TypeOfInteriorItem.Oda] == 1 && itemType[(int)TypeOfInteriorItem.Shinsengumi] == 1 && 
			itemType[(int)TypeOfInteriorItem.Kinsei] == 1 && itemType[(int)TypeOfInteriorItem.Jiba] == 1 ||
			
			
			itemType[(int)TypeOfInteriorItem.Heian] == 1 && itemType[(int)TypeOfInteriorItem.Kamakura] == 1 && 
			itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Kamakura] == 1 && itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && 
			itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && itemType[(int)TypeOfInteriorItem.Kinsei] == 1 && 
			itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Heian] == 1 && itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && 
			itemType[(int)TypeOfInteriorItem.Shinsengumi] == 1 && itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 ||
			
			/* 2同じ重複 */
			itemType[(int)TypeOfInteriorItem.Heian] == 2 && itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && 
			itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Oda] == 2 && itemType[(int)TypeOfInteriorItem.WhiteSilver] == 1 && 
			itemType[(int)TypeOfInteriorItem.Colorful] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Shinsengumi] == 2 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 && 
			itemType[(int)TypeOfInteriorItem.Kinsei] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Oda] == 1 && itemType[(int)TypeOfInteriorItem.Shinsengumi] == 1 && 
			itemType[(int)TypeOfInteriorItem.Jiba] == 2 ||
			
			itemType[(int)TypeOfInteriorItem.Oda] == 2 && itemType[(int)TypeOfInteriorItem.Shinsengumi] == 1 && 
			itemType[(int)TypeOfInteriorItem.Jiba] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Kamakura] == 2 && itemType[(int)TypeOfInteriorItem.Kinsei] == 1 && 
			itemType[(int)TypeOfInteriorItem.Jiba] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Muromachi] == 2 && itemType[(int)TypeOfInteriorItem.Oda] == 1 && 
			itemType[(int)TypeOfInteriorItem.Jiba] == 1 ||
			
			
			itemType[(int)TypeOfInteriorItem.Shinsengumi] == 1 && itemType[(int)TypeOfInteriorItem.Heian] == 1 && 
			itemType[(int)TypeOfInteriorItem.Muromachi] == 1 && itemType[(int)TypeOfInteriorItem.Jiba] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Shinsengumi] == 1 && itemType[(int)TypeOfInteriorItem.Heian] == 1 && 
			itemType[(int)TypeOfInteriorItem.Kamakura] == 1 && itemType[(int)TypeOfInteriorItem.Oda] == 1 ||
			
			itemType[(int)TypeOfInteriorItem.Kamakura] == 1 && itemType[(int)TypeOfInteriorItem.Colorful] == 1 && 
			itemType[(int)TypeOfInteriorItem.BlueBlack] == 1 && itemType[(int)TypeOfInteriorItem.Jiba] == 1) {
				// Reached when the counts equal one whole pattern: either four different types
				// counted once each, or one type counted twice with two others counted once.
				// Either shape accounts for all four records.
				return true;
			}
		return false;
	}
}
