/*
 * Carries one character row's images and text, and raises an event with the row's type when its
 * share button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class KatanaChoRow : MonoBehaviour
{
    public TypeOfCharacter  type;
    public Image background;
    public Image characterImg;
    public Image karaImg;
    public Image nameBg;
    public Image twitterImg;
    public Text  nameText;

    public void DidPushKatanaChoRowShareButton()
    {
        // A row with no subscriber ignores the press.
        if (onDidPushKatanaChoRowShareButton != null)
        {
            onDidPushKatanaChoRowShareButton(type);
        }
    }

    //シェアボタンが押されたときのイベント宣言、Handlerという名前は任意
    public delegate void DidPushKatanaChoRowShareButtonHandler(TypeOfCharacter type);

    //対象イベントのpublic宣言
    public event DidPushKatanaChoRowShareButtonHandler onDidPushKatanaChoRowShareButton;
}
