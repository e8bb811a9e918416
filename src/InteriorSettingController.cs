/*
 * Runs the interior-setting screen, where four tabs (kakejiku, tsubo, fusuma, kabin) each bring
 * one scroll list to the front and highlight the matching part of a preview background. Start
 * builds that preview, dummyBackground, from a prefab and lays out the tab row. ScrollViewReload
 * refreshes the preview and all four lists. Picking an item updates the preview and
 * InteriorItemManager at once. realBackground is rebuilt from the manager's list only when the
 * close button is pressed, which then hides the screen through AdditionalUIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteriorSettingController : MonoBehaviour
{
    /// <summary>
    /// Ranges from 0 to 3 in the tab order kakejiku, tsubo, fusuma, kabin, and decides which
    /// preview part ColorSettingInteriorItemOnBackground leaves undimmed.
    /// </summary>
    int selectedIndex;

    //UI-------------------------------
    [SerializeField] TabButton  tBtnKakejiku;
    [SerializeField] TabButton  tBtnTsubo;
    [SerializeField] TabButton  tBtnFusuma;
    [SerializeField] TabButton  tBtnKabin;

    [SerializeField] GameObject tBtnClose;

    [SerializeField] GameObject scrollKakejiku;
    [SerializeField] GameObject scrollTsubo;
    [SerializeField] GameObject scrollFusuma;
    [SerializeField] GameObject scrollKabin;
    //---------------------------------

    [SerializeField] GameObject    bgControllerPrefab;
    [SerializeField] BackgroundController realBackground;
          /// <summary>
          /// Preview copy created in Start; it stays null until then, and also when no prefab is
          /// assigned.
          /// </summary>
          BackgroundController dummyBackground;

    [SerializeField] RoomTitleMakimono roomTitleMakimono;

    /// <summary>
    /// Opaque grey at 100/255 per channel, used to dim every preview part except the one for the
    /// selected tab.
    /// </summary>
    Color nonSelectedItemColor = new Color(100f/255f, 100f/255f, 100f/255f, 1);

    void Start ()
    {
        if(bgControllerPrefab != null)
        {
            // The preview is parented under this screen and moved to sibling 0 so it draws behind
            // the other UI.
            GameObject bgObj = (GameObject)Instantiate(bgControllerPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
            bgObj.transform.SetParent(this.transform, false);

            dummyBackground = bgObj.GetComponent<BackgroundController>();
            // Falls back to the Image on the preview's own object when the prefab has no
            // backgroundImage set.
            if( !dummyBackground.backgroundImage ){
        	    dummyBackground.backgroundImage = dummyBackground.gameObject.GetComponent<Image>();
            }

            dummyBackground.FittingInDummyCanvas();
            dummyBackground.transform.SetSiblingIndex(0);
        }

        float buttonSizeW = 200; //ボタンの幅
        int spaceLR = 30;  //左右の端からスペースを空ける
        int spaceBtn = 20;  //ボタン同士のスペース
        // Positions use the main canvas reference width W: the close button sits buttonSizeW plus
        // spaceLR in from the right edge, and tab n sits at -W/2 + n*(200+20) + 30. For W = 1080
        // that puts close at 310 and the tabs at -510, -290, -70 and 150, all on the close
        // button's y.
        float referenceResolutionW = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.x;
        tBtnClose.transform.localPosition   = new Vector2(+referenceResolutionW/2 - buttonSizeW -spaceLR, tBtnClose.transform.localPosition.y);
        tBtnKakejiku.transform.localPosition = new Vector2(-referenceResolutionW/2 + (buttonSizeW + spaceBtn)*0+spaceLR, tBtnClose.transform.localPosition.y);
        tBtnTsubo.transform.localPosition    = new Vector2(-referenceResolutionW/2 + (buttonSizeW + spaceBtn)*1+spaceLR, tBtnClose.transform.localPosition.y);
        tBtnFusuma.transform.localPosition   = new Vector2(-referenceResolutionW/2 + (buttonSizeW + spaceBtn)*2+spaceLR, tBtnClose.transform.localPosition.y);
        tBtnKabin.transform.localPosition   = new Vector2(-referenceResolutionW/2 + (buttonSizeW + spaceBtn)*3+spaceLR, tBtnClose.transform.localPosition.y);

        // Opens on the first tab; this call also plays the tap sound.
        DidPushBtnWithIndex(0);
    }

    public void ScrollViewReload()
    {
        // The null check covers calls made before Start has created the preview, such as the first
        // reload from AdditionalUIManager.
        if(dummyBackground != null)
        {
            dummyBackground.SettingInteriorItemFromList(SingletonMonoBehaviour<InteriorItemManager>.Instance.InteriorItemList);
        }

        scrollKakejiku.GetComponent<ScrollKakejikuController>().ReloadItemList();
        scrollTsubo.GetComponent<ScrollTsuboController>().ReloadItemList();
        scrollFusuma.GetComponent<ScrollFusumaController>().ReloadItemList();
        scrollKabin.GetComponent<ScrollKabinController>().ReloadItemList();
    }

    /// <summary>
    /// Changes the preview and the manager's setting together; the real background follows only on
    /// close.
    /// </summary>
    public void DidPushInteriorItemInScroll(InteriorItem aItem)
    {
        dummyBackground.SetInteriorImage(aItem);
        SingletonMonoBehaviour<InteriorItemManager>.Instance.ChangeSettingForInteriorItem(aItem);
    }

    public void DidPushTBtnKakejiku()
    {
        DidPushBtnWithIndex(0);
    }

    public void DidPushTBtnTsubo()
    {
        DidPushBtnWithIndex(1);
    }

    public void DidPushTBtnFusuma()
    {
        DidPushBtnWithIndex(2);
    }

    public void DidPushTBtnKabin()
    {
        DidPushBtnWithIndex(3);
    }

    public void DidPushCloseButton()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);
        // Applies the manager's current list to the real background before hiding, so choices made
        // in the preview become visible.
        realBackground.SettingInteriorItemFromList(SingletonMonoBehaviour<InteriorItemManager>.Instance.InteriorItemList);
        roomTitleMakimono.SetRoomTitle();

        SingletonMonoBehaviour<AdditionalUIManager>.Instance.HideAdditionalUI();
    }

    void ColorSettingInteriorItemOnBackground()
    {
        // Only the part for the selected tab is white, and backgroundImage is dimmed in every
        // case; an index other than 0 to 3 leaves the colors as they are.
        if(selectedIndex == 0){
            dummyBackground.backgroundImage.color = nonSelectedItemColor;
            dummyBackground.kakejiku.color        = Color.white;
            dummyBackground.tsubo.color           = nonSelectedItemColor;
            dummyBackground.fusuma.color          = nonSelectedItemColor;
            dummyBackground.kabin.color           = nonSelectedItemColor;
        }
        else if (selectedIndex == 1){
            dummyBackground.backgroundImage.color = nonSelectedItemColor;
            dummyBackground.kakejiku.color        = nonSelectedItemColor;
            dummyBackground.tsubo.color           = Color.white;
            dummyBackground.fusuma.color          = nonSelectedItemColor;
            dummyBackground.kabin.color           = nonSelectedItemColor;
        }
        else if (selectedIndex == 2){
            dummyBackground.backgroundImage.color = nonSelectedItemColor;
            dummyBackground.kakejiku.color        = nonSelectedItemColor;
            dummyBackground.tsubo.color           = nonSelectedItemColor;
            dummyBackground.fusuma.color          = Color.white;
            dummyBackground.kabin.color           = nonSelectedItemColor;
        }
        else if (selectedIndex == 3){
            dummyBackground.backgroundImage.color = nonSelectedItemColor;
            dummyBackground.kakejiku.color        = nonSelectedItemColor;
            dummyBackground.tsubo.color           = nonSelectedItemColor;
            dummyBackground.fusuma.color          = nonSelectedItemColor;
            dummyBackground.kabin.color           = Color.white;
        }
    }

    public void DidPushBtnWithIndex(int index)
    {
        // The tap sound plays for any index, including ones outside 0 to 3, which change nothing
        // else.
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // Unity UI draws later siblings on top. Each branch requests the preview at 0, the close
        // button at 1, the chosen tab at 2, the other lists at 3 to 5, the chosen list at 6 and
        // the other tabs at 7 to 9. Each SetSiblingIndex call shifts the siblings between the old
        // and new positions, so the final order also depends on the sequence of these calls; keep
        // that sequence when editing.
        if(index == 0)
        {
            selectedIndex = index;
            tBtnKakejiku.DidPushTabButton(true);
            tBtnTsubo.DidPushTabButton(false);
            tBtnFusuma.DidPushTabButton(false);
            tBtnKabin.DidPushTabButton(false);

            //前面から
            dummyBackground.transform.SetSiblingIndex(0);
            tBtnKakejiku.transform.SetSiblingIndex(2);
            tBtnTsubo.transform.SetSiblingIndex(9);
            tBtnFusuma.transform.SetSiblingIndex(8);
            tBtnKabin.transform.SetSiblingIndex(7);
            tBtnClose.transform.SetSiblingIndex(1);
            scrollKakejiku.transform.SetSiblingIndex(6);
            scrollTsubo.transform.SetSiblingIndex(5);
            scrollFusuma.transform.SetSiblingIndex(4);
            scrollKabin.transform.SetSiblingIndex(3);
        }
        else if(index == 1)
        {
            // Same layering as index 0, with the tsubo tab and list taking the chosen positions.
            selectedIndex = index;
            tBtnKakejiku.DidPushTabButton(false);
            tBtnTsubo.DidPushTabButton(true);
            tBtnFusuma.DidPushTabButton(false);
            tBtnKabin.DidPushTabButton(false);

            dummyBackground.transform.SetSiblingIndex(0);
            tBtnKakejiku.transform.SetSiblingIndex(9);
            tBtnTsubo.transform.SetSiblingIndex(2);
            tBtnFusuma.transform.SetSiblingIndex(8);
            tBtnKabin.transform.SetSiblingIndex(7);
            tBtnClose.transform.SetSiblingIndex(1);
            scrollKakejiku.transform.SetSiblingIndex(5);
            scrollTsubo.transform.SetSiblingIndex(6);
            scrollFusuma.transform.SetSiblingIndex(4);
            scrollKabin.transform.SetSiblingIndex(3);
        }
        else if(index == 2)
        {
            // Same layering again, with the fusuma tab and list taking the chosen positions.
            selectedIndex = index;
            tBtnKakejiku.DidPushTabButton(false);
            tBtnTsubo.DidPushTabButton(false);
            tBtnFusuma.DidPushTabButton(true);
            tBtnKabin.DidPushTabButton(false);

            dummyBackground.transform.SetSiblingIndex(0);
            tBtnKakejiku.transform.SetSiblingIndex(8);
            tBtnTsubo.transform.SetSiblingIndex(9);
            tBtnFusuma.transform.SetSiblingIndex(2);
            tBtnKabin.transform.SetSiblingIndex(7);
            tBtnClose.transform.SetSiblingIndex(1);
            scrollKakejiku.transform.SetSiblingIndex(4);
            scrollTsubo.transform.SetSiblingIndex(5);
            scrollFusuma.transform.SetSiblingIndex(6);
            scrollKabin.transform.SetSiblingIndex(3);
        }
        else if(index == 3)
        {
            // Same layering again, with the kabin tab and list taking the chosen positions.
            selectedIndex = index;
            tBtnKakejiku.DidPushTabButton(false);
            tBtnTsubo.DidPushTabButton(false);
            tBtnFusuma.DidPushTabButton(false);
            tBtnKabin.DidPushTabButton(true);

            dummyBackground.transform.SetSiblingIndex(0);
            tBtnKakejiku.transform.SetSiblingIndex(8);
            tBtnTsubo.transform.SetSiblingIndex(9);
            tBtnFusuma.transform.SetSiblingIndex(7);
            tBtnKabin.transform.SetSiblingIndex(2);
            tBtnClose.transform.SetSiblingIndex(1);
            scrollKakejiku.transform.SetSiblingIndex(4);
            scrollTsubo.transform.SetSiblingIndex(5);
            scrollFusuma.transform.SetSiblingIndex(3);
            scrollKabin.transform.SetSiblingIndex(6);
        }

        // Runs after every branch so the preview highlight matches selectedIndex.
        ColorSettingInteriorItemOnBackground();
    }
}
