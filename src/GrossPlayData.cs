/*
 * Holds the cumulative play record: a user ID, login days as strings, counters for several actions
 * and a per-character count list indexed by character type. The constructor stores the given lists
 * by reference, so they are shared with the caller.
 */
using System.Collections.Generic;

// 通算プレイ履歴 単独データ設計図（雛形）
public class GrossPlayData
{
    //  ユーザーのUserID（通し番号用）
	public  string gUserID;
    //  ユーザーのログイン記録
	public List<string> gLoginDayList;
    //  ポンポンした数の記録
	public int gPonponCount;
    //  獲得したコインの合計
	public int gGetCoinCount;
    //  くじを引いた数の記録
	public int gPlayKujiCount;
    //  フィーバーになった数の記録
	public int gFeverCount;
    //  レビューした数の記録
	public int gReviewCount;
    //  シェアした数の記録
	public int gTweetCount;
   //  キャラ別総累積カウント記録
	public List<int> gCharacterCountList;

	// コンストラクタ
	public GrossPlayData (
        string aGUserID,
		List<string> aGLoginDayList,
		int aGPonponCount,
		int aGGetCoinCount,
		int aGPlayKujiCount,
		int aGFeverCount,
        int aGReviewCount,
		int aGTweetCount,
		List<int> aGCharacterCountList
    )
	{
        gUserID = aGUserID;
		gLoginDayList = aGLoginDayList;
		gPonponCount = aGPonponCount;
		gGetCoinCount = aGGetCoinCount;
		gPlayKujiCount = aGPlayKujiCount;
		gFeverCount = aGFeverCount;
        gReviewCount = aGReviewCount;
		gTweetCount = aGTweetCount;
		gCharacterCountList = aGCharacterCountList;

	}

}
