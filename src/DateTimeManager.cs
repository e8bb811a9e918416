/*
 * Keeps a start timestamp set from outside and derives the current date-time by adding whole
 * seconds since app start to it. Setting the timestamp while a handler is subscribed records that
 * day as a login day and then fires the handler once. On quit it saves Time.time as play time.
 */
using UnityEngine;
using System;

// 日時チェックを行うシングルトンMonoBehaviourを継承するクラス
public class DateTimeManager:SingletonMonoBehaviour<DateTimeManager>
{
   //起動時の時間を入れておく
   private DateTime startParseTime = DateTime.MinValue;
   [HideInInspector]
   public DateTime StartParseTime
   {
        get{
            return startParseTime;
        }
        set{
            startParseTime = value;
            //時間が取れてきたら
            if (onDidCompleteLoadTimeStampHandler != null){
                SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddLoginDayList(startParseTime);
                    onDidCompleteLoadTimeStampHandler();
                // The handler is cleared after firing, so later sets of the timestamp neither call
                // it nor add a login day again.
                onDidCompleteLoadTimeStampHandler = null;
            }
        }
   }

   //通算プレイ履歴への追加で使ってる
   public event DidCompleteLoadTimeStampHandler onDidCompleteLoadTimeStampHandler;
   public delegate void DidCompleteLoadTimeStampHandler();

    /// アプリケーションが止まったとき
    void OnApplicationQuit (){
        //現在のプレイタイムを記録する
        SingletonMonoBehaviour<SaveDataManager>.Instance.SavePlayTimeData(Time.time);
    }

   // 現在の日時を返す
   public DateTime CurrentDateTime()
   {
       //ここがnil値だったら、赤字ですよ
       if (StartParseTime == DateTime.MinValue)
       {
           Debug.Log("StartParseTimeNothing");
           return DateTime.MinValue;
       }

        // 起動時の時間から、現在までのRealTimeSinceStartup
        // を足して返す
        TimeSpan ts = new TimeSpan(0,0,0, Mathf.RoundToInt(Time.realtimeSinceStartup));
        return StartParseTime + ts;

   }
}
