/*
 * CoinData wraps the player's coin balance. CoinSystemManager owns it: it loads the balance on
 * Start and on resume, saves it on pause and quit, displays it, spawns coins that share a payout,
 * and routes taps or GatherAllCoin to the coins' gathering. Coins report back through
 * ChangeHaveCoin when they reach the symbol, which updates the balance and statistics and pulses
 * the symbol.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CoinData
{
    public int currentCoin;

    public CoinData(int aCurrentCoin)
    {
        this.currentCoin = aCurrentCoin;
    }
}

public class CoinSystemManager : SingletonMonoBehaviour<CoinSystemManager> {

    public GameObject coinPrefab;

    private AudioSource audioSource;

    public Image haveCoinSymbol;
    public Text haveCoinText;
    public Image coinSymbol;

    public CoinData coinData;

    #region セーブ&ロード

    public void SaveData(){

        if (coinData != null) {
            SingletonMonoBehaviour<SaveDataManager>.Instance.SaveCoinData(coinData);
        }
    }

    public void LoadData() {

        CoinData aCoinData = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadCoinData();

        if (aCoinData != null) {
            coinData = aCoinData;
        } else {
            // With no saved data the balance starts at 50000.
            coinData = new CoinData(50000);
        }
    }

    void OnApplicationQuit(){
        SaveData();
    }
    void OnApplicationPause(bool pauseStatus){
        if (pauseStatus) {
            SaveData();
        } else {
            // Resuming reloads from storage, replacing the in-memory balance with what was saved
            // on pause.
            LoadData();
        }
    }
    #endregion

    void Start()
    {
        // A duplicate manager removes this component and stops here.
        if (this != SingletonMonoBehaviour<CoinSystemManager>.Instance) {
            Destroy(this);
            return;
        }

        audioSource = gameObject.GetComponent<AudioSource>();

        LoadData();

        haveCoinText.text = SingletonMonoBehaviour<DataCreateManager>.Instance.CoinHoboString(coinData.currentCoin);
    }

    void Update()
    {
        if (SingletonMonoBehaviour<AdditionalUIManager>.Instance.displayAdditionalUI == false) {
            // This runs every frame the button or a finger is held, so dragging across coins
            // gathers each one touched. Nothing happens while additional UI is shown.
            if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
                
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                    Touch touch = Input.GetTouch(0);
                    OnGetInput(touch.position);
                } else {
                    OnGetInput(Input.mousePosition);
                }
            }
        }
    }

    private void OnGetInput(Vector2 inputPos)
    {
        Vector3 inputPosTo3D = Camera.main.ScreenToWorldPoint(inputPos);
        // The input point is converted to world space and tested against 2D colliders; only
        // objects tagged COIN react.
        Collider2D hitTarget = Physics2D.OverlapPoint((Vector2)inputPosTo3D);

        if (hitTarget == null) {
            return;
        }

        if (hitTarget.transform.gameObject.tag.Equals("COIN") == false) {
            return;
        }

        CoinController coinController = hitTarget.gameObject.GetComponent<CoinController>();
        coinController.GatherIntoSymbol();
    }

    public void GatherAllCoin() {

        // Coins are children of this manager because GenerateCoin parents them here.
        for (int i = 0; i < transform.childCount; i++) {
            CoinController coinController = transform.GetChild(i).GetComponent<CoinController>();

            if (coinController) {
                coinController.GatherIntoSymbol();
            }
        }
    }

    public Vector3 CoinSymbolPosition() {
        // The sum of the symbol's and its parent's local positions, used as the coins' local tween
        // target.
        return coinSymbol.transform.localPosition + coinSymbol.transform.parent.transform.localPosition;
    }

    public void ChangeHaveCoin(int addCoin) {
        ChangeHaveCoinWithSaveData(addCoin, false);
    }

    public void ChangeHaveCoinWithSaveData(int addCoin, bool onSaveData) {

        // Negative amounts lower the balance; only positive ones count toward room, lifetime and
        // daily earnings.
        coinData = new CoinData(coinData.currentCoin + addCoin);
        haveCoinText.text = SingletonMonoBehaviour<DataCreateManager>.Instance.CoinHoboString(coinData.currentCoin);

        if (addCoin > 0) {
            SingletonMonoBehaviour<RoomListManager>.Instance.AddGetCoinCountInRoom(addCoin);
        }

        if (addCoin > 0) {
            SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossGetCoinCount(addCoin);
        }

        if (addCoin > 0) {
            SingletonMonoBehaviour<DailyDataManager>.Instance.AddDailyGetCoinCount(addCoin);
        }

        if(onSaveData){
            SaveData();
        }

        // Two 0.1 s tweens pulse the symbol up to 1.05 scale and back; the second is delayed until
        // the first ends.
        iTween.ScaleTo(coinSymbol.gameObject, iTween.Hash("scale", Vector3.one * 1.05f, "time", 0.1f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(coinSymbol.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.1f, "delay", 0.1f, "islocal", true, "easeType", iTween.EaseType.linear));
    }

    public void GenerateCoin(int amountAddCoin, int coinCount, Vector2 position, bool onSE) {

        if (!coinPrefab) {
            return;
        }

        if (onSE) {
            audioSource.PlayOneShot(audioSource.clip);
        }

        // The integer split drops the remainder: 1425 over 6 coins gives 237 each, 1422 in total.
        // coinCount must be above zero.
        int perCoinValue = amountAddCoin / coinCount;
        for (int i = 0; i < coinCount; i++)
        {
            GameObject coin = (GameObject)Instantiate(coinPrefab, Vector3.zero, Quaternion.identity);
            coin.transform.SetParent(transform, false);
            coin.transform.localPosition = position;

            // Index 0 draws new coins behind the existing children.
            coin.transform.SetSiblingIndex(0);
            coin.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-100f, 100f), UnityEngine.Random.Range(400f, 600f)));
            coin.GetComponent<CoinController>().addCoin = perCoinValue;
        }
    }
}
