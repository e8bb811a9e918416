/*
 * Drives the start-up loading screen: it runs five load steps one after another, animates a "Now
 * Loading" label, and moves to the Top scene once all five are done. Start hooks completion
 * callbacks on the manager singletons and starts the label timer. Each frame, Update counts
 * finished steps, starts any step whose predecessor is flagged complete, and shows an alert if a
 * server check reported anything but success. Two bool arrays indexed by TypeOfLoadData record
 * which steps have started and which have finished, so each step is started only once.
 */
using UnityEngine;

using UnityEngine.UI;

public class DataLoadControl : MonoBehaviour{

    #region properties

    public Text nowLoading;
    public Text loadDescription;
    /// <summary>
    /// Cycles from 0 to 3 and sets how many dots follow the label.
    /// </summary>
    int nowloadingIndex = 0;

    //App起動データ、DailyData、短歌リストのロード、


    //ロードしはじめてたら True
    bool[] dataLoadStartChecker;

    //ロードぜんぶ終わって、DataCreateManager.SetUpで(Load繋がり）true
    bool[] dataLoadCompleteChecker;

    public GameObject onlineAlertPrefab;

    /// <summary>
    /// The alert on screen, if any; while it is set, ShowErrorAlert makes no new one.
    /// </summary>
    GameObject onlineAlert = null;


    /// <summary>
    /// Set once the scene change is scheduled, so Update does not schedule it again.
    /// </summary>
    bool onLoadLevel;


    /// <summary>
    /// Stays None while loading goes well; any other value set by a callback makes Update show the
    /// alert.
    /// </summary>
    TypeOfOnlineCheckResult onlineCheckResult;

    

    #endregion properties

    void Start()
    {
        // One slot per load step, indexed by casting TypeOfLoadData, so the step values used here
        // must stay within 0 to 4.
        dataLoadStartChecker = new bool[5];
        dataLoadCompleteChecker = new bool[5];

        ParseManager.Instance.onDidLoadAppStartData += (TypeOfOnlineCheckResult result)=>
        {

            UnityEngine.Debug.Log("onDidCompleteLoadAppStartDataHandler");

            if(result == TypeOfOnlineCheckResult.Success)
            {
                // Marking this step done lets Update start the SaveUserData step on its next run.
                DidCompleteLoadDataType(TypeOfLoadData.AppStartData);
            }
            else if(result == TypeOfOnlineCheckResult.NewVersion)
            {
                //こいつだけエラーじゃなくて、New Version でだすー
                ConstManager.appStoreURL = ParseManager.Instance.pAppStoreURL;
                ConstManager.androidStoreURL = ParseManager.Instance.pAndoridStoreURL;
                ConstManager.bannerSSP = ParseManager.Instance.pBannerSSP;
                ConstManager.movieSSP = ParseManager.Instance.pMovieSSP;
                ConstManager.interstitialSSP = ParseManager.Instance.pInterstitialSSP;
                ConstManager.adFreqOnCleanAll = ParseManager.Instance.pAdFreqOnCleanAll;
                ConstManager.adFreqAfterKuji = ParseManager.Instance.pAdFreqAfterKuji;

                // The store links and ad settings are copied first so the alert's OK button can
                // open the store; the step is never marked done, so the chain stops and the
                // new-version alert shows.
                onlineCheckResult = result;
            }
            else
            {
                // Any other result, Error included, is kept for the alert and also halts the
                // chain.
                onlineCheckResult = result;
            }
        
        };

        ParseManager.Instance.onDidSaveUserData += (TypeOfOnlineCheckResult result) => {

            UnityEngine.Debug.Log("onDidSaveUserData");

            if (result == TypeOfOnlineCheckResult.Success)
            {
                DidCompleteLoadDataType(TypeOfLoadData.SaveUserData);
            }
            else
            {
                // A failed save halts the chain the same way.
                onlineCheckResult = result;
            }

        };

        CharaWordsListManager.Instance.onDidLoadCharacterWordsDataHandler += () =>
        {

            UnityEngine.Debug.Log("onDidLoadCharacterWordsDataHandler");
            //ここは必ずOnline状態で通過！
            DidCompleteLoadDataType(TypeOfLoadData.CharacterWordsListLoad);
        };

        DateTimeManager.Instance.onDidCompleteLoadTimeStampHandler += () =>
        {

            UnityEngine.Debug.Log("onDidCompleteLoadTimeStampHandler");

            // TimeStamp is the fifth and last step; it finishes here, not where it is started.
            DidCompleteLoadDataType(TypeOfLoadData.TimeStamp);
        };

        // Refreshes the label every half second, first after half a second.
        InvokeRepeating("NowLoadingUpdate", 0.5f, 0.5f);
    }

