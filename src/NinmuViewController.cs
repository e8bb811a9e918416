/*
 * Shows a two-tab task window. One tab lists DailyDataManager's task list (isNikka true), and the
 * other lists NinmuDataManager's primary list. Show fills each tab's content with NinmuRow
 * instances once, and Hide destroys them so the next Show rebuilds from current data. Each row's
 * button goes to DidPushAchivementGetButtonInRow, which either handles share and review tasks or
 * claims the reward from the matching manager, spawning coins for coin rewards.
 * DidPushBtnWithIndex switches tabs by reordering siblings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NinmuViewController : MonoBehaviour
{
    /// <summary>
    /// Holds the tab last chosen by DidPushBtnWithIndex: 0 for the isNikka tab, 1 for the other.
    /// </summary>
    private int selectedIndex;
    [SerializeField] private TabButton tBtnNikka;
    [SerializeField] private TabButton tBtnSyuyo;
    [SerializeField] private GameObject ninmuRowPrefab;
    [SerializeField] private GameObject tBtnClose;
    [SerializeField] private GameObject scrollNikka;
    [SerializeField] private GameObject scrollSyuyo;
    [SerializeField] private GameObject nikkaContent;
    [SerializeField] private GameObject syuyoContent;

	void Start ()
    {
        ;
    }

    public void Show()
    {

        //コンテンツに任務の行を追加(毎回じゃなくて最初一回だけだ)
		CreateNinmuRows(DailyDataManager.Instance.CDailyData.ninmuList, nikkaContent, true);
		CreateNinmuRows(NinmuDataManager.Instance.PrimaryNinmuList, syuyoContent, false);
        this.gameObject.SetActive(true);
        // Rows are built before activation, and tab 0 is selected last, which also plays the tap
        // sound.
        DidPushBtnWithIndex(0);
	}

    public void Hide()
    {
        // Destroy is deferred to the end of the frame, so a Show in the same frame would still
        // find the old children and skip rebuilding.
        DeleteNinmuRowsInContent();
        this.gameObject.SetActive(false);
    }

    private void CreateNinmuRows(List<NinmuData> ninmuList, GameObject content, bool isNikka)
    {
        // Skips building when rows already exist, so repeated Show calls without Hide do not
        // duplicate rows.
        if(content.transform.childCount > 0)
        {
            return;
        }

        if(!isNikka)
        {
            // The primary list is grouped by didComplete only; rewarded tasks are filtered out
            // later, row by row.
            List<NinmuData> completeNinmuList = new List<NinmuData>();
            List<NinmuData> incompleteNinmuList = new List<NinmuData>();

            //完了した任務としていない任務に分ける
            foreach(NinmuData ninmuData in ninmuList)
            {
                if(ninmuData.didComplete)
                {
                    completeNinmuList.Add(ninmuData);
                }
                else
                {
                    incompleteNinmuList.Add(ninmuData);
                }
            }

            //それぞれを任務のタイプ順に並び替える
            incompleteNinmuList.Sort( (NinmuData a, NinmuData b) => { return a.typeOfNinmu - b.typeOfNinmu; } );
            // Subtracting enum values gives an int comparison, so each group is in ascending
            // typeOfNinmu order.
            completeNinmuList.Sort( (NinmuData a, NinmuData b) => { return a.typeOfNinmu - b.typeOfNinmu; } );

            //終わっていない任務リストの先頭から終わった任務リストを挿入する形に結合する
            foreach(NinmuData ninmu in completeNinmuList)
            {
                // Inserting each at index 0 reverses the completed group. The final order is
                // completed tasks by descending type, then unfinished ones by ascending type; for
                // example, completed 1 and 4 with unfinished 2 and 3 give 4, 1, 2, 3.
                incompleteNinmuList.Insert(0, ninmu);
            }

            //コンテンツに任務の行を追加
            foreach(NinmuData ninmuData in incompleteNinmuList)
            {
                // Primary tasks whose reward was already taken get no row at all, unlike on the
                // daily tab.
                if(ninmuData.didGetReward) {continue;}

                GameObject ninmuRowObj = Instantiate(ninmuRowPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                ninmuRowObj.transform.SetParent(content.transform, false);

                NinmuRow ninmuRow = ninmuRowObj.GetComponent<NinmuRow>();
                ninmuRow.ninmuData = ninmuData;
                ninmuRow.isNikka = isNikka;

                ninmuRow.ninmuTitle.text = DataCreateManager.Instance.NinmuTitleString(ninmuData.typeOfNinmu, ninmuData.requiredCount, isNikka);

                // Display completion comes from the counts, not from didComplete, which only
                // decided grouping.
                bool isComplete = (ninmuData.currentCount >= ninmuData.requiredCount);

                //任務が終わっていなかったら
                ninmuRow.progressText.gameObject.SetActive(!isComplete);
                ninmuRow.progressSlider.gameObject.SetActive(!isComplete);
                ninmuRow.getButton.gameObject.SetActive(isComplete);

                if(!isComplete)
                {
                    ninmuRow.progressText.text = "達成度：" + ninmuData.currentCount.ToString() + "/" + ninmuData.requiredCount.ToString();
                    // For example, 3 of 5 gives a slider value of 0.6.
                    ninmuRow.progressSlider.value = (float)ninmuData.currentCount / (float)ninmuData.requiredCount;

                    //シェアする、もしくはレビューするの任務なら
                    if((ninmuData.typeOfNinmu == TypeOfNinmu.ShareTwitter) || (ninmuData.typeOfNinmu == TypeOfNinmu.Review))
                    {
                        // Unfinished share and review tasks show a labelled button instead of
                        // progress, so the button starts the action rather than claiming a reward.
                        ninmuRow.progressText.gameObject.SetActive(false);
                        ninmuRow.progressSlider.gameObject.SetActive(false);
                        ninmuRow.getButton.gameObject.SetActive(true);
                        ninmuRow.buttonText.text = (ninmuData.typeOfNinmu == TypeOfNinmu.ShareTwitter) ? "シェアする" : "レビューする";
                    }
                }

                // The coin reward scales linearly; difficulty 2 gives twice
                // coinRatioForDifficulty.
                int amount = ninmuData.difficulty * ConstManager.coinRatioForDifficulty;
                ninmuRow.amountText.text = DataCreateManager.Instance.CoinHoboString(amount);

                // Rows are destroyed rather than reused, so each row is subscribed only once.
                ninmuRow.onDidPushAchivementGetButton += DidPushAchivementGetButtonInRow;

                //報酬が大福以外だった場合


                if(IsRewardEqualChainCharacter(ninmuData.typeOfNinmu)
                    && DataCreateManager.Instance.GetRewardForCompCharacter(ninmuData.typeOfNinmu) != TypeOfCharacter.NoCharacter)
                {
                    // For chain-character rewards that resolve to a real character, the amount
                    // text is hidden and the symbol image is resized against its anchors and given
                    // that character's chain sprite.
                    ninmuRow.amountText.enabled = false;
                    ninmuRow.symbolImage.rectTransform.offsetMin = new Vector2(-10, -10);
                    ninmuRow.symbolImage.rectTransform.offsetMax = new Vector2(10, -20);

                    ninmuRow.symbolImage.sprite = DataCreateManager.Instance.GetCharacterChainImage(DataCreateManager.Instance.GetRewardForCompCharacter(ninmuData.typeOfNinmu));
                }
            }
        }
        else
        {
            List<NinmuData> completeNinmuList = new List<NinmuData>();
            List<NinmuData> incompleteNinmuList = new List<NinmuData>();
            // The daily list uses three groups, so rewarded tasks stay visible and are placed
            // last.
            List<NinmuData> rewardedNinmuList = new List<NinmuData>();

            //完了していないものが終わっているかそうでないかで分ける
            foreach(NinmuData ninmuData in ninmuList)
            {
                if(ninmuData.didGetReward)
                {
                    rewardedNinmuList.Add(ninmuData);
                }
                else
                {
                    if(ninmuData.didComplete)
                    {
                        completeNinmuList.Add(ninmuData);
                    }
                    else
                    {
                        incompleteNinmuList.Add(ninmuData);
                    }
                }
            }

            //それぞれを任務のタイプ順に並び替える
            incompleteNinmuList.Sort( (NinmuData a, NinmuData b) => { return a.typeOfNinmu - b.typeOfNinmu; } );
            completeNinmuList.Sort( (NinmuData a, NinmuData b) => { return a.typeOfNinmu - b.typeOfNinmu; } );
            rewardedNinmuList.Sort( (NinmuData a, NinmuData b) => { return a.typeOfNinmu - b.typeOfNinmu; } );

            //終わっていない任務リストの先頭から終わった任務リストを挿入する形に結合する
            foreach(NinmuData ninmu in completeNinmuList)
            {
                // As on the primary tab, completed tasks come first in descending type order.
                // Unfinished tasks follow in ascending order, then rewarded tasks in ascending
                // order.
                incompleteNinmuList.Insert(0, ninmu);
            }

            //rewardedNinmuListを末尾に足して、ninmuListを完成させる
            foreach(NinmuData ninmu in rewardedNinmuList)
            {
                incompleteNinmuList.Add(ninmu);
            }

            //完成した任務リストを回して、行を作る
            foreach(NinmuData ninmuData in incompleteNinmuList)
            {
                GameObject ninmuRowObj = Instantiate(ninmuRowPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                ninmuRowObj.transform.SetParent(content.transform, false);

                NinmuRow ninmuRow = ninmuRowObj.GetComponent<NinmuRow>();
                ninmuRow.ninmuData = ninmuData;
                ninmuRow.isNikka = isNikka;

                ninmuRow.ninmuTitle.text = DataCreateManager.Instance.NinmuTitleString(ninmuData.typeOfNinmu, ninmuData.requiredCount, isNikka);

                // Daily rows never swap in a character sprite, even for chain-character task
                // types.
                if(!ninmuData.didGetReward)
                {
                    bool isComplete = (ninmuData.currentCount >= ninmuData.requiredCount);

                    ninmuRow.progressText.gameObject.SetActive(!isComplete);
                    ninmuRow.progressSlider.gameObject.SetActive(!isComplete);
                    ninmuRow.getButton.gameObject.SetActive(isComplete);

                    if(!isComplete)
                    {
                        ninmuRow.progressText.text = "達成度：" + ninmuData.currentCount.ToString() + "/" + ninmuData.requiredCount.ToString();
                        ninmuRow.progressSlider.value = (float)ninmuData.currentCount / (float)ninmuData.requiredCount;

                        if((ninmuData.typeOfNinmu == TypeOfNinmu.ShareTwitter) || (ninmuData.typeOfNinmu == TypeOfNinmu.Review))
                        {
                            ninmuRow.progressText.gameObject.SetActive(false);
                            ninmuRow.progressSlider.gameObject.SetActive(false);
                            ninmuRow.getButton.gameObject.SetActive(true);
                            ninmuRow.buttonText.text = (ninmuData.typeOfNinmu == TypeOfNinmu.ShareTwitter) ? "シェアする" : "レビューする";
                        }
                    }

                    int amount = ninmuData.difficulty * ConstManager.coinRatioForDifficulty;
                    ninmuRow.amountText.text = DataCreateManager.Instance.CoinHoboString(amount);
                }
                else
                {
                    // Rewarded rows show progress, amount, symbol and sumiImage with the get
                    // button hidden, so they cannot be claimed again from here.
                    ninmuRow.progressText.gameObject.SetActive(true);
                    ninmuRow.progressSlider.gameObject.SetActive(true);
                    ninmuRow.getButton.gameObject.SetActive(false);
                    ninmuRow.amountText.gameObject.SetActive(true);
                    ninmuRow.symbolImage.gameObject.SetActive(true);
                    ninmuRow.sumiImage.gameObject.SetActive(true);

                    ninmuRow.progressText.text = "達成度：" + ninmuData.currentCount.ToString() + "/" + ninmuData.requiredCount.ToString();
                    ninmuRow.progressSlider.value = (float)ninmuData.currentCount / (float)ninmuData.requiredCount;

                    int amount = ninmuData.difficulty * ConstManager.coinRatioForDifficulty;
                    ninmuRow.amountText.text = DataCreateManager.Instance.CoinHoboString(amount);
                }

                ninmuRow.onDidPushAchivementGetButton += DidPushAchivementGetButtonInRow;
            }
        }
    }

    private void DidPushAchivementGetButtonInRow(NinmuData data, bool isNikka)
    {
        // Only unfinished share and review tasks take this branch; once didComplete is set, the
        // button claims the reward like any other task.
        if( (data.typeOfNinmu == TypeOfNinmu.ShareTwitter && !data.didComplete)
            || (data.typeOfNinmu == TypeOfNinmu.Review && !data.didComplete) )
        {
            if(data.typeOfNinmu == TypeOfNinmu.ShareTwitter)
            {
                AdditionalUIManager.Instance.HideAdditionalUI();
                AdditionalUIManager.Instance.ShowAdditionalUIWithType(TypeOfAdditionalUI.KatanaCho);
            }
            else if(data.typeOfNinmu == TypeOfNinmu.Review)
            {
                string storeURL = string.Empty;
                // Only Android and iPhone get a store URL; on other platforms the string stays
                // empty and the window just closes.
                if(Application.platform == RuntimePlatform.Android)
                {
                    storeURL = ConstManager.androidStoreURL;
                }
                else if(Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    storeURL = ConstManager.appStoreURL;
                }

                if(storeURL.Length > 0)
                {
                    AdditionalUIManager.Instance.HideAdditionalUI();
                    // The review count is recorded when the store page is opened.
                    NinmuDataManager.Instance.AddPrimaryReviewCount(data.typeOfNinmu);
                    Application.OpenURL(storeURL);
                }
                else
                {
                    AdditionalUIManager.Instance.HideAdditionalUI();
                }
            }
        }
        else
        {
            if(isNikka)
            {
                // Chain-character rewards are only marked as taken through GetNinmuReward, and its
                // return value is not used.
                if(IsRewardEqualChainCharacter(data.typeOfNinmu))
                {
                    //デイリー任務について残りの情報を実行したことをマーキングする
                    DailyDataManager.Instance.GetNinmuReward(data.typeOfNinmu);
                    AdditionalUIManager.Instance.HideAdditionalUI();
                }
                else
                {
                    //デイリー任務について残りの情報を実行したことをマーキングする
                    int amount = DailyDataManager.Instance.GetNinmuReward(data.typeOfNinmu);

                    // A zero amount spawns no coins and leaves the window open.
                    if(amount > 0)
                    {
                        // Coins spawn at (0, 800), and the task's difficulty is passed along.
                        CoinSystemManager.Instance.GenerateCoin(amount, data.difficulty, new Vector2(0, 800), true);
                        AdditionalUIManager.Instance.HideAdditionalUI();
                    }
                }
            }
            else
            {
                if(IsRewardEqualChainCharacter(data.typeOfNinmu))
                {
                    //概要任務について残りの情報を実行したことをマーキングする
                    NinmuDataManager.Instance.GetNinmuReward(data.typeOfNinmu);
                    AdditionalUIManager.Instance.HideAdditionalUI();
                }
                else
                {
                    int amount = NinmuDataManager.Instance.GetNinmuReward(data.typeOfNinmu);

                    if(amount > 0)
                    {
                        CoinSystemManager.Instance.GenerateCoin(amount, data.difficulty, new Vector2(0, 800), true);
                        AdditionalUIManager.Instance.HideAdditionalUI();
                    }
                }
            }
        }
    }

    //報酬が大福以外なのかチェックする
    private bool IsRewardEqualChainCharacter(TypeOfNinmu ninmuType)
    {
           // Both ranges are inclusive, 300 through 319 and 365 through 374, 30 values in all; for
           // example, 305 returns true and 320 returns false.
           if( ((int)ninmuType >= 300 && (int)ninmuType <= 319) || ((int)ninmuType >= 365 && (int)ninmuType <= 374) )
           {
               return true;
           }
           return false;
    }
    
    private void DeleteNinmuRowsInContent()
    {
        // Because Destroy is deferred, children stay in place during the loop, so the index walk
        // reaches each one.
        for(int i = 0; i < nikkaContent.transform.childCount; i++)
        {
            Destroy(nikkaContent.transform.GetChild(i).gameObject);
        }

        for(int i = 0; i < syuyoContent.transform.childCount; i++)
        {
            Destroy(syuyoContent.transform.GetChild(i).gameObject);
        }
    }

    //ボタンタッチを処理する
    public void DidPushBtnNikka()
    {
        DidPushBtnWithIndex(0);
    }
    public void DidPushBtnSyuyo()
    {
        DidPushBtnWithIndex(1);
    }
    public void DidPushCloseButton()
    {
        SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
        AdditionalUIManager.Instance.HideAdditionalUI();
    }

    public void DidPushBtnWithIndex(int index)
    {
        // Indexes other than 0 and 1 play the tap sound but change nothing.
        SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);

        //押されたボタンのレイヤーを上にして色を変え、もう片方を下にする
        if(index == 0)
        {
            selectedIndex = index;
            tBtnNikka.DidPushTabButton(true);
            tBtnSyuyo.DidPushTabButton(false);
            // Later siblings draw on top in Unity UI, and these calls apply in sequence among one
            // parent's children. The chosen tab's scroll view is given the higher index of the
            // two, and the close button the highest.
            tBtnNikka.transform.SetSiblingIndex(0);
            tBtnSyuyo.transform.SetSiblingIndex(3);
            tBtnClose.transform.SetSiblingIndex(4);
            scrollNikka.transform.SetSiblingIndex(2);
            scrollSyuyo.transform.SetSiblingIndex(1);
        }
        else if(index == 1)
        {
            selectedIndex = index;
            tBtnNikka.DidPushTabButton(false);
            tBtnSyuyo.DidPushTabButton(true);
            tBtnNikka.transform.SetSiblingIndex(3);
            tBtnSyuyo.transform.SetSiblingIndex(0);
            tBtnClose.transform.SetSiblingIndex(4);
            scrollNikka.transform.SetSiblingIndex(1);
            scrollSyuyo.transform.SetSiblingIndex(2);
        }
    }
}
