/*
 * Keeps one day's play tallies and daily tasks for the player, persisting them through
 * SaveDataManager and rebuilding them when the saved day no longer matches today. Gameplay code
 * calls the Add methods; each bumps a day counter and then calls CheckCompleteNinmuList, which
 * copies that counter into the first unfinished task of the matching type and marks the task
 * complete once it reaches its required count. GetNinmuReward claims a task and converts its
 * difficulty into coins. After changes to the tasks, CheckOnBadgeNinmu refreshes onBadgeNinmu. All
 * state lives in the DailyData object behind CDailyData, which loads itself on first access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyDataManager : SingletonMonoBehaviour<DailyDataManager>
{
    // Field
    public bool onBadgeNinmu = false;
    DailyData cDailyData;

    /// <summary>
    /// The first read triggers LoadData with the session start time. If that time is missing,
    /// LoadData leaves the field null and the getter returns null.
    /// </summary>
    [HideInInspector] public DailyData CDailyData { get { if (cDailyData == null) LoadData(DateTimeManager.Instance.StartParseTime); return cDailyData; } set { cDailyData = value; } }

    // Function
    void SaveData()
    {
        // Reads through the property, so saving before any load first loads or creates today's
        // data.
        if (CDailyData != null)
        {
            SaveDataManager.Instance.SaveDailyPlayData(CDailyData);
        }
    }

    public void LoadData(DateTime todayTime)
    {
        // DateTime.MinValue means the start time was never set; the method returns without
        // replacing the current data.
        if (todayTime == DateTime.MinValue)
        {
            Debug.LogError("Error : StartParseTime Nothing");
            return;
        }
        DailyData loadData = SaveDataManager.Instance.LoadDailyPlayData();

        // 以下ロードしたデータを1行ずつ確認していき、すべての条件を満たしていればセット
        if (loadData != null)
        {
            // The days match when the saved string equals today's midnight DateTime formatted by
            // ToString, so both sides must be produced exactly as in CreateNewDailyData.
            if (loadData.dayStr.Equals(todayTime.Date.ToString())) // 日付が正しい
            {
                CDailyData = loadData;
            }
            else // アプリを閉じてから次の日になっていたらDailyPlayDataを生成してセットする
            {
                // The regenerated data replaces yesterday's in memory only; it is written out at
                // the next SaveData call, such as on pause, on quit or when a reward is claimed.
                CDailyData = CreateNewDailyData(todayTime);
            }
        }
        else // データが保存されていない
        {
            // With no save yet, the fresh data is written immediately.
            CDailyData = CreateNewDailyData(todayTime);
            SaveData();
        }

        // 日課達成タブにしるしを付けるか確認
        CheckOnBadgeNinmu();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }

    /// <summary>
    /// Going to the background saves the day; returning to the foreground reloads it, so a session
    /// that crosses midnight gets a new task list.
    /// </summary>
    void OnApplicationPause(Boolean pauseStatus)
    {
        if (pauseStatus) // アプリがバックグラウンドに
        {
            SaveData();
        }
        else // アプリがフォアグラウンドに
        {
            LoadData(DateTimeManager.Instance.StartParseTime);
        }
    }

    void Start()
    {
        // For a duplicate, only this component is destroyed; its GameObject stays in place.
        if (this != SingletonMonoBehaviour<DailyDataManager>.Instance)
        {
            Destroy(this);
            return;
        }
    }

    public void AddDailyPonponCount()
    {
        CDailyData.ponponCount++;
        CheckCompleteNinmuList(TypeOfNinmu.Ponpon);
    }

    /// <summary>
    /// addCoin is added as given. Like every counter method here, this ends in
    /// CheckCompleteNinmuList, which also refreshes the badge.
    /// </summary>
    public void AddDailyGetCoinCount(int addCoin)
    {
        CDailyData.getCoinCount += addCoin;
        CheckCompleteNinmuList(TypeOfNinmu.GetCoin);
    }

    public void AddDailyPlayKujiCount()
    {
        CDailyData.kujiCount++;
        CheckCompleteNinmuList(TypeOfNinmu.PlayKuji);
    }

    public void AddDailyFeverCount()
    {
        CDailyData.feverCount++;
        CheckCompleteNinmuList(TypeOfNinmu.Fever);
    }

    /// <summary>
    /// Twitter sharing bypasses CheckCompleteNinmuList, whose switch has no ShareTwitter case. Here
    /// the first unfinished ShareTwitter task gets one more count and is marked complete directly.
    /// A second call finds no unfinished entry and does nothing.
    /// </summary>
    public void AddDailyShareTwitterCount()
    {
        NinmuData checkNinmu = null;
        foreach (NinmuData ninmu in CDailyData.ninmuList)
        {
            if (ninmu.typeOfNinmu == TypeOfNinmu.ShareTwitter && !ninmu.didComplete)
            {
                checkNinmu = ninmu;
                break;
            }
        }
        if (checkNinmu == null) return;

        int index = CDailyData.ninmuList.IndexOf(checkNinmu);
        CDailyData.ninmuList[index].currentCount++;
        CDailyData.ninmuList[index].didComplete = true;

        CheckOnBadgeNinmu();
    }

    /// <summary>
    /// Finds the first task of the given type that is not yet complete; if there is none, it
    /// returns before touching the badge. The switch copies the day total instead of incrementing,
    /// so the task count mirrors the counter: for example, a ponponCount of 170 against a
    /// requiredCount of 170 completes the task. Types without a case keep their currentCount.
    /// </summary>
    public void CheckCompleteNinmuList(TypeOfNinmu aTypeOfNinmu)
    {
        NinmuData checkNinmu = null;
        foreach (NinmuData ninmu in CDailyData.ninmuList)
        {
            if (ninmu.typeOfNinmu == aTypeOfNinmu && !ninmu.didComplete)
            {
                checkNinmu = ninmu;
                break;
            }
        }
        if (checkNinmu == null) return;

        int index = CDailyData.ninmuList.IndexOf(checkNinmu);
        switch (aTypeOfNinmu)
        {
            case TypeOfNinmu.Ponpon:
                CDailyData.ninmuList[index].currentCount = CDailyData.ponponCount; break;
            case TypeOfNinmu.GetCoin:
                CDailyData.ninmuList[index].currentCount = CDailyData.getCoinCount; break;
            case TypeOfNinmu.PlayKuji:
                CDailyData.ninmuList[index].currentCount = CDailyData.kujiCount; break;
            case TypeOfNinmu.Fever:
                CDailyData.ninmuList[index].currentCount = CDailyData.feverCount; break;
        }
        if (CDailyData.ninmuList[index].currentCount >= checkNinmu.requiredCount)
        {
            CDailyData.ninmuList[index].didComplete = true;
        }
        CheckOnBadgeNinmu();
    }

    /// <summary>
    /// Claims the first task of the given type whose reward is unclaimed, testing only
    /// didGetReward, and saves at once so the claim survives an app kill. It returns difficulty
    /// times ConstManager.coinRatioForDifficulty, so a difficulty 10 task pays ten times the ratio,
    /// and it returns 0 when nothing is left to claim.
    /// </summary>
    public int GetNinmuReward(TypeOfNinmu aTypeOfNinmu)
    {
        NinmuData checkNinmu = null;
        foreach (NinmuData ninmu in CDailyData.ninmuList)
        {
            if (ninmu.typeOfNinmu == aTypeOfNinmu && !ninmu.didGetReward)
            {
                checkNinmu = ninmu;
                break;
            }
        }
        if (checkNinmu == null) return 0;

        int index = CDailyData.ninmuList.IndexOf(checkNinmu);
        CDailyData.ninmuList[index].didGetReward = true;
        CheckOnBadgeNinmu();
        SaveData();
        return (CDailyData.ninmuList[index].difficulty * ConstManager.coinRatioForDifficulty);
    }

    /// <summary>
    /// Scans the whole list on each call, so the flag clears once every completed task has been
    /// claimed.
    /// </summary>
    void CheckOnBadgeNinmu()
    {
        Boolean check = false;
        foreach (NinmuData ninmu in CDailyData.ninmuList)
        {
            if (ninmu.didComplete && !ninmu.didGetReward)
            {
                check = true;
                break;
            }
        }
        onBadgeNinmu = check;
    }

    /// <summary>
    /// Builds a day's data. Two fixed tasks come first, at positions 0 and 1, followed by four
    /// tasks that share the difficulties 4, 6, 10 and 20 in random order. Whatever the assignment,
    /// the four tasks' difficulties always sum to 40. Returns null when the start time is missing.
    /// </summary>
    public DailyData CreateNewDailyData(DateTime todayTime) // 今日のNinmuListを生成
    {
        // Day
        if (todayTime == DateTime.MinValue)
        {
            Debug.LogError("Error : StartParseTime Nothing");
            return null;
        }
        string dayStr = todayTime.Date.ToString();

        // NinmuList
        List<NinmuData> ninmuList = new List<NinmuData>();
        // DailyLogin（固定）
        NinmuData ninmu_DailyLogin = new NinmuData(TypeOfNinmu.DailyLogin, 1, 1, 20, true, false);
        ninmuList.Add(ninmu_DailyLogin);

        // ShareTwitter（固定）
        NinmuData ninmu_ShareTwitter = new NinmuData(TypeOfNinmu.ShareTwitter, 0, 1, 60, false, false);
        ninmuList.Add(ninmu_ShareTwitter);

        // 以下は日課をランダム選出
        // 選出されるから、一定の難易度を維持できる
        int[] difficultys = new int[] { 4, 6, 10, 20 };
        // The shuffle reorders this local array in place. Slot 0 goes to Ponpon, 1 to GetCoin, 2
        // to Kuji and 3 to Fever, and each required count is computed from the same slot as its
        // difficulty.
        int[] difficultysSuffle = ShuffleIntArray(difficultys);

        int ponponRequiredCount = CalcPonponRequiredCount(difficultysSuffle[0]);
        int getCoinRequiredCount = CalcGetCoinRequiredCount(difficultysSuffle[1]);
        int kujiRequiredCount = CalcKujiRequiredCount(difficultysSuffle[2]);
        int feverRequiredCount = CalcFeverRequiredCount(difficultysSuffle[3]);

        NinmuData ninmu_Ponpon = new NinmuData(TypeOfNinmu.Ponpon, 0, ponponRequiredCount, difficultysSuffle[0], false, false);
        NinmuData ninmu_GetCoin = new NinmuData(TypeOfNinmu.GetCoin, 0, getCoinRequiredCount, difficultysSuffle[1], false, false);
        NinmuData ninmu_PlayKuji = new NinmuData(TypeOfNinmu.PlayKuji, 0, kujiRequiredCount, difficultysSuffle[2], false, false);
        NinmuData ninmu_Fever = new NinmuData(TypeOfNinmu.Fever, 0, feverRequiredCount, difficultysSuffle[3], false, false);

        ninmuList.Add(ninmu_Ponpon);
        ninmuList.Add(ninmu_GetCoin);
        ninmuList.Add(ninmu_PlayKuji);
        ninmuList.Add(ninmu_Fever);

        // DailyDataクラスで集約
        DailyData assemblyDailyData = new DailyData(dayStr, 0, 0, 0, 0, ninmuList);

        return assemblyDailyData;
    }

    /// <summary>
    /// Fisher–Yates shuffle: each pass swaps the last unshuffled slot with a random slot at or
    /// below it; with length 4, i runs 4, 3, 2. The input array itself is reordered and then
    /// returned.
    /// </summary>
    int[] ShuffleIntArray(int[] ary) // 配列を与えたら、中身をランダムに入れ替えて返却
    {
        System.Random rnd = new System.Random();

        for (int i = ary.Length; i > 1; i--)
        {
            int j = rnd.Next(i);

            int tmp = ary[j];
            ary[j] = ary[i - 1];
            ary[i - 1] = tmp;
        }
        return ary;
    }

    /// <summary>
    /// The required pon count is 20000/30 times (level + 1.5 × trend ratio − 0.75), rounded up to a
    /// multiple of 10. With difficulty 6 (level 1.0) and no coins yet, 666.7 × 0.25 = 166.7, which
    /// becomes 170. At the trend maximum the factor is 1.75, giving 1166.7 and then 1170.
    /// </summary>
    int CalcPonponRequiredCount(int difficulty)
    {
        float baseCount = 20000.0f; // 20時間 = 20000ポンポン（75％程度）
        float progress = 30.0f; // 現在の進捗：1分間に30ポンポンの想定
        float level = 1.0f;
        // The lifetime coin total from GrossPlayDataManager scales every task's requirement. At
        // trendMax the ratio reaches 1, and larger totals keep raising it.
        float trend = GrossPlayDataManager.Instance.CGrossPlayData.gGetCoinCount; // 時代の値
        float trendMax = 7.5f * 100 * 10000; // 時代の最大値

        // レベルを決定
        if (difficulty == 4) // 大当りしなくてもいけるCount
        {
            level = 0.9f;
        }
        else if (difficulty == 6)
        {
            level = 1.0f;
        }
        else if (difficulty == 10)
        {
            level = 1.1f;
        }
        else // else if (difficulty == 20)　大当たりしないと難しいCount
        {
            level = 1.2f;
        }
        // 難易度等の数値を適用
        float requiredSecond = baseCount / progress * (level + 1.5f * (trend / trendMax) - 0.75f);
        // 10ポンポンを切り上げ
        int requiredCount = (int)Math.Ceiling(requiredSecond / 10) * 10;

        return requiredCount;
    }

    /// <summary>
    /// Uses the same formula on a coin base of 7500000/30 = 250000, rounded down to a multiple of
    /// 1000. Difficulty 4 with no lifetime coins gives 250000 × 0.15 = 37500, stored as 37000.
    /// </summary>
    int CalcGetCoinRequiredCount(int difficulty)
    {
        float baseCount = 7.5f * 100 * 10000;
        float progress = 30.0f;
        float level = 1.0f;
        float trend = GrossPlayDataManager.Instance.CGrossPlayData.gGetCoinCount; // 時代の値
        float trendMax = 7.5f * 100 * 10000; // 時代の最大値

        if (difficulty == 4) // 大当りしなくてもいけるCount
        {
            level = 0.9f;
        }
        else if (difficulty == 6)
        {
            level = 0.95f;
        }
        else if (difficulty == 10)
        {
            level = 1.0f;
        }
        else // else if (difficulty == 20)　大当たりしないと難しいCount
        {
            level = 1.1f;
        }
        float requiredCoin = baseCount / progress * (level + 1.5f * (trend / trendMax) - 0.75f);
        int requiredCount = (int)Math.Floor(requiredCoin / 1000) * 1000;

        return requiredCount;
    }

    /// <summary>
    /// Offsets the count by the lifetime coin ratio: below 0.25 gives −2, from 0.25 up to 0.5 gives
    /// −1, from 0.5 to 0.75 inclusive gives 0, and above 0.75 gives +1. At a ratio of 0.1,
    /// difficulty 20 needs 6 − 2 = 4 plays and difficulty 4 needs 1.
    /// </summary>
    int CalcKujiRequiredCount(int difficulty)
    {
        int baseCount = 0;
        float trend = GrossPlayDataManager.Instance.CGrossPlayData.gGetCoinCount; // 時代の値
        float trendMax = 7.5f * 100 * 10000; // 時代の最大値
        if (trend / trendMax < 0.25f)
            baseCount = -2;
        else if (trend / trendMax >= 0.25f && trend / trendMax < 0.5f)
            baseCount = -1;
        else if (trend / trendMax > 0.75f)
            baseCount = +1;

        if (difficulty == 4) // 大当りしなくても行けるCount
        {
            return 3 + baseCount;
        }
        else if (difficulty == 6)
        {
            return 4 + baseCount;
        }
        else if (difficulty == 10)
        {
            return 5 + baseCount;
        }
        else // else if (difficulty == 20)　大当たりしないと難しいCount
        {
            return 6 + baseCount;
        }
    }

    /// <summary>
    /// The offset is −1 below a ratio of 0.33, +1 above 0.66 and 0 in between, so difficulty 4 at a
    /// low ratio needs only 1.
    /// </summary>
    int CalcFeverRequiredCount(int difficulty) // 確率100回の想定
    {
        int baseCount = 0;
        float trend = GrossPlayDataManager.Instance.CGrossPlayData.gGetCoinCount; // 時代の値
        float trendMax = 7.5f * 100 * 10000; // 時代の最大値
        if (trend / trendMax < 0.33f)
            baseCount = -1;
        else if (trend / trendMax > 0.66f)
            baseCount = +1;

        if (difficulty == 4) // 大当りしなくてもいけるCount
        {
            return 2 + baseCount;
        }
        else if (difficulty == 6)
        {
            return 3 + baseCount;
        }
        else if (difficulty == 10)
        {
            return 4 + baseCount;
        }
        else // else if (difficulty == 20)　大当たりしないと難しいCount
        {
            return 5 + baseCount;
        }
    }

    /// <summary>
    /// Prints the day counters and each task's progress to the Unity console. It reads through
    /// CDailyData, so calling it can trigger a load.
    /// </summary>
    void TestLog()
    {
        Debug.Log("Day = " + CDailyData.dayStr + "/NinmuListCount = " + CDailyData.ninmuList.Count + "/PonponCount = " + CDailyData.ponponCount + "/GetCoinCount = " + CDailyData.getCoinCount + "/KujiCount = " + CDailyData.kujiCount + "/FeverCount = " + CDailyData.feverCount);
        foreach (NinmuData ninmu in CDailyData.ninmuList)
        {
            Debug.Log(ninmu.typeOfNinmu + " / currentCount = " + ninmu.currentCount + " / requiredCount = " + ninmu.requiredCount + " / difficulty = " + ninmu.difficulty);
        }
    }
}
