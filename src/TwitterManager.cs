/*
 * Shares a character's chat line in a message with store links. On Android it launches a send
 * intent with the text and an optional image file; on iOS it posts through iOS_PostToServices and
 * learns the result from a callback; elsewhere it opens the web tweet page with the chat text
 * only. Tweet counts and the ParseManager record are written right away on Android and on the web
 * path, but on iOS only when the callback reports success, which is why the type and text are kept
 * in fields.
 */
using UnityEngine;
using System.IO;
using System;

public class TwitterManager : SingletonMonoBehaviour<TwitterManager>
{
    /// <summary>
    /// -1 marks that no character is pending for the iOS callback.
    /// </summary>
    int characterTypeInt = -1;
    string characterChatText;
    
    public void DoTweet(TypeOfCharacter characterType, string chatText, string imgPath)
    {
        Debug.Log(characterType + "//" + chatText + "//" + imgPath);

        characterTypeInt = (int)characterType;
        characterChatText = chatText;

        if (Application.platform == RuntimePlatform.Android) {

            #region 画像あり（最初の）
            // The current Unity activity is fetched so it can start the intent.
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND");

            string body = "『" + chatText + "』\n" + SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterName(characterType) + "\n #刀剣ぽんぽん\n[iPhone] " + ConstManager.appStoreURL + "\n[Android] " + ConstManager.androidStoreURL;
            intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", body);

            if (!string.IsNullOrEmpty(imgPath))
            {
                AndroidJavaClass cls_Uri = new AndroidJavaClass("android.net.Uri");
                AndroidJavaObject obj_Image = new AndroidJavaObject("java.io.File", imgPath);
                // The image is attached as a file Uri built from imgPath.
                AndroidJavaObject fileUri = cls_Uri.CallStatic<AndroidJavaObject>("fromFile", obj_Image);
                intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", fileUri);
            }

            // An attached image makes the intent an image share; text alone stays text/plain.
            intent.Call<AndroidJavaObject>("setType", string.IsNullOrEmpty(imgPath) ? "text/plain" : "image/png");
            obj_Activity.Call("startActivity", intent);

            // Releases the Java-side intent reference once the activity has been started.
            intent.Dispose();
            #endregion

            SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossTweetCount();
            SingletonMonoBehaviour<ParseManager>.Instance.SaveTweetData(SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterName(characterType), characterChatText);

        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {

            if(iOS_PostToServices.CanPostToSocial("Tweet") == true) {
                // With no image path the post goes without an image, as on Android.
                Texture2D texture = string.IsNullOrEmpty(imgPath) ? null : new Texture2D (0, 0);
                if (texture != null) {
                    // LoadImage resizes the 0×0 texture to the file's image dimensions.
                    texture.LoadImage (LoadBin (imgPath));
                }

                // The last two arguments name this object and OnFinishedPostToService, which
                // receives the result string.
                iOS_PostToServices.PostToSocial (
                    "Tweet",
                    "『" + chatText + "』\n" + SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterName(characterType) + "\n #刀剣ぽんぽん\n[iPhone] " + ConstManager.appStoreURL + "\n[Android] " + ConstManager.androidStoreURL,
                    null,
                    texture,
                    this.name,
                    "OnFinishedPostToService"
                );
            } else {
                // When posting is unavailable, state 2 shows a no-account alert and any other
                // state shows an unsupported-device alert.
                uint getState = iOS_PostToServices.GetTwitterState();
                if (getState == 2) {
                    // 有効アカウントなし
                    SingletonMonoBehaviour<AdditionalUIManager>.Instance.ShowAlert("Twitterのアカウントが\n登録されておりません。");
                } else {
                    // OS未対応
                    SingletonMonoBehaviour<AdditionalUIManager>.Instance.ShowAlert("端末が対応してないか\nアップデートの必要があります。");
                }
            }

        } else {
            // The text is escaped for the URL's query.
            Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(chatText));

            SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossTweetCount();
            SingletonMonoBehaviour<ParseManager>.Instance.SaveTweetData(SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterName(characterType), characterChatText);

            // Reset at once here, since no callback follows.
            characterTypeInt = -1;
            characterChatText = string.Empty;
        }
    }

    private void OnFinishedPostToService(string message) {

        // Only this exact message counts as success; any other string is logged as an error.
        bool resultIsOK = message.Equals("Result: Succeed");

        if (resultIsOK) {
            Debug.Log("Success");

            SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossTweetCount();

            if (characterTypeInt != -1) {
                TypeOfCharacter characterTypeEnum = (TypeOfCharacter)characterTypeInt;
                SingletonMonoBehaviour<ParseManager>.Instance.SaveTweetData(SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterName(characterTypeEnum), characterChatText);
            } else {
                // Without a stored character, the tweet is saved under NANASHI.
                SingletonMonoBehaviour<ParseManager>.Instance.SaveTweetData("NANASHI", characterChatText); 
            }
        } else {
            Debug.Log("Error");
        }

        // Cleared after every result so a stale character is not reused.
        characterTypeInt = -1;
        characterChatText = string.Empty;
    }

    byte[] LoadBin(string path)
    {
        // Reads the whole file into memory; closing the reader also closes the stream.
        FileStream fs = new FileStream(path, FileMode.Open);
        // BinaryReader で ファイルの中身を読み込む
        BinaryReader bin = new BinaryReader(fs);
        byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);

        bin.Close();

        return values;
    }
}
