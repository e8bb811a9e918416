using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classifies the room from its four placed interior items into a TypeOfRoom, caching the result
/// until UpdateRoomType runs again. The value is not refreshed on its own when items change, so
/// callers must call UpdateRoomType after editing the setting list.
/// </summary>
public class RoomTitleManager : SingletonMonoBehaviour<RoomTitleManager>
{
	private UnityEngine.UI.Text titleText;
	/// <summary>
	/// Lets CurrentRoomType compute the value on first read if that read happens before Start has
	/// run on the surviving instance.
	/// </summary>
	private bool didGetRoomType;
	private TypeOfRoom currentRoomType;
	public TypeOfRoom CurrentRoomType
	{
		get
		{
			if (!didGetRoomType) UpdateRoomType();
			return currentRoomType;
		}
	}
	
	void Start()
	{
		// A duplicate instance destroys its whole GameObject and returns, so it never queries
		// InteriorItemManager.
		if (this != RoomTitleManager.Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		UpdateRoomType();
	}
	
	public void UpdateRoomType()
	{
		currentRoomType = GetRoomType();
		didGetRoomType = true;
	}
	
	/// <summary>
	/// Counts how many items fall on each type index and returns the first rule that matches. The
	/// rules run in a fixed priority: four of a kind, three of a kind, two pairs, the Tokusyu
	/// combinations, a single pair, then a weighted score for four distinct types.
	/// </summary>
	TypeOfRoom GetRoomType()
	{
		// The rules below assume exactly four items, so the counts always add up to 4.
		List<InteriorItemData> SILL = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSettingInteriorItemList();
		if (SILL.Count != 4)
		{
			Debug.Log("SettingInteriorItemList Count Not 4!!!");
			// Any other item count gets the same lowest-rarity result as the final fallback.
			return TypeOfRoom.Bara_Rarity1;
		}
		
		// Each itemType cast to int must be 0 to 9, or the increment throws
		// IndexOutOfRangeException.
		int[] ICA = new int[10];
		foreach (InteriorItemData IE in SILL)
		{
			++ICA[(int)IE.itemType];
		}
		
		// Because the counts total 4, at most one index can reach 4 or 3, so the index order in
		// these two blocks never decides between matches.
		if (ICA[0] == 4) return TypeOfRoom.Dou4_Colorful;
		if (ICA[1] == 4) return TypeOfRoom.Dou4_Jiba;
		if (ICA[2] == 4) return TypeOfRoom.Dou4_WhiteSilver;
		if (ICA[3] == 4) return TypeOfRoom.Dou4_BlueBlack;
		if (ICA[4] == 4) return TypeOfRoom.Dou4_Shinsengumi;
		if (ICA[5] == 4) return TypeOfRoom.Dou4_Kinsei;
		if (ICA[6] == 4) return TypeOfRoom.Dou4_Oda;
		if (ICA[7] == 4) return TypeOfRoom.Dou4_Muromachi;
		if (ICA[8] == 4) return TypeOfRoom.Dou4_Kamakura;
		if (ICA[9] == 4) return TypeOfRoom.Dou4_Heian;
		
		if (ICA[0] == 3) return TypeOfRoom.Dou3_Colorful;
		if (ICA[1] == 3) return TypeOfRoom.Dou3_Jiba;
		if (ICA[2] == 3) return TypeOfRoom.Dou3_WhiteSilver;
		if (ICA[3] == 3) return TypeOfRoom.Dou3_BlueBlack;
		if (ICA[4] == 3) return TypeOfRoom.Dou3_Shinsengumi;
		if (ICA[5] == 3) return TypeOfRoom.Dou3_Kinsei;
		if (ICA[6] == 3) return TypeOfRoom.Dou3_Oda;
		if (ICA[7] == 3) return TypeOfRoom.Dou3_Muromachi;
		if (ICA[8] == 3) return TypeOfRoom.Dou3_Kamakura;
		if (ICA[9] == 3) return TypeOfRoom.Dou3_Heian;
		
		// These checks cover each of the 45 unordered pairs of indices exactly once. Two pairs use
		// up all four items, so at most one line can match.
		if (ICA[9] == 2 && ICA[7] == 2) return TypeOfRoom.Niconico_Muromachi_Heian;
		if (ICA[9] == 2 && ICA[8] == 2) return TypeOfRoom.Niconico_Kamakura_Heian;
		if (ICA[9] == 2 && ICA[5] == 2) return TypeOfRoom.Niconico_Kinsei_Heian;
		if (ICA[9] == 2 && ICA[3] == 2) return TypeOfRoom.Niconico_BlueBlack_Heian;
		if (ICA[9] == 2 && ICA[2] == 2) return TypeOfRoom.Niconico_WhiteSilver_Heian;
		if (ICA[9] == 2 && ICA[0] == 2) return TypeOfRoom.Niconico_Colorful_Heian;
		if (ICA[9] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_Oda_Heian;
		if (ICA[9] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_Shinsengumi_Heian;
		if (ICA[9] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_Heian;
		if (ICA[7] == 2 && ICA[8] == 2) return TypeOfRoom.Niconico_Muromachi_Kamakura;
		if (ICA[7] == 2 && ICA[5] == 2) return TypeOfRoom.Niconico_Kinsei_Muromachi;
		if (ICA[7] == 2 && ICA[3] == 2) return TypeOfRoom.Niconico_BlueBlack_Muromachi;
		if (ICA[7] == 2 && ICA[2] == 2) return TypeOfRoom.Niconico_WhiteSilver_Muromachi;
		if (ICA[7] == 2 && ICA[0] == 2) return TypeOfRoom.Niconico_Colorful_Muromachi;
		if (ICA[7] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_Oda_Muromachi;
		if (ICA[7] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_Shinsengumi_Muromachi;
		if (ICA[7] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_Muromachi;
		if (ICA[8] == 2 && ICA[5] == 2) return TypeOfRoom.Niconico_Kinsei_Kamakura;
		if (ICA[8] == 2 && ICA[3] == 2) return TypeOfRoom.Niconico_BlueBlack_Kamakura;
		if (ICA[8] == 2 && ICA[2] == 2) return TypeOfRoom.Niconico_WhiteSilver_Kamakura;
		if (ICA[8] == 2 && ICA[0] == 2) return TypeOfRoom.Niconico_Colorful_Kamakura;
		if (ICA[8] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_Oda_Kamakura;
		if (ICA[8] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_Shinsengumi_Kamakura;
		if (ICA[8] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_Kamakura;
		if (ICA[5] == 2 && ICA[3] == 2) return TypeOfRoom.Niconico_BlueBlack_Kinsei;
		if (ICA[5] == 2 && ICA[2] == 2) return TypeOfRoom.Niconico_WhiteSilver_Kinsei;
		if (ICA[5] == 2 && ICA[0] == 2) return TypeOfRoom.Niconico_Colorful_Kinsei;
		if (ICA[5] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_Kinsei_Oda;
		if (ICA[5] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_Shinsengumi_Kinsei;
		if (ICA[5] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_Kinsei;
		if (ICA[3] == 2 && ICA[2] == 2) return TypeOfRoom.Niconico_WhiteSilver_BlueBlack;
		if (ICA[3] == 2 && ICA[0] == 2) return TypeOfRoom.Niconico_Colorful_BlueBlack;
		if (ICA[3] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_BlueBlack_Oda;
		if (ICA[3] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_BlueBlack_Shinsengumi;
		if (ICA[3] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_BlueBlack;
		if (ICA[2] == 2 && ICA[0] == 2) return TypeOfRoom.Niconico_Colorful_WhiteSilver;
		if (ICA[2] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_WhiteSilver_Oda;
		if (ICA[2] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_WhiteSilver_Shinsengumi;
		if (ICA[2] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_WhiteSilver;
		if (ICA[0] == 2 && ICA[6] == 2) return TypeOfRoom.Niconico_Colorful_Oda;
		if (ICA[0] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_Colorful_Shinsengumi;
		if (ICA[0] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Colorful_Jiba;
		if (ICA[6] == 2 && ICA[4] == 2) return TypeOfRoom.Niconico_Shinsengumi_Oda;
		if (ICA[6] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_Oda;
		if (ICA[4] == 2 && ICA[1] == 2) return TypeOfRoom.Niconico_Jiba_Shinsengumi;

		// At this point the counts are either four distinct types or one pair plus two singles.
		// The three-term rules match the pair-plus-singles case. For example, types 9,9,2,0 give
		// ICA[9]=2, ICA[2]=1 and ICA[0]=1, which returns Tokusyu11 here and not Dou2_Heian further
		// down.
		if (ICA[9] == 1 && ICA[8] == 1 && ICA[7] == 1 && ICA[5] == 1) return TypeOfRoom.Tokusyu1;
		if (ICA[9] == 1 && ICA[3] == 1 && ICA[2] == 1 && ICA[0] == 1) return TypeOfRoom.Tokusyu2;
		if (ICA[8] == 1 && ICA[3] == 1 && ICA[2] == 1 && ICA[0] == 1) return TypeOfRoom.Tokusyu3;
		if (ICA[7] == 1 && ICA[3] == 1 && ICA[2] == 1 && ICA[0] == 1) return TypeOfRoom.Tokusyu4;
		if (ICA[5] == 1 && ICA[3] == 1 && ICA[2] == 1 && ICA[0] == 1) return TypeOfRoom.Tokusyu5;
		if (ICA[6] == 1 && ICA[4] == 1 && ICA[5] == 1 && ICA[1] == 1) return TypeOfRoom.Tokusyu6;
		if (ICA[9] == 1 && ICA[8] == 1 && ICA[1] == 1 && ICA[2] == 1) return TypeOfRoom.Tokusyu7;
		if (ICA[8] == 1 && ICA[7] == 1 && ICA[3] == 1 && ICA[2] == 1) return TypeOfRoom.Tokusyu8;
		if (ICA[7] == 1 && ICA[5] == 1 && ICA[3] == 1 && ICA[2] == 1) return TypeOfRoom.Tokusyu9;
		if (ICA[9] == 1 && ICA[7] == 1 && ICA[4] == 1 && ICA[3] == 1) return TypeOfRoom.Tokusyu10;
		if (ICA[9] == 2 && ICA[2] == 1 && ICA[0] == 1) return TypeOfRoom.Tokusyu11;
		if (ICA[6] == 2 && ICA[2] == 1 && ICA[0] == 1) return TypeOfRoom.Tokusyu12;
		if (ICA[4] == 2 && ICA[0] == 1 && ICA[5] == 1) return TypeOfRoom.Tokusyu13;
		if (ICA[6] == 1 && ICA[4] == 1 && ICA[1] == 2) return TypeOfRoom.Tokusyu14;
		if (ICA[6] == 2 && ICA[4] == 1 && ICA[1] == 1) return TypeOfRoom.Tokusyu15;
		if (ICA[8] == 2 && ICA[5] == 1 && ICA[1] == 1) return TypeOfRoom.Tokusyu16;
		if (ICA[7] == 2 && ICA[6] == 1 && ICA[1] == 1) return TypeOfRoom.Tokusyu17;
		if (ICA[4] == 1 && ICA[9] == 1 && ICA[7] == 1 && ICA[1] == 1) return TypeOfRoom.Tokusyu18;
		if (ICA[4] == 1 && ICA[9] == 1 && ICA[8] == 1 && ICA[6] == 1) return TypeOfRoom.Tokusyu19;
		if (ICA[8] == 1 && ICA[0] == 1 && ICA[3] == 1 && ICA[1] == 1) return TypeOfRoom.Tokusyu20;

		// Only a single pair with two unmatched singles reaches this block, so only one of these
		// lines can match.
		if (ICA[0] == 2) return TypeOfRoom.Dou2_Colorful;
		if (ICA[1] == 2) return TypeOfRoom.Dou2_Jiba;
		if (ICA[2] == 2) return TypeOfRoom.Dou2_WhiteSilver;
		if (ICA[3] == 2) return TypeOfRoom.Dou2_BlueBlack;
		if (ICA[4] == 2) return TypeOfRoom.Dou2_Shinsengumi;
		if (ICA[5] == 2) return TypeOfRoom.Dou2_Kinsei;
		if (ICA[6] == 2) return TypeOfRoom.Dou2_Oda;
		if (ICA[7] == 2) return TypeOfRoom.Dou2_Muromachi;
		if (ICA[8] == 2) return TypeOfRoom.Dou2_Kamakura;
		if (ICA[9] == 2) return TypeOfRoom.Dou2_Heian;

		// Only four distinct types reach this point. Each present type adds its weight: 1 for
		// indices 0, 1, 7 and 8; 2 for 4, 5 and 6; 3 for 2 and 3; 4 for 9.
		int REALITY = 0;
		for (int i = 0; i < ICA.Length; ++i)
		{
			if (i==0) REALITY += ICA[i];
			else if (i==1) REALITY += ICA[i];
			else if (i==8) REALITY += ICA[i];
			else if (i==7) REALITY += ICA[i];
			else if (i==4) REALITY += ICA[i]*2;
			else if (i==5) REALITY += ICA[i]*2;
			else if (i==6) REALITY += ICA[i]*2;
			else if (i==2) REALITY += ICA[i]*3;
			else if (i==3) REALITY += ICA[i]*3;
			else if (i==9) REALITY += ICA[i]*4;
		}
		// With four distinct types the score ranges from 4 (types 0,1,7,8) to 12 (types 9,2,3 plus
		// one of 4, 5 or 6). For example, types 9,2,3,6 score 4+3+3+2=12, which gives
		// Bara_Rarity5. Types 0,1,7,8 score 4, which gives Bara_Rarity1.
		if (REALITY >= 4 && REALITY < 6) return TypeOfRoom.Bara_Rarity1;
		if (REALITY >= 6 && REALITY < 8) return TypeOfRoom.Bara_Rarity2;
		if (REALITY >= 8 && REALITY < 10) return TypeOfRoom.Bara_Rarity3;
		if (REALITY >= 10 && REALITY < 12) return TypeOfRoom.Bara_Rarity4;
		if (REALITY == 12) return TypeOfRoom.Bara_Rarity5;
		
		Debug.Log("Error 1:1:1:1 , Reality = " + REALITY);
		return TypeOfRoom.Bara_Rarity1;
	}
}
