/*
 * A room row that reports presses of its normal button and its change button as events carrying
 * the row's typeOfRoom, and lets callers ask whether either event has a subscriber.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomListRow : MonoBehaviour
{
    public delegate void DidPushNomalRowButtonHandler(TypeOfRoom aTypeOfRoom);
    public event DidPushNomalRowButtonHandler onDidPushNomalRowButton;

    public delegate void DidPushChangeButtonHandler(TypeOfRoom aTypeOfRoom);
    public event DidPushChangeButtonHandler onDidPushChangeButton;

    //押されたことを記録するわけでもないのでプロパティにしない
    [HideInInspector] public TypeOfRoom typeOfRoom;
    public GameObject normalView;
    public GameObject karaView;
    public GameObject selectedView;
    public Text normalTitle;
    public Text selectedTitle;
    public GameObject characterScrollViewContent;
    public GameObject characterRowPrefab;
    public Image sumiImage;

    public void DidPushNomalRowButton()
    {
        if(onDidPushNomalRowButton != null) { onDidPushNomalRowButton(typeOfRoom); }
    }

    public void DidPushChangeButton()
    {
        if(onDidPushChangeButton != null) { onDidPushChangeButton(typeOfRoom); }
    }

    /// <summary>
    /// Adding the same handler twice with += registers it twice, so it would run twice per press;
    /// these checks let a caller test for any handler first.
    /// </summary>
    public bool ExistListnerOnDidPushNomalRowButton()
    {
        if(onDidPushNomalRowButton != null) { return true; }
        return false;
    }

    public bool ExistListnerOnDidPushChangeButton()
    {
        if(onDidPushChangeButton != null) { return true; }
        return false;
    }
}
