/*
 * Builds and manages a scrollable list of rooms, with one row per entry in RoomListManager's room
 * data and each row's child index equal to its TypeOfRoom value. Show builds the rows and expands
 * the row of the current room type, filling it with character icons and scrolling it into view;
 * Hide destroys the rows. Tapping a collapsed row moves the expanded state to it and builds its
 * icons the first time, while the change button passes the room type to InteriorItemManager and
 * closes the panel. selectedIndex is shared by these paths and must always be the child index of
 * the expanded row.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomListViewController : MonoBehaviour
{
    [SerializeField]
    private GameObject roomListRowPrefab;
    [SerializeField]
    private GameObject scrollContent;
    [SerializeField]
    private BackgroundController realBackground; // 背景画像
    [SerializeField]
    private RoomTitleMakimono roomTitleMakimono;

    /// <summary>
    /// Child index of the expanded row; CreateRows sets it from the current room type and
    /// OnDidPushNomalRowButton moves it.
    /// </summary>
    private int selectedIndex = 0;
    private ScrollRect scrollView;

    private void Start()
    {
        scrollView = scrollContent.transform.parent.GetComponent<ScrollRect>();
    }

    public void Show()
    {
        CreateRows();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Rows are removed before deactivation so the next Show starts from empty content;
        // CreateRows only appends, so leftover rows would shift child indexes away from room
        // types.
        DeleteRowsInContent();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    private void CreateRows()
    { 
        var roomDataList = SingletonMonoBehaviour<RoomListManager>.Instance.RoomDataList;
        var roomType = SingletonMonoBehaviour<RoomTitleManager>.Instance.CurrentRoomType;

        // Row i is created for (TypeOfRoom)i, so the current room type also serves as the expanded
        // row's child index.
        selectedIndex = (int)roomType;

        for (var i = 0; i < roomDataList.Count; i++)
        {
            var rowObject = (GameObject)Instantiate(roomListRowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            rowObject.transform.SetParent(scrollContent.transform, false);

            var row = rowObject.GetComponent<RoomListRow>();

            var roomTitle = SingletonMonoBehaviour<DataCreateManager>.Instance.GetRoomTitleText((TypeOfRoom)i);
            row.normalTitle.text = roomTitle;
            row.selectedTitle.text = roomTitle;

            row.typeOfRoom = (TypeOfRoom)i;
            // Both buttons report the row's room type, so the handlers can find the row again
            // through GetChild.
            row.onDidPushNomalRowButton += OnDidPushNomalRowButton;
            row.onDidPushChangeButton += OnDidPushChangeButton;

            //免許皆伝アイコン表示非表示

            var isAllFound = (SingletonMonoBehaviour<DataBaseManager>.Instance.CharacterListInRoom((TypeOfRoom)i).Count == SingletonMonoBehaviour<RoomListManager>.Instance.GetCharacterCountInRoom((TypeOfRoom)i));

            // The mark shows only when DataBaseManager's character list for the room has exactly
            // as many entries as RoomListManager's character count for that room.
            row.sumiImage.gameObject.SetActive(isAllFound);

            if (i == (int)roomType) //選択中の部屋
            {
                var characterList = SingletonMonoBehaviour<DataBaseManager>.Instance.CharacterListInRoom((TypeOfRoom)i);

                foreach (var item in characterList)
                {
                    // Icons are built here only for the expanded row; other rows get theirs when
                    // first tapped in OnDidPushNomalRowButton.
                    var characterRow = (GameObject)Instantiate(row.characterRowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                    characterRow.transform.SetParent(row.characterScrollViewContent.transform, false);

                    //invisibleだったら、検索がtrueにならず、ヌルポになる
                    var trademarkTrans = characterRow.transform.FindChild("Chara");
                    var trademark = trademarkTrans.GetComponent<Image>();
                    if (trademark != null)
                    {
                        trademark.sprite = SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterTrademarkImage(item);
                        //キャラ分取れたら白、とれなかったら黒
                        trademark.color = (roomDataList[i].charaCountList[(int)item] > 0) ? Color.white : Color.black;
                    }
                    else
                    {
                        Debug.Log("Image Nothing");
                    }
                }

                // The LayoutElement height is what the content layout uses to stack rows: 800 for
                // the expanded row, 200 for collapsed ones.
                row.GetComponent<LayoutElement>().preferredHeight = 800f;
                row.normalView.SetActive(false);
                row.karaView.SetActive(false);
                row.selectedView.SetActive(true);
            }
            else //非選択の部屋
            {
                row.GetComponent<LayoutElement>().preferredHeight = 200f;
                // A collapsed room shows normalView only if didUsed is set, otherwise karaView.
                var didUsed = roomDataList[i].didUsed;
                row.normalView.SetActive(didUsed);
                row.karaView.SetActive(!didUsed);
                row.selectedView.SetActive(false);
            }
        }

        // うまく動かないことがあるので、いつでもおうべいと分からない
        if(scrollView == null)
        {
            // Show calls CreateRows before activating the object, so on the first Show Start may
            // not have run yet and scrollView can still be null.
            scrollView = scrollContent.transform.parent.GetComponent<ScrollRect>();
        }

        // Row positions are read after a 0.1 s delay so the freshly instantiated rows have been
        // laid out first.
        SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(() =>
         {   
                var rectTransform = scrollContent.transform.GetChild(selectedIndex).GetComponent<RectTransform>();

                //下に潜っていくのが-で、上でプラス。絶対値に変換して、スクロールビューとして安定するのが1.0長さ100だとすると、選択したところの半分を足して
                var posY = Mathf.Abs(rectTransform.anchoredPosition.y);

                if (posY != 0)
                {
                    // Only applied when the row is not at the very top. Example: row at y -600,
                    // height 800, content height 2000 gives posY = 600 - 480 = 120.
                    posY -= rectTransform.sizeDelta.y * 0.6f;

                }

                // verticalNormalizedPosition 1 is the top, so the fraction is taken from 1:
                // continuing the example, 1 - 120 / 2000 = 0.94; a top row with posY 0 gives
                // exactly 1.
                scrollView.verticalNormalizedPosition = 1f - posY / scrollContent.GetComponent<RectTransform>().sizeDelta.y;
         }, 0.1f);
    }

    private void DeleteRowsInContent()
    {
        for (var i = 0; i < scrollContent.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and child indexes stay
            // fixed while this loop runs.
            Destroy(scrollContent.transform.GetChild(i).gameObject);
        }
    }

    // タブが押された
    private void OnDidPushNomalRowButton(TypeOfRoom typeOfRoom)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // The previously expanded row is found through selectedIndex, so that must still point at
        // it before being updated below.
        var oldChild = scrollContent.transform.GetChild(selectedIndex);
        var oldRow = oldChild.GetComponent<RoomListRow>();
        oldRow.GetComponent<LayoutElement>().preferredHeight = 200f;
        oldRow.normalView.SetActive(true);
        oldRow.karaView.SetActive(false);
        oldRow.selectedView.SetActive(false);

        selectedIndex = (int)typeOfRoom;
        var newChild = scrollContent.transform.GetChild(selectedIndex);
        var newRow = newChild.GetComponent<RoomListRow>();

        // Icons are built once per row; the row persists until Hide, so later taps reuse them.
        if (newRow.characterScrollViewContent.transform.childCount == 0)
        {
            var characterList = SingletonMonoBehaviour<DataBaseManager>.Instance.CharacterListInRoom(typeOfRoom);

            var roomData = SingletonMonoBehaviour<RoomListManager>.Instance.RoomDataList[(int)typeOfRoom];

            foreach (var item in characterList)
            {
                var characterRow = (GameObject)Instantiate(newRow.characterRowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                characterRow.transform.SetParent(newRow.characterScrollViewContent.transform, false);

                var trademark = characterRow.transform.FindChild("Chara").GetComponent<Image>();

                if(trademark != null)
                {
                    trademark.sprite = SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterTrademarkImage(item);
                    trademark.color = (roomData.charaCountList[(int)item] > 0) ? Color.white : Color.black;
                }
                else
                {
                    Debug.Log("Image Nothing");
                }
            }
        }

        newRow.GetComponent<LayoutElement>().preferredHeight = 800f;
        newRow.normalView.SetActive(false);
        newRow.karaView.SetActive(false);
        newRow.selectedView.SetActive(true);
    }

    // 変更ボタンが押された
    private void OnDidPushChangeButton(TypeOfRoom typeOfRoom)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // InteriorItemManager receives the room type together with realBackground and
        // roomTitleMakimono to act on, then the panel closes through AdditionalUIManager.
        SingletonMonoBehaviour<InteriorItemManager>.Instance.ChangeSettingFromRoomType(typeOfRoom, realBackground, roomTitleMakimono);
        SingletonMonoBehaviour<AdditionalUIManager>.Instance.HideAdditionalUI();
    }

    // 閉じるボタンが押された
    public void DidPushCloseButton()
    {
        // Same tap sound as the other buttons, then the same close path used after a room change.
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);
        SingletonMonoBehaviour<AdditionalUIManager>.Instance.HideAdditionalUI();
    }
}