    void DidStartLoadDataType(TypeOfLoadData aType)
    {
        dataLoadStartChecker[(int)aType] = true;
    }

    void DidCompleteLoadDataType(TypeOfLoadData aType)
    {
        dataLoadCompleteChecker[(int)aType] = true;
    }

    void DidLoadAllData()
    {
        FadeManager.Instance.LoadLevel("Top", 0.5f);

    }

    void NowLoadingUpdate()
    {
        nowloadingIndex++;
        // Trace: 1, 2, 3, then back to 0, giving zero to three dots.
        if(nowloadingIndex == 4)
        {
            nowloadingIndex = 0;
        }

        string loadStr = "Now Loading";
        for(int i=0;i<nowloadingIndex;i++)
        {
            loadStr += ".";
        }
            
        nowLoading.text = loadStr;
    }

    void Update()
    {
        int loadCnt = 0;
        foreach(bool eachBool in dataLoadCompleteChecker)
        {
            if(eachBool)
            {
                loadCnt++;
            }
        }

        if(loadDescription)
        {
            // Shows finished steps out of five, e.g. [2/5]; the float 5.0f prints as 5.
            loadDescription.text = "[" + loadCnt.ToString() + "/" + (5.0f).ToString() + "]";
        }

        // The first frame starts the chain; each later step starts only once its predecessor's
        // complete flag is set, and its start flag keeps it from starting twice.
        if(!dataLoadStartChecker[(int)TypeOfLoadData.AppStartData])
        {
            DidStartLoadDataType(TypeOfLoadData.AppStartData);
            ParseManager.Instance.LoadAppStartData();
        }

        //Offlineでもはいるから分岐を別にする
        if(dataLoadCompleteChecker[(int)TypeOfLoadData.AppStartData])
        {

            if(!dataLoadStartChecker[(int)TypeOfLoadData.SaveUserData])
            {
                // Copies the store links and ad settings read with the start data into
                // ConstManager before saving user data.
                DidStartLoadDataType(TypeOfLoadData.SaveUserData);

                //リファレンス入れちゃう
                ConstManager.appStoreURL = ParseManager.Instance.pAppStoreURL;
                ConstManager.androidStoreURL = ParseManager.Instance.pAndoridStoreURL;
                ConstManager.bannerSSP = ParseManager.Instance.pBannerSSP;
                ConstManager.movieSSP = ParseManager.Instance.pMovieSSP;
                ConstManager.interstitialSSP = ParseManager.Instance.pInterstitialSSP;
                ConstManager.adFreqOnCleanAll = ParseManager.Instance.pAdFreqOnCleanAll;
                ConstManager.adFreqAfterKuji = ParseManager.Instance.pAdFreqAfterKuji;

                ParseManager.Instance.SaveUserData();
            }
        }

        if(dataLoadCompleteChecker[(int)TypeOfLoadData.SaveUserData])
        {
            if(!dataLoadStartChecker[(int)TypeOfLoadData.CharacterWordsListLoad])
            {
                DidStartLoadDataType(TypeOfLoadData.CharacterWordsListLoad);
                // The version and max count come from the start data loaded in the first step.
                CharaWordsListManager.Instance.LoadDataWithVersion(ParseManager.Instance.wordsListVersion, ParseManager.Instance.wordsListMaxCount);
            }
        }

        if(dataLoadCompleteChecker[(int)TypeOfLoadData.CharacterWordsListLoad])
        {
            if (!dataLoadStartChecker[(int)TypeOfLoadData.CharacterWordsListSaveData])
            {
                DidStartLoadDataType(TypeOfLoadData.CharacterWordsListSaveData);
                CharaWordsListManager.Instance.SaveData();
                // SaveData is called directly, so this step is marked complete at once and the
                // TimeStamp step starts in the same frame.
                DidCompleteLoadDataType(TypeOfLoadData.CharacterWordsListSaveData);
            }
        }

        if(dataLoadCompleteChecker[(int)TypeOfLoadData.CharacterWordsListSaveData])
        {
            if(!dataLoadStartChecker[(int)TypeOfLoadData.TimeStamp])
            {
                DidStartLoadDataType(TypeOfLoadData.TimeStamp);

                // StartParseTime is set from the start data before the daily data load, which
                // takes it as input; the NinmuDataManager load starts in the same step.
                DateTimeManager.Instance.StartParseTime = ParseManager.Instance.updateTime;
                DailyDataManager.Instance.LoadData(DateTimeManager.Instance.StartParseTime);

                NinmuDataManager.Instance.LoadData();
            }
        }

        // Checked every frame; ShowErrorAlert returns early once an alert exists, so only one is
        // made.
        if(onlineCheckResult != TypeOfOnlineCheckResult.None)
        {
            ShowErrorAlert(onlineCheckResult);
        }


        //全部のデータ。Charaと文章、Nin, DailyDataがよみこまれてるか どうか
        if (loadCnt == 5 && !onLoadLevel)
        {
            // loadCnt reaches 5 only when every step is flagged; onLoadLevel stops the half-second
            // Invoke from being queued again on later frames.
            onLoadLevel = true;
            Invoke("DidLoadAllData", 0.5f);
        }
    }

