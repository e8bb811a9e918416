/*
 * Lays out the footer menu once at start and routes its buttons to other screens. Start lifts the
 * footer by the ad height and sizes the footer and its buttons from the canvas reference width. It
 * then places the coin base and, for two test publish types, hides some buttons and re-spaces the
 * rest. Each button handler plays the tap sound, then asks AdditionalUIManager to show the
 * additional UI of one type.
 */
using UnityEngine;
using UnityEngine.UI;

public class FooterMenuController : MonoBehaviour {

	public GameObject coinBase;
	public Button[] buttons = new Button[4];

	// Use this for initialization
	void Start () {
		float admobHeight = DummyAdController.Instance.GetCanvasAdHeight();
		RectTransform rect = transform.GetComponent<RectTransform>();
		rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, admobHeight);

		float width = CanvasController.Instance.MainCanvasScaler.referenceResolution.x;
		float margin = width * 0.02f;
		float buttonSize = width * 0.2f;
		float padding = width * 0.05666f;
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, buttonSize);

		for(int i = 0; i < buttons.Length; i++) {
			RectTransform buttonRect = buttons[i].transform.GetComponent<RectTransform>();

			// With a width of 1000: margin 20, button 200, step 256.66, so x = 20, 276.66, 533.32,
			// 789.98, and the row ends near 990.
			buttonRect.anchoredPosition = new Vector2(margin + (buttonSize + padding) * i, buttonRect.anchoredPosition.y);
			buttonRect.sizeDelta = new Vector2(buttonSize, buttonSize);
		}

		coinBase.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, admobHeight + buttonSize - 100f + 10f);

		// The Length check keeps indices 0 and 3 in range, since the inspector can resize the
		// array.
		if(ConstManager.typeOfPublish == TypeOfPublish.TestNinmuCharaNothing && buttons.Length == 4) {
			buttons[0].gameObject.SetActive(false);
			buttons[3].gameObject.SetActive(false);

			margin = width * 0.2f;
			padding = width * 0.2f;
			for(int i = 1; i < 3; i++) {
				RectTransform buttonRect = buttons[i].transform.GetComponent<RectTransform>();

				// Two buttons at 0.2 and 0.6 of the width, each 0.2 wide, leave equal 0.2 gaps at
				// both edges and between them.
				buttonRect.anchoredPosition = new Vector2(margin + (buttonSize + padding) * (i - 1), buttonRect.anchoredPosition.y);
				buttonRect.sizeDelta = new Vector2(buttonSize, buttonSize);
			}
		} else if(ConstManager.typeOfPublish == TypeOfPublish.TestNinmuNothing && buttons.Length == 4) {
			buttons[0].gameObject.SetActive(false);

			margin = width * 0.10f;
			padding = width * 0.10f;
			for(int i = 1; i < 4; i++) {
				RectTransform buttonRect = buttons[i].transform.GetComponent<RectTransform>();

				// Three buttons at 0.1, 0.4 and 0.7 of the width end at 0.9, so the row stays
				// centred.
				buttonRect.anchoredPosition = new Vector2(margin + (buttonSize + padding) * (i - 1), buttonRect.anchoredPosition.y);
				buttonRect.sizeDelta = new Vector2(buttonSize, buttonSize);
			}
		}
	}

	//忍務
	public void DidPushNinmuBtn () {
		SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
		AdditionalUIManager.Instance.ShowAdditionalUIWithType(TypeOfAdditionalUI.Ninmu);
	}

	//刀庫
	public void DidPushKatanaChoBtn () {
		SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
		AdditionalUIManager.Instance.ShowAdditionalUIWithType(TypeOfAdditionalUI.KatanaCho);
	}

	//内装カスタマイズ
	public void DidPushInteriorSeetingBtn () {
		SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
		AdditionalUIManager.Instance.ShowAdditionalUIWithType(TypeOfAdditionalUI.InteriorSetting);
	}

	//クジ
	public void DidPushKujiBtn() {
		SoundManager.Instance.CurrentAudioSource.PlayOneShot(SoundManager.Instance.tapAudio);
		AdditionalUIManager.Instance.ShowAdditionalUIWithType(TypeOfAdditionalUI.Kuji);
	}
}
