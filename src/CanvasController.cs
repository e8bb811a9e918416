/*
 * Sizes the main canvas from the screen shape and copies that reference resolution to two other
 * canvas scalers. Start first removes a duplicate component, then runs the one-time main scaler
 * set-up and shares its resolution. The MainCanvasScaler getter runs the same lazy set-up, so
 * callers get a sized scaler even before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : SingletonMonoBehaviour<CanvasController>
{
    #region Scaler

    UnityEngine.UI.CanvasScaler mainCanvasScaler;

    public UnityEngine.UI.CanvasScaler MainCanvasScaler
    {
        get
        {
            MainCanvasScalerSetting();
            return mainCanvasScaler;
        }
    }

    [SerializeField]
    UnityEngine.UI.CanvasScaler uiCanvasScaler;

    [SerializeField]
    UnityEngine.UI.CanvasScaler additionalUICanvasScaler;

    #endregion Scaler

    public BackgroundController backgroundController;

    
    void Start()
    {
        SettingOnStart();
        // A second copy has destroyed itself and sets nothing up.
        if(this != CanvasController.Instance)
        {
            return;
        }

        MainCanvasScalerSetting();

        // Must follow MainCanvasScalerSetting, which fills mainCanvasScaler.
        uiCanvasScaler.referenceResolution = mainCanvasScaler.referenceResolution;

        additionalUICanvasScaler.referenceResolution = mainCanvasScaler.referenceResolution;
    }
   
    void SettingOnStart()
    {
        if(this != CanvasController.Instance)
        {
            Destroy(this);
            return;
        }
    }

    void MainCanvasScalerSetting()
    {
        // Set-up runs once; later calls return at once and do not refit the background.
        if(mainCanvasScaler)
        {
            return;
        }

        mainCanvasScaler = gameObject.GetComponent<UnityEngine.UI.CanvasScaler>();

        float ratio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;

        // Height is fixed at 2272 and width follows the screen: 640x1136 gives a ratio of about
        // 0.563 and a width of about 1280.
        mainCanvasScaler.referenceResolution = new Vector2(2272 * ratio, 2272);

        backgroundController.FittingInMainCanvas();
    }
}