    void ShowErrorAlert(TypeOfOnlineCheckResult result)
    {
        // Skips when an alert is already showing, no prefab is set, or there is nothing to report.
        if (onlineAlert != null || onlineAlertPrefab == null || result == TypeOfOnlineCheckResult.None)
        {
            return;
        }

        onlineAlert = (GameObject)Instantiate(onlineAlertPrefab, new Vector3(0, -200, 0), Quaternion.identity);

        // Parented with worldPositionStays false under the progress text's parent, so its local
        // position becomes (0, -200, 0) in that canvas.
        onlineAlert.transform.SetParent(loadDescription.transform.parent, false);

        OnlineCheckAlert alert = onlineAlert.GetComponent<OnlineCheckAlert>();

        // After an error the OK button reloads StartLoad; for any other result it opens the iOS or
        // Android store page when that URL is non-empty, and reloads StartLoad otherwise.
        alert.okButton.onClick.AddListener(() =>
        {
            if (result == TypeOfOnlineCheckResult.Error)
            {
                UnityEngine.Application.LoadLevel("StartLoad");
            }
            else
            {
                //ストア飛ばす
                if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                {

                    if (ConstManager.appStoreURL.Length > 0)
                    {
                        UnityEngine.Application.OpenURL(ConstManager.appStoreURL);
                    }
                    else
                    {
                        UnityEngine.Application.LoadLevel("StartLoad");
                    }

                }
                else if (UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    if (ConstManager.androidStoreURL.Length > 0)
                    {
                        UnityEngine.Application.OpenURL(ConstManager.androidStoreURL);
                    }
                    else
                    {
                        UnityEngine.Application.LoadLevel("StartLoad");
                    }

                }
                else
                {
                    UnityEngine.Application.LoadLevel("StartLoad");
                }


            }


        });

        // Error shows the connection text; every other result shows the new-version text.
        if (result == TypeOfOnlineCheckResult.Error)
        {
            alert.errorOnlineText.gameObject.SetActive(true);
            alert.newVersionText.gameObject.SetActive(false);
        }
        else
        {
            alert.errorOnlineText.gameObject.SetActive(false);
            alert.newVersionText.gameObject.SetActive(true);

        }
    }
}
