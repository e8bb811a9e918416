/*
 * Spawns one room character. On Start it draws a character type at random, weighted by the current
 * room's frequency sheet, shows its sprite, schedules a chat bubble and adds the type to room and
 * lifetime counts. HideCharacter later pays out coins scaled by the type's rarity, the interior
 * boost and fever mode, then fades the object out and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterController : MonoBehaviour
{
	public Character character;
    public ChatBubbleController chatBubbleController;
    [HideInInspector]
    public CanvasGroup canvasGroup;

    private TypeOfCharacter characterType;

    void Start(){

        canvasGroup = GetComponent<CanvasGroup>();
        characterType = SettingCharacterType();
        character.SetCharacterSpriteWithIndex(characterType);

        // Fever mode is checked only once, here, so characters spawned during fever never speak.
        if (SingletonMonoBehaviour<TopViewController>.Instance.IsFeverMode == false) {
            SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(() => {
                this.chatBubbleController.ShowChatText(SingletonMonoBehaviour<CharaWordsListManager>.Instance.CharacterChatText(characterType), transform.localPosition);
            }, 0.8f);
        }

        SingletonMonoBehaviour<RoomListManager>.Instance.AddCharacterCountInRoom(characterType);
        SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossCharacterCount(characterType);
    }

    /// <summary>
    /// Walks the sheet's list, summing probabilities, and returns the first index whose running
    /// total exceeds one uniform draw; zero entries are skipped. For [0.5, 0.3, 0.2] and a draw of
    /// 0.6, the totals 0.5 and then 0.8 give index 1. If the list sums below the draw, index 0 is
    /// returned.
    /// </summary>
    private TypeOfCharacter SettingCharacterType()
    {
        TypeOfRoom roomType = SingletonMonoBehaviour<RoomTitleManager>.Instance.CurrentRoomType;
        CharacterFreqDatasheet freq = SingletonMonoBehaviour<DataBaseManager>.Instance.CharacterFreqDatasheet(roomType);

        int typeToInt = 0;
        float total = 0f;
        float randomValue = Random.Range (0f, 1f);

        for (int i = 0; i < freq.characterFreqDataList.Count; i++) {
        
            float prob = freq.characterFreqDataList [i];
            total += prob;

            if ((prob > 0) && randomValue < total) {
                typeToInt = i;
                break;
            }
        }
        
        return (TypeOfCharacter)typeToInt;
    }

    public void HideCharacter(){

        int charaReality = SingletonMonoBehaviour<DataCreateManager>.Instance.CharacterReality(characterType);

        int coinSENum = 3;
        int generateCoin = 200;

        // Rarity levels 2 to 5 raise the coin count and the base payout; any other value keeps 3
        // coins and 200.
        if (charaReality == 2) {
            coinSENum = 4;
            generateCoin = 300;
        } else if(charaReality == 3){
            coinSENum = 6;
            generateCoin = 400;
        } else if(charaReality == 4){
            coinSENum = 10;
            generateCoin = 800;
        } else if(charaReality == 5){
            coinSENum = 16;
            generateCoin = 2000;
        } 

        int boostPercentByItem = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetBoostPercentRoomItem();

        // The boost is a percentage: a base of 400 with a 25% boost gives 400 × 1.25 = 500.
        generateCoin = Mathf.RoundToInt(generateCoin * (1 + ((float)boostPercentByItem / 100.0f)));

        if (SingletonMonoBehaviour<TopViewController>.Instance.IsFeverMode) {
            generateCoin *= 3; // フィーバー時は獲得ポンド3倍
        }

        // A final factor of 0.95 to 1.1 is applied and the result truncated, so 1500 becomes 1425
        // to 1650, which is shared among coinSENum coins.
        SingletonMonoBehaviour<CoinSystemManager>.Instance.GenerateCoin((int)(generateCoin * Random.Range(0.95f, 1.1f)), coinSENum, transform.localPosition, true);
        
        // Fades alpha from 1 to 0 in 0.2 s through TweenOnHideCharacter, which needs the
        // CanvasGroup set in Start; the completion callback then destroys the character.
        iTween.ValueTo(
            this.gameObject,
            iTween.Hash(
                "from"       , 1f,
                "to"         , 0f,
                "time"       , 0.2f,
                "delay"      , 0f,
                "easeType"   , iTween.EaseType.easeInCubic,
                "onupdate"   , "TweenOnHideCharacter",
                "oncomplete" , "OnHideCharacterComplete",
                "oncompletetarget"   , this.gameObject
            )
        );
    }
    void TweenOnHideCharacter(float v) {
        canvasGroup.alpha = v;
    }
    void OnHideCharacterComplete() {   
        Destroy(this.gameObject);
    }
}
