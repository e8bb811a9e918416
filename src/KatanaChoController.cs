/*
 * Runs a two-tab screen. The first tab lists one row per character, filled in only for characters
 * whose play count is above zero; the second recolors existing chain rows by whether their reward
 * has been collected. Show builds the first tab's rows, refreshes the chain rows, activates the
 * screen and selects tab 0. Hide deactivates it and destroys the first tab's rows, so each Show
 * rebuilds them from the current counts. A row's share button closes this screen and opens the
 * token share view.
 */
using UnityEngine;
using System.Collections.Generic;

public class KatanaChoController : MonoBehaviour
{
    int selectedIndex;    

    public GameObject trademarkRowPrefab;

    public TabButton btn1;
    public TabButton btn2;
    public GameObject kCho1;
    public GameObject kContent1;
    public GameObject kCho2;
    public GameObject kContent2;

    void Start ()
    {
    }

    public void Show()
    {
        CreateTrademarkRows();
        ReloadChainRows();

        gameObject.SetActive(true);

        DidPushBtnWithIndex(0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        DeleteTrademarkRows();
    }

    void CreateTrademarkRows()
    {
        // Rows already present are kept, so repeated calls without Hide do not duplicate them.
        if (kContent1.transform.childCount > 0) return;

        // Indexed by character number, so this list needs at least ConstManager.charaListCount
        // entries.
        List<int> countList = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gCharacterCountList;
        for (int i = 0; i < ConstManager.charaListCount; i++)
        {
            GameObject rowObj = (GameObject)Instantiate(trademarkRowPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
            rowObj.transform.SetParent(kContent1.transform, false);

            KatanaChoRow row = rowObj.GetComponent<KatanaChoRow>();

            row.type = (TypeOfCharacter)i;
            // A count of zero or below marks the row as empty: its gradient and placeholder image
            // show, and the picture, name and share icon are hidden.
            bool kara = countList[i] <= 0;

            row.background.GetComponent<GUIGradient>().enabled = kara;
            row.characterImg.enabled = !kara;
            row.karaImg.enabled      =  kara;
            row.nameBg.enabled       = !kara;
            row.nameText.enabled     = !kara;
            row.twitterImg.enabled   = !kara;

            if(!kara)
            {
                row.characterImg.sprite = SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterTrademarkImage((TypeOfCharacter)i);
                row.nameText.text = SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterName((TypeOfCharacter)i);
            }

            // Empty rows get no handler, so their share button does nothing.
            if(!kara){
                row.onDidPushKatanaChoRowShareButton += DidPushKatanaChoRowShareButton;
            }
        }
    }

    void ReloadChainRows()
    {
        // Child i is treated as character i, so the children of kContent2 must follow the
        // TypeOfCharacter order.
        for(int i = 0; i < kContent2.transform.childCount; i++)
        {
            Transform rowTransform = kContent2.transform.GetChild(i);
            CharacterChainRow row = rowTransform.GetComponent<CharacterChainRow>();

            // Each reload gives every chain image a new random gravity between 2 and 5.
            row.SetImageGravityScale(Random.Range(2f, 5f));

            bool isAcquired = DidGetRewardForChainCharacter((TypeOfCharacter)i);

            if(isAcquired){
                row.characterImage.color = Color.white;
            }
            else{
                row.characterImage.color = Color.black;
            }
        }
    }

    bool DidGetRewardForChainCharacter(TypeOfCharacter characterType)
    {
        TypeOfNinmu rewardNinmu = SingletonMonoBehaviour<DataCreateManager>.Instance.GetRewardNinmuOfChainCharacter(characterType);

        //報酬がないキャラは取得未取得の概念がないと考えて、とりあえず未取得扱いにしておく
        if(rewardNinmu == TypeOfNinmu.NULL)
            return false;

        NinmuData rewardNinmuData = null;

        // The result is true only when a primary ninmu of that type is both completed and has had
        // its reward taken.
        foreach(NinmuData d in SingletonMonoBehaviour<NinmuDataManager>.Instance.PrimaryNinmuList)
        {
	        if(d.typeOfNinmu == rewardNinmu && d.didComplete && d.didGetReward)
            {
	            rewardNinmuData = d;
                break;
	        }
        }

        if(rewardNinmuData == null)
            return false;

        return true;
    }

    private void DidPushKatanaChoRowShareButton(TypeOfCharacter type)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // Hiding first is required, because ShowTokenShareView returns without doing anything
        // while another panel is recorded as open.
        SingletonMonoBehaviour<AdditionalUIManager>.Instance.HideAdditionalUI();
        SingletonMonoBehaviour<AdditionalUIManager>.Instance.ShowTokenShareView(type);
    }

    void DeleteTrademarkRows()
    {
        // Destroy takes effect at the end of the frame, so childCount and the GetChild indexes
        // stay stable through this loop.
        for (int i = 0; i < kContent1.transform.childCount; i++) Destroy(kContent1.transform.GetChild(i).gameObject);
    }

    public void DidPushBtn1()
    {
        DidPushBtnWithIndex(0);
    }

    public void DidPushBtn2()
    {
        DidPushBtnWithIndex(1);
    }

    public void DidPushCloseButton()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);
        SingletonMonoBehaviour<AdditionalUIManager>.Instance.HideAdditionalUI();
    }

    public void DidPushBtnWithIndex(int index)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // The requested order puts the selected button at 0 and the other at 3, with the selected
        // content at 2 above the other at 1; later siblings draw on top.
        if(index == 0)
        {
            selectedIndex = index;
            btn1.DidPushTabButton(true);
            btn2.DidPushTabButton(false);
            btn1.transform.SetSiblingIndex(0);
            btn2.transform.SetSiblingIndex(3);
            kCho1.transform.SetSiblingIndex(2);
            kCho2.transform.SetSiblingIndex(1);
        }
        else if(index == 1)
        {
            selectedIndex = index;
            btn1.DidPushTabButton(false);
            btn2.DidPushTabButton(true);
            btn1.transform.SetSiblingIndex(3);
            btn2.transform.SetSiblingIndex(0);
            kCho1.transform.SetSiblingIndex(1);
            kCho2.transform.SetSiblingIndex(2);
        }
    }
}
