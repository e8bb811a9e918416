/*
 * Owns the in-memory cumulative play record. It loads the record through SaveDataManager on first
 * access, or creates a fresh one with a new GUID, zeroed counters and one zero per character, and
 * saves that at once. Each Add method updates one value and then asks NinmuDataManager to re-check
 * the matching goals, so the count is already raised when the check runs. The record is saved on
 * quit and on pause and reloaded on resume, and a duplicate instance removes its own component in
 * Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 通算プレイ履歴 単独データ管理マネージャ
public class GrossPlayDataManager: SingletonMonoBehaviour<GrossPlayDataManager>
{
    //セーブデータ
    private GrossPlayData cGrossPlayData;

    //通算プレイ履歴単独データ
    [HideInInspector]
    public GrossPlayData CGrossPlayData
    {
        get{
            // This is a lazy load, so access before Start still gets a record, because LoadData
            // either fetches one or creates one.
            if (cGrossPlayData == null){
                //なかったらロードして返す
                LoadData();
            }
            return cGrossPlayData;

        }
        set{
            cGrossPlayData = value;
        }
    }

    // 通算プレイ履歴単独データ保存用作るよ
    private void SaveData () {
        if (CGrossPlayData != null){
            SingletonMonoBehaviour<SaveDataManager>.Instance.SaveGrossPlayData (CGrossPlayData);
        }


    }

    //通算プレイ履歴単独データ取得
    public void LoadData(){
        GrossPlayData cFetchedData = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadGrossPlayData ();
        if (cFetchedData != null) {
            //なんであればメモリにのっけておく
            cGrossPlayData = cFetchedData;
        }
        else
        {
            // A new GUID string becomes the user ID, so each freshly created record gets its own
            // ID.
            Guid cGuid = Guid.NewGuid (); // UserIDに重複がないように


            string userID = cGuid.ToString ();

            //なかったら　quid(id)をとってきて初期データのゼロほうりこむ
            List<string> aLoginDayList = new List<string>();
            List<int> aCharacterCount = new List<int>();
            //キャラクターの数30体で初期化.
            for (int i = 0; i < ConstManager.charaListCount; i++)
            {
                // The list gets one zero per character, so AddGrossCharacterCount can index it by
                // TypeOfCharacter value as long as that value stays below this count.
                aCharacterCount.Add(0);
            }

            // SaveData reads through the property, which sees this field already set, so it does
            // not call LoadData again.
            cGrossPlayData = new GrossPlayData (userID, aLoginDayList, 0, 0, 0, 0, 0,0, aCharacterCount);
            //つくったらすぐ保存
            SaveData ();
        }
    }

    // アプリケーションが止まったとき
   void OnApplicationQuit () {
       // AppActiveから抜けた時にぶっこむ
       // 値をリストにつっこんでおいて セーブ
       SaveData ();
   }

   // アプリケーションがバックにいったときとかそのへん的
   void OnApplicationPause (bool pauseStatus) {
       // AppActiveから抜けた時にぶっこむ
       // 値をリストにつっこんでおいて セーブ
       if (pauseStatus) {
           SaveData ();
       } else {
           // Reloading on resume picks up the record that was saved when the app paused.
           LoadData ();
       }
   }

   // Start is called before the first frame update
   void Start()
   {
       if (this != SingletonMonoBehaviour<GrossPlayDataManager>.Instance)
       {
           // なんかしらんけどこのクラスのインスタンスはもうあるのでダブルは消す
           Destroy(this);
           return;
       }
       //ロードをすぐしといてね ノーンキーで
       LoadData ();
   }


    //ログイン日にちのリストにぶっこむ
    public void AddLoginDayList(DateTime localTime)
    {
        // Only the date part is stored as text, so several logins on one day add a single entry,
        // while the login goal check still runs on every call.
        if (!CGrossPlayData.gLoginDayList.Contains(localTime.Date.ToString())){
            //重複テスト
            CGrossPlayData.gLoginDayList.Add(localTime.Date.ToString());
        }
        //実績通知回を
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.LoginCount);
    }

    public void AddGrossPonponCount(){
        CGrossPlayData.gPonponCount += 1;
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.Ponpon);
    }

    public void AddGrossGetCoinCount(int addCoin){
        CGrossPlayData.gGetCoinCount += addCoin;
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.GetCoin);
    }

    public void AddGrossPlayKujiCount(InteriorItem gachaItem){
        CGrossPlayData.gPlayKujiCount += 1;
        // The goal ID is a spot base plus the item type value: 100 by default, 125 for Tsubo, 150
        // for Fusuma and 175 for Kabin. For example, a Fusuma item with type value 3 maps to goal
        // 153.
        int ninmuBase = 100;
        if(gachaItem.itemSpot ==TypeOfInteriorSpot.Tsubo){
            ninmuBase = 125;
        }else if(gachaItem.itemSpot ==TypeOfInteriorSpot.Fusuma){
            ninmuBase = 150;
        }else if(gachaItem.itemSpot ==TypeOfInteriorSpot.Kabin){
            ninmuBase = 175;
        }

        TypeOfNinmu tmpNinmu = (TypeOfNinmu)(ninmuBase + (int)gachaItem.itemType);

        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.PlayKuji);
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.InteriorKind);
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(tmpNinmu);
    }

    public void AddGrossFeverCount(){
        CGrossPlayData.gFeverCount += 1;
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.Fever);
    }

    // レビューしたときのカウント
    public void AddGrossReviewCount () {
        CGrossPlayData.gReviewCount += 1;
        // Reviews go through AddPrimaryReviewCount rather than the completion check used by the
        // other counters.
        SingletonMonoBehaviour<NinmuDataManager>.Instance.AddPrimaryReviewCount(TypeOfNinmu.Review);
    }
    public void AddGrossCharacterCount(TypeOfCharacter typeOfCharacter){
        CGrossPlayData.gCharacterCountList[(int)typeOfCharacter] = CGrossPlayData.gCharacterCountList[(int)typeOfCharacter] +1;
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.CharacterKind);
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckNewNinmuOfGetCharacter(typeOfCharacter);
        // Per-character goals sit at 200 plus the character value, and room goals sit at 300 plus
        // the current room type taken from RoomTitleManager.
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList((TypeOfNinmu)(200 + (int)typeOfCharacter));
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList((TypeOfNinmu)(300 + (int)SingletonMonoBehaviour<RoomTitleManager>.Instance.CurrentRoomType));
    }
    public void AddGrossTweetCount(){
        CGrossPlayData.gTweetCount += 1;
        SingletonMonoBehaviour<NinmuDataManager>.Instance.CheckCompleteNinmuList(TypeOfNinmu.ShareTwitter);
        // Shares also raise the daily share counter.
        SingletonMonoBehaviour<DailyDataManager>.Instance.AddDailyShareTwitterCount();
    }

    // 通算プレイ履歴 をコンソールにデバッグ表示する
    private void TestLog () {
        // The property read at the start of this expression loads the record before the later
        // field reads use it.
        Debug.Log ("UserID = " + CGrossPlayData.gUserID + "/ Gross Ponpon Count = " + CGrossPlayData.gPonponCount + " / Gross Get CoinCount = " +
            cGrossPlayData.gGetCoinCount + " / Gross Play Kuji Count = " + cGrossPlayData.gPlayKujiCount + " / Gross Fever Count = " +
            cGrossPlayData.gFeverCount + " / Gross Tweet Count = " + cGrossPlayData.gTweetCount + " / Gross Review Count = " + cGrossPlayData.gReviewCount);

        // まず、int型のリストをstring型の配列に変換
        string[] strArray = Array.ConvertAll<int, string>(cGrossPlayData.gCharacterCountList.ToArray(), value => value.ToString());

        // string.Joinを利用して結合
        string result = string.Join(",", strArray);

        // 結果を出力
        Debug.Log("Gross Character Count = " + result);
    }
}
