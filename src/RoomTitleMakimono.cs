/*
 * Shows the current room's title and, when room items give a boost, a "+N%" label. Tapping plays a
 * sound and opens the room list. Start fills the labels once, and SetRoomTitle can be called again
 * to refresh them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomTitleMakimono : MonoBehaviour
{
	[SerializeField]
	private Text roomTitle;
	[SerializeField]
	private Text boostText;
	
	
	// Use this for initialization
	void Start ()
	{
		// In the TestNinmuCharaNothing publish type the button is disabled, so the room list
		// cannot be opened from here.
		if(ConstManager.typeOfPublish == TypeOfPublish.TestNinmuCharaNothing) {
			this.gameObject.GetComponent<Button>().enabled = false;
		}
		SetRoomTitle();
	}
	
	public void SetRoomTitle() {
		// Without a title label, nothing is updated, including the boost label and the room-used
		// mark.
		if(!this.roomTitle) {
			return;
		}
		TypeOfRoom roomType = SingletonMonoBehaviour<RoomTitleManager>.Instance.CurrentRoomType;
		roomTitle.text = SingletonMonoBehaviour<DataCreateManager>.Instance.GetRoomTitleText(roomType);
		int boostPercentOfRoomItem = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetBoostPercentRoomItem();
		// A boost of 0 or less hides the label; 25 shows "+25%".
		if(boostPercentOfRoomItem > 0) {
			this.boostText.enabled = true;
			this.boostText.text = "+" + boostPercentOfRoomItem.ToString() + "%";
		} else {
			this.boostText.enabled = false;
		}
		SingletonMonoBehaviour<RoomListManager>.Instance.SetDidUsedInRoom();
	}
	
	public void DidPushRoomTitleMakimonoButton() {
		SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);
		SingletonMonoBehaviour<AdditionalUIManager>.Instance.ShowAdditionalUIWithType(TypeOfAdditionalUI.RoomListView);
	}
}
