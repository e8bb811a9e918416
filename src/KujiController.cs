/*
 * Runs a paid lottery draw for interior items. ShowKujiAlert puts a confirmation dialog under this
 * object, and its OK button calls DoGacha. DoGacha checks the coin balance and asks DoGachaGetItem
 * for a weighted random item. On success it charges the price, records the item in several
 * managers, saves and fades to the Gacha scene. DoGachaGetItem builds a pool in which each
 * unfinished item appears in proportion to its missing count times a per-type multiplier.
 * kujiAlertObj holds the open dialog between ShowKujiAlert and DoGacha, which destroys it on every
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class KujiController : MonoBehaviour
{
    public GameObject kujiAlertPrefab;
    public GameObject kujiTestResultPrefab;

    private GameObject kujiAlertObj;
    private GameObject kujiTestResultObj;

	void Start () {
	}

    public void ShowKujiAlert()
    {
        // With no prefab assigned, nothing is shown and no listeners are added.
        if(kujiAlertPrefab == null) { return; }

        kujiAlertObj = Instantiate(kujiAlertPrefab, new Vector3(0, -200, 0), Quaternion.identity) as GameObject;
        // Passing false keeps the instantiated position as a local one, so the dialog sits 200
        // units below this object's origin.
        kujiAlertObj.transform.SetParent(this.transform, false);

        KujiAlert kujiAlert = kujiAlertObj.GetComponent<KujiAlert>();
        // Listeners go onto a freshly instantiated dialog each time, so each dialog gets one OK
        // handler and one cancel handler from here.
        kujiAlert.okButton.onClick.AddListener(
            () =>
            {
                SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
                DoGacha();
            });

        kujiAlert.cancelButton.onClick.AddListener(
            () =>
            {
                SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
                Destroy(kujiAlertObj);
                AdditionalUIManager.Instance.HideAdditionalUI();
            });

        // The format "#,0" groups thousands and drops decimals; for example, a price of 1500
        // appears as 1,500 where the culture's group separator is a comma.
        kujiAlert.kujiPrice.text = String.Format("{0:#,0}", ConstManager.kujiPrice);
    }

    /// <summary>
    /// Tries one draw at ConstManager.kujiPrice, the price shown in ShowKujiAlert.
    /// </summary>
    private void DoGacha()
    {
        //くじの金額分のコインが足りない場合
        if(CoinSystemManager.Instance.coinData.currentCoin < ConstManager.kujiPrice)
        {
            // When coins are short, the confirmation dialog is replaced by a result dialog with a
            // message, and no coins or items change.
            Destroy(kujiAlertObj);

            kujiTestResultObj = Instantiate(kujiTestResultPrefab, new Vector3(0, 100, 0), Quaternion.identity) as GameObject;
            kujiTestResultObj.transform.SetParent(this.transform, false);

            TestKujiResult testKujiResult = kujiTestResultObj.GetComponent<TestKujiResult>();
            testKujiResult.resultText.text = "コインが足らないため、\nくじを引くことができません。\n\nコインを貯めてください。";

            testKujiResult.okButton.onClick.AddListener(
            () =>
            {
                SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
                Destroy(kujiTestResultObj);
                AdditionalUIManager.Instance.HideAdditionalUI();
            });
        }
        else
        {
            // The item is drawn before any coins are taken, so a null result costs the player
            // nothing.
            InteriorItem resultItem = DoGachaGetItem();
            if(resultItem != null)
            {
                //くじの金額分くらいコインを消費する
                CoinSystemManager.Instance.ChangeHaveCoinWithSaveData(-ConstManager.kujiPrice, true);

                //所持室内品にくじの結果を登録する
                InteriorItemManager.Instance.AddGetCountForInteriorItem(resultItem);

                //くじの結果を手に入れたくじリストに追加する
                GrossPlayDataManager.Instance.AddGrossPlayKujiCount(resultItem);

                //本日のくじを引いた回数を増やす
                DailyDataManager.Instance.AddDailyPlayKujiCount();

                //ガチャ結果にくじの結果を登録する
                GachaManager.gachaResultItem = resultItem;

                //UIの表示物を消す
                Destroy(kujiAlertObj);
                // The static GachaManager fields are set before LoadLevel so the Gacha scene can
                // read the drawn item.
                AdditionalUIManager.Instance.HideAdditionalUI();

                //ガチャシーンに移動する
                GachaManager.onStartGacha = true;
                AdManager.Instance.HideBanner();

                // Both saves run before the scene change is requested, so the charge and the new
                // item are stored first.
                KatanaSystem.Instance.SaveData();
                CoinSystemManager.Instance.SaveData();
            
                FadeManager.Instance.LoadLevel("Gacha", 0.5f);
            }
            else
            {
                // Reached when DoGachaGetItem returns null, which happens when every item is at
                // its maximum or the list length is unexpected.
                Destroy(kujiAlertObj);

                kujiTestResultObj = Instantiate(kujiTestResultPrefab, new Vector3(0, 100, 0), Quaternion.identity) as GameObject;
                kujiTestResultObj.transform.SetParent(this.transform, false);

                TestKujiResult testKujiResult = kujiTestResultObj.GetComponent<TestKujiResult>();
                testKujiResult.resultText.text = "すべてのくじを引き終えたため、\nくじを引くことができません。\n\nありがとうございました。";
                testKujiResult.okButton.onClick.AddListener(
                () =>
                {
                    SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
                    Destroy(kujiTestResultObj);
                    AdditionalUIManager.Instance.HideAdditionalUI();
                });
            }
        }
    }

    /// <summary>
    /// Draws up to count items with no coin check or charge, adding each to the real owned counts.
    /// It stops early once the pool is empty. It then writes one line per item with its type, spot
    /// and owned count to a text file.
    /// </summary>
    private void GachaTest(int count)
    {
        for(int i = 0; i < count; i++)
        {
            InteriorItem resultItem = DoGachaGetItem();
            if (resultItem == null) { break; }
            InteriorItemManager.Instance.AddGetCountForInteriorItem(resultItem);
        }

        List<InteriorItemData> itemList = InteriorItemManager.Instance.InteriorItemList;

        FileStream stream = new FileStream("Assets/GachaTest.txt", FileMode.Create, FileAccess.Write);
        StreamWriter writer = new StreamWriter(stream);
        // Reads the first interiorItemListCount entries by index, so the list must hold at least
        // that many.
        for(int j = 0; j < ConstManager.interiorItemListCount; j++)
        {
            InteriorItemData data = itemList[j];
            writer.Write("\n" + data.itemType + "/" + data.itemSpot + " = GetCount -> " + data.getCount);
        }
        writer.Close();
    }

    /// <summary>
    /// Returns null when the list length differs from ConstManager.interiorItemListCount or when no
    /// item can still be drawn.
    /// </summary>
    private InteriorItem DoGachaGetItem()
    {
        List<InteriorItemData> interiorItemList = InteriorItemManager.Instance.InteriorItemList;
        
        if(interiorItemList.Count != ConstManager.interiorItemListCount)
        {
            Debug.Log("interiorItemList.Count != 40");
            return null;
        }
        
        List<InteriorItem> interiorItems = new List<InteriorItem>();

        for(int i = 0; i < interiorItemList.Count; i++)
        {
            InteriorItemData data = interiorItemList[i];
            // Items already at interiorItemMaxGetCount add no entries, so they can never be drawn
            // again.
            if (data.getCount < ConstManager.interiorItemMaxGetCount)
            {
                int necessaryCount = ConstManager.interiorItemMaxGetCount - data.getCount;

                // Weight example: if the maximum were 3 and a Colorful item had been won once, it
                // gets (3 - 1) * 15 = 30 entries, while an unowned Heian item gets 3 * 3 = 9.
                // Types not listed keep 0 and add nothing.
                int magnification = 0;
                switch(data.itemType)
                {
                    case TypeOfInteriorItem.Colorful:
                    case TypeOfInteriorItem.Jiba:
                    case TypeOfInteriorItem.Muromachi:
                    case TypeOfInteriorItem.Kamakura:
                        magnification = 15;
                        break;
                    
                    case TypeOfInteriorItem.Shinsengumi:
                    case TypeOfInteriorItem.Kinsei:
                    case TypeOfInteriorItem.Oda:
                        magnification = 9;
                        break;
                    
                    case TypeOfInteriorItem.WhiteSilver:
                    case TypeOfInteriorItem.BlueBlack:
                        magnification = 5;
                        break;
                    
                    case TypeOfInteriorItem.Heian:
                        magnification = 3;
                        break;
                }

                // One instance is added repeatedly, so all entries for an item are the same
                // reference.
                InteriorItem interiorItem = new InteriorItem(data.itemSpot, data.itemType);
                for(int j = 0; j < (necessaryCount * magnification); j++)
                {
                    interiorItems.Add(interiorItem);
                }
            }
        }

        // Also reached when the only remaining items are of types without a multiplier.
        if(interiorItems.Count == 0)
        {
            return null;
        }

        System.Random random = new System.Random();
		int n = interiorItems.Count;
		for(int i = 0; i < n; i++)
		{
			// NextDouble is below 1, so r lies between i and n - 1; this is a Fisher-Yates
			// shuffle.
			int r = i + (int)(random.NextDouble() * (n - i));
			InteriorItem t = interiorItems[r];
			interiorItems[r] = interiorItems[i];
			interiorItems[i] = t;
		}
		
		// The int overload of Range excludes its upper bound, so any index from 0 to Count - 1 can
		// be picked. Each item's chance is its entry count divided by the pool size.
		return interiorItems[UnityEngine.Random.Range(0, interiorItems.Count)];
    }
}
