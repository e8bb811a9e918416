/*
 * Runs a share screen where the user edits a character's line, captures the upper half of the
 * screen as a PNG, and shares or saves it. ShowWithCharacterType fills the image and text for the
 * character, starts editing and moves the character up. When editing ends, EndEditInputField fixes
 * the share text, deletes any earlier capture and starts ScreenShotPNG. That coroutine writes a
 * new file after the frame renders, then lowers the character and shows the share menu.
 * screenShotPath holds the current capture file and is read by the share, save and close handlers
 * and by Hide, which deletes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.IO;
using UnityEngine.SocialPlatforms;

public class TokenShareController : MonoBehaviour {

    #region public property

    public MyInputField inputField;

    public Text decisionText;

    public Image characterImage;

    /// <summary>
    /// Set to opaque white while editing and to a dark tint with alpha 150/255 once the capture is
    /// written.
    /// </summary>
    public Image additionalUIBackground;

    public GameObject shareMenuView;

    public Button twitterBtn;
    public Button saveBtn;

    #endregion public property


    #region private property

    /// <summary>
    /// Path of the current PNG, empty when there is none; each user checks Length before using or
    /// deleting it.
    /// </summary>
    string screenShotPath;

    /// <summary>
    /// Text handed to DoTweet, taken from decisionText when editing ends.
    /// </summary>
    string shareText;

    /// <summary>
    /// Last accepted text, used to refill the field when it comes back empty.
    /// </summary>
    string saveText;

    TypeOfCharacter shareCharacter;

    #endregion private property


    #region life-cycle    
   
    void Start () {
	    screenShotPath = string.Empty;

        shareText = string.Empty;
        saveText = string.Empty;

        shareMenuView.SetActive(false);

        inputField.onInputFieldStartEdit += StartEditInputField;

        // Starts in the viewing layout without animation: share menu shown and character at y
        // -600.
        ChangeViewPosition(false, false);

        // Off iPhone the save button is hidden and the share button takes its place.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            twitterBtn.transform.localPosition = saveBtn.transform.localPosition;
            saveBtn.gameObject.SetActive(false);
        }
	}

    #endregion life-cycle


    #region public method

    public void ShowWithCharacterType(TypeOfCharacter characterType)
    {
        SetCharacter(characterType);

        inputField.CustomStartEdit();

        // Restores the line SetCharacter has just stored in saveText.
        inputField.text = saveText;

        ChangeViewPosition(true, true);
    }

    public void Hide()
    {        
        this.gameObject.SetActive(false);

        // Deleting the capture here leaves no PNG behind once the screen closes.
        if (screenShotPath.Length > 0)
        {
            File.Delete(screenShotPath);
            screenShotPath = string.Empty;
        }
    }


    public void SetCharacter(TypeOfCharacter characterType)
    {
        shareCharacter = characterType;
        // The same line fills the preview text, the field and saveText, so all three start equal.
        characterImage.sprite = DataCreateManager.Instance.GetCharacterTrademarkImage(characterType);

        string chatText = CharaWordsListManager.Instance.CharacterChatText(characterType);
        decisionText.text = chatText;
        inputField.text = chatText;
        saveText = chatText;
    }


    /// <summary>
    /// forEditing hides the share menu and targets y -150 for the character; otherwise it shows the
    /// menu and targets y -600. Animated moves ease only y over 0.3 s through
    /// TweenOnCharacterViewCallBack, keeping x; otherwise the position is set at once.
    /// </summary>
    void ChangeViewPosition(bool forEditing, bool isAnimated)
    {
        //InputField最前面にして、入力画面を消す
        shareMenuView.SetActive(!forEditing);

        if (forEditing)
        {
            if (!isAnimated)
            {
                UnityEngine.Debug.Log("ForEditing True:" + characterImage.rectTransform.anchoredPosition);
                characterImage.rectTransform.anchoredPosition = new Vector2(characterImage.rectTransform.anchoredPosition.x, -150);    
            }
            else
            {
                iTween.ValueTo
                    (
                        this.gameObject,
                        iTween.Hash
                        (
                            "from", characterImage.rectTransform.anchoredPosition.y,
                            "to", -150f,
                            "onupdatetarget", this.gameObject,
                            "onupdate", "TweenOnCharacterViewCallBack",
                            "easetype", iTween.EaseType.easeInOutCirc,
                            "delay", 0.0f,
                            "time", 0.3f
                        )
                    );
            }
        }
        else
        {
            if (!isAnimated)
            {
                UnityEngine.Debug.Log("ForEditing False:" + characterImage.rectTransform.anchoredPosition);
                characterImage.rectTransform.anchoredPosition = new Vector2(characterImage.rectTransform.anchoredPosition.x, -600);
            }
            else
            {
                iTween.ValueTo
                    (
                        this.gameObject,
                        iTween.Hash
                        (
                            "from", characterImage.rectTransform.anchoredPosition.y,
                            "to", -600f,
                            "onupdatetarget", this.gameObject,
                            "onupdate", "TweenOnCharacterViewCallBack",
                            "easetype", iTween.EaseType.easeInOutCirc,
                            "delay", 0.0f,
                            "time", 0.3f
                        )
                    );
            }
        }
    }

    /// <summary>
    /// Called by iTween each step with the current y; x is reread so only the vertical position
    /// changes.
    /// </summary>
    void TweenOnCharacterViewCallBack(float value)
    {
        characterImage.rectTransform.anchoredPosition = new Vector2(characterImage.rectTransform.anchoredPosition.x, value);
    }

    #endregion public method


    #region on-click method

    public void DidPushCloseBtn()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // Hide, reached through HideAdditionalUI, deletes the screenshot file and clears its path.
        SingletonMonoBehaviour<AdditionalUIManager>.Instance.HideAdditionalUI();
        // The texts are also cleared so nothing carries over to the next showing.
        screenShotPath = string.Empty;
        shareText = string.Empty;
        saveText = string.Empty;
    }

    public void DidPushShareBtn()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

		// Uses shareText and screenShotPath as left by the last EndEditInputField.
		SingletonMonoBehaviour<TwitterManager>.Instance.DoTweet(shareCharacter, shareText, screenShotPath);
	}

    public void DidPushSaveAlbumBtn()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);

        // Without a capture the button only plays the tap sound.
        if (screenShotPath.Length > 0)
        {
            SaveImageOnAlbumWithFileName(screenShotPath);
        }

    }


    public void StartEditInputField()
    {
        inputField.isEditing = true;
        ChangeViewPosition(true, true);
    }

    public void ValueChangeInputField()
    {
        // On Android an emptied field does not overwrite the preview while saveText has more than
        // one character, so the last text stays and is put back when editing ends.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (inputField.text.Length == 0 && saveText.Length > 1)
            {

            }
            else
            {
                decisionText.text = inputField.text;
                saveText = decisionText.text;
            }
        }
        else
        {
            decisionText.text = inputField.text;
            saveText = decisionText.text;
        }
    }

    public void EndEditInputField()
    {
        UnityEngine.Debug.Log("EndEdit:" + inputField.text);

        inputField.isEditing = false;

        additionalUIBackground.color = new Color(1, 1, 1, 1);

        // An empty field is refilled from saveText, and shareText comes from decisionText, which
        // still holds the last accepted text.
        if (inputField.text.Length == 0 && saveText.Length != 0)
        {
            inputField.text = saveText;
        }

        shareText = decisionText.text;

        // Any earlier capture is removed before a new one is made, so one file exists at a time.
        if (screenShotPath.Length > 0)
        {
            File.Delete(screenShotPath);
            screenShotPath = string.Empty;
        }

        StartCoroutine(ScreenShotPNG());
    }

    IEnumerator ScreenShotPNG()
    {
        // Pixels are read only after rendering finishes, so the capture shows the edited text on
        // the white background set just before.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        // Half the screen height, rounded: on 640x1136 the 640x568 rect starting at y 568 covers
        // the top half, since ReadPixels counts y from the bottom.
        int height = Mathf.RoundToInt(Screen.height / 2.0f);

        Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);

        tex.ReadPixels(new Rect(0, height, width, height), 0, 0);
        tex.Apply();

        // PNGで保存 
        byte[] pngData = tex.EncodeToPNG();
        // The texture is freed once its PNG bytes are encoded.
        Destroy(tex);

        screenShotPath = GetScreenShotPath();

        File.WriteAllBytes(screenShotPath, pngData);

        additionalUIBackground.color = new Color(0, 0, 0, (float)150 / (float)255);

        ChangeViewPosition(false, true);
    }


    #region ScreenShot

    //PNGで保存した画像のPathを返す
    string GetScreenShotPath()
    {
        string thisFilePath = string.Empty;
        string imageName = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

        // Every platform builds the same path: persistentDataPath, then a name from the local time
        // to the second, then .png.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                thisFilePath = Application.persistentDataPath + "/" + imageName + ".png";
                break;

            case RuntimePlatform.Android:
                thisFilePath = Application.persistentDataPath + "/" + imageName + ".png";
                break;

            default:
                thisFilePath = Application.persistentDataPath + "/" + imageName + ".png";
                break;
        }

        return thisFilePath;
    }
    #endregion ScreenShot


    /// <summary>
    /// On iPhone nothing happens here; on Android the media scanner is asked to index the path
    /// formed by the external storage directory, /DCIM/Camera/ and fileName.
    /// </summary>
    void SaveImageOnAlbumWithFileName(string fileName)
    {
        switch (Application.platform)
        {
		case RuntimePlatform.IPhonePlayer: 
                break;
            case RuntimePlatform.Android:
                // Each Java handle sits in a using block, so it is disposed after the scan call.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaObject context = jo.Call<AndroidJavaObject>("getApplicationContext"))
                using (AndroidJavaClass scanner = new AndroidJavaClass("android.media.MediaScannerConnection"))
                using (AndroidJavaClass env = new AndroidJavaClass("android.os.Environment"))
                using (AndroidJavaObject file = env.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                {
                    string path = file.Call<string>("toString") + "/DCIM/Camera/" + fileName;
                    UnityEngine.Debug.Log("search path : " + path);

                    scanner.CallStatic("scanFile", context, new string[] { path }, new string[] { "image/png" }, null);
                }
                break;
        }
    }

    /// <summary>
    /// Signature for the native callback; MonoPInvokeCallback lets a static method be called from
    /// native code in AOT builds.
    /// </summary>
    delegate void ImageToAlbumCallbackHandler(string error);

	//ネイティブプラグイン内部からしか参照されないよ
	[AOT.MonoPInvokeCallback(typeof (ImageToAlbumCallbackHandler))]
    static void ImageToAlbumCallback(string error)
    {
        UnityEngine.Debug.Log(error);
        UnityEngine.Debug.Log("DidEndSaveImageCameraroll");
    }

    /// <summary>
    /// Logs the same two messages as the static callback, but as an instance method.
    /// </summary>
    public void CallbackImageToAlbum(string error)
    {
        UnityEngine.Debug.Log(error);
        UnityEngine.Debug.Log("DidEndSaveImageCameraroll");
    }


    #endregion on-click method
}
