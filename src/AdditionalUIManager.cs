/*
 * Keeps one full-screen overlay panel open at a time over a shared background, and spawns small
 * alert dialogs. ShowAdditionalUIWithType and ShowTokenShareView record the open panel in
 * currentAdditionalUI and activate additionalBg. HideAdditionalUI reads that same field to pick
 * which controller to hide, then clears it. Both show methods return without doing anything while
 * currentAdditionalUI is not Nothing, so a caller that switches panels must call HideAdditionalUI
 * first. ShowAlert and ShowVideoAlert ignore that state: each instantiates a prefab under this
 * transform and wires its buttons so the dialog can destroy itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdditionalUIManager : SingletonMonoBehaviour<AdditionalUIManager>
{
    [HideInInspector]
    public bool displayAdditionalUI;
    /// <summary>
    /// Which panel is open, with Nothing meaning none; every show and hide method checks it before
    /// doing anything.
    /// </summary>
    TypeOfAdditionalUI currentAdditionalUI;

    public GameObject additionalBg;

    public GameObject interiorSetting;

    public GameObject kuji;

    public NinmuViewController    ninmuViewController;
    public KatanaChoController    katanaChoController;
    public TokenShareController   tokenShareController;
    public RoomListViewController roomListViewController;

    public GameObject alertPrefab;
    public GameObject videoAlertPrefab;

    void Start()
    {
        // A duplicate manager removes only this component, leaving its GameObject in place, and
        // skips the state setup below.
        if( this != SingletonMonoBehaviour<AdditionalUIManager>.Instance){
            Destroy(this);
            return;
        }

        displayAdditionalUI  = additionalBg.activeSelf;
        currentAdditionalUI  = TypeOfAdditionalUI.Nothing;
    }

    public void ShowAlert(string text)
    {
        if(alertPrefab == null)
            return;

        // The prefab is placed at world (0, -200, 0), and since SetParent with worldPositionStays
        // false keeps local values, it ends at local (0, -200) under this manager.
        GameObject alertObj = (GameObject)Instantiate(alertPrefab, new Vector3(0f, -200f, 0f), Quaternion.identity);
        alertObj.transform.SetParent(this.transform, false);

        OnlineCheckAlert alert = alertObj.GetComponent<OnlineCheckAlert>();
        // Each alert deletes itself from its own OK button; nothing here tracks open alerts, so
        // several can stack.
        alert.okButton.onClick.AddListener(delegate()
        {
            Destroy(alertObj);
        }
        );

        // The same prefab carries both texts, so the error text is shown and the new-version text
        // hidden.
        alert.errorOnlineText.text = text;
        alert.errorOnlineText.gameObject.SetActive(true);
        alert.newVersionText.gameObject.SetActive(false);
    }

    public void ShowVideoAlert()
    {
        if(videoAlertPrefab == null)
            return;

        GameObject alertObj = (GameObject)Instantiate(videoAlertPrefab, new Vector3(0f, -200f, 0f), Quaternion.identity);
        alertObj.transform.SetParent(this.transform, false);

        VideoCheckAlert alert = alertObj.GetComponent<VideoCheckAlert>();
        // OK tries to play the ad and switches this same dialog to its thank-you or error view
        // instead of closing it; closing comes from the other three buttons.
        alert.okButton.onClick.AddListener(delegate()
        {
            bool isSuccess = SingletonMonoBehaviour<AdManager>.Instance.ShowVideoAd();

            if(isSuccess){
                alert.SetThankYouView();
            }
            else{
                alert.SetErrorView();
            }
        }
        );

        alert.noButton.onClick.AddListener(delegate()
        {
            Destroy(alertObj);
        }
        );

        alert.getButton.onClick.AddListener(delegate()
        {
            Destroy(alertObj);

            // getButton closes the dialog and grants ConstManager.rewardCoinVideoAd through
            // CoinSystemManager.
            CoinSystemManager.Instance.GenerateCoin(ConstManager.rewardCoinVideoAd, 20, Vector2.zero, true);
        }
        );

        alert.errorButton.onClick.AddListener(delegate()
        {
            Destroy(alertObj);
        }
        );
    }

    public void ShowAdditionalUIWithType(TypeOfAdditionalUI aType)
    {
        if(currentAdditionalUI != TypeOfAdditionalUI.Nothing)
            return;

        if(aType == TypeOfAdditionalUI.Nothing)
            return;

        // Coins are gathered before any of these panels opens.
        CoinSystemManager.Instance.GatherAllCoin();

        displayAdditionalUI  = true;
        currentAdditionalUI  = aType;
        additionalBg.SetActive(true);

        switch(aType)
        {
            case TypeOfAdditionalUI.Ninmu:
                ninmuViewController.Show();
                break;
            case TypeOfAdditionalUI.KatanaCho:
                katanaChoController.Show();
                break;
            case TypeOfAdditionalUI.InteriorSetting:
                // The list is reloaded before activation; the controller's ScrollViewReload skips
                // the preview while its dummy background has not yet been created by Start.
                interiorSetting.GetComponent<InteriorSettingController>().ScrollViewReload();
                interiorSetting.SetActive(true);
                break;
            case TypeOfAdditionalUI.Kuji:
                // Kuji is activated first and only then asked to show its alert, the reverse of
                // the interior order above.
                kuji.SetActive(true);
                kuji.GetComponent<KujiController>().ShowKujiAlert();
                break;
            case TypeOfAdditionalUI.RoomListView:
                roomListViewController.Show();
                break;
            default:
                break;
        }
    }

    public void ShowTokenShareView(TypeOfCharacter typeOfCharacter)
    {
        // Token share is opened only through this method, not through ShowAdditionalUIWithType,
        // and it does not gather coins first.
        if(currentAdditionalUI != TypeOfAdditionalUI.Nothing)
            return;

        displayAdditionalUI  = true;
        currentAdditionalUI  = TypeOfAdditionalUI.TokenShareView;
        additionalBg.SetActive(true);

        tokenShareController.gameObject.SetActive(true);
        tokenShareController.ShowWithCharacterType(typeOfCharacter);
    }

    public void HideAdditionalUI()
    {
        if(currentAdditionalUI == TypeOfAdditionalUI.Nothing)
            return;

        displayAdditionalUI  = false;
        additionalBg.SetActive(false);

        // The switch reads currentAdditionalUI before it is reset to Nothing below, so that reset
        // must stay last.
        switch(currentAdditionalUI)
        {
            case TypeOfAdditionalUI.Ninmu:
                ninmuViewController.Hide();
                break;
            case TypeOfAdditionalUI.KatanaCho:
                katanaChoController.Hide();
                break;
            case TypeOfAdditionalUI.InteriorSetting:
                interiorSetting.SetActive(false);
                break;
            case TypeOfAdditionalUI.Kuji:
                kuji.SetActive(false);
                break;
            case TypeOfAdditionalUI.TokenShareView:
                tokenShareController.Hide();
                break;
            case TypeOfAdditionalUI.RoomListView:
                roomListViewController.Hide();
                break;
            default:
                break;
        }

        currentAdditionalUI = TypeOfAdditionalUI.Nothing;
    }
}
