/*
 * Shows the result screen for an interior item from a gacha draw. ShowGetItem sets the sprite, the
 * spaced title and a layout for the item's spot. When the item is owned more than once it adds a
 * boost message, and it starts the ray effect. The OK button appears after one second through
 * CustomMethodManager. Meanwhile a copy of the item image grows and fades for two seconds, driven
 * by iTween calling TweenOnItemDummyUpdateCallBack. The OK button marks the gacha as finished and
 * fades to the Top scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class ItemViewControl : MonoBehaviour {

	[SerializeField]
	RayEffect rayEffect;
	[SerializeField]
	Image itemImage;
	[SerializeField]
	Button okButton;
	[SerializeField]
	Text titleText;
	[SerializeField]
	Text descriptionText;

	Image dummyImage;

	public void ShowGetItem(InteriorItem gachaItem){
		SetItemImage(gachaItem);
		int getCount = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetInteriorItemGetCount(gachaItem);
		if(getCount > 1){
			descriptionText.transform.parent.localPosition = new Vector2(0, -460);
			okButton.transform.localPosition = new Vector2(0, -800);
			// Each extra copy adds 10%: with getCount 3 the text reads 20%.
			int boostRate = (getCount - 1) * 10;
			descriptionText.text = "コインブースト率が10%アップ!\nブースト率が" + boostRate.ToString() + "%になった";
			SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
				descriptionText.transform.parent.gameObject.SetActive(true);
			}, 1.0f);
		}
		else{
			descriptionText.transform.parent.localPosition = new Vector2(0, -460);
			okButton.transform.localPosition = new Vector2(0, -600);
			descriptionText.transform.parent.gameObject.SetActive(false);
		}

		itemImage.gameObject.SetActive(true);
		titleText.gameObject.SetActive(true);
		rayEffect.gameObject.SetActive(true);
		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
			okButton.gameObject.SetActive(true);
		}, 1.0f);

		rayEffect.EmitRay();

		//アイテム画像の複製を拡大しながら消していく
		GameObject dummyObj = (GameObject)Instantiate(itemImage.gameObject, new Vector3(0,0,0), Quaternion.identity);
		dummyObj.transform.SetParent(this.transform, false);
		// The tween callback reads this field, so it has to be set before iTween starts calling
		// back.
		dummyImage = dummyObj.GetComponent<Image>();
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 100.0f, "onupdatetarget", this.gameObject, "onupdate", "TweenOnItemDummyUpdateCallBack", 
				"easetype", iTween.EaseType.easeOutCubic, "time", 2.0f));
		// The copy is destroyed 0.1 seconds after the 2 second tween ends, so the last update
		// still finds it.
		Destroy(dummyObj, 2.1f);
	}

	void TweenOnItemDummyUpdateCallBack(float v){
		// v runs from 0 to 100, so the scale grows from 1 to 6 and the alpha falls from 100/255,
		// about 0.39, to 0.
		dummyImage.transform.localScale = Vector2.one * (1.0f + v * 5.0f / 100.0f);
		Color color = dummyImage.color;
		color.a = (100.0f - v) / 255.0f;
		dummyImage.color = color;
	}

	public void didPushOKButton(){
		GachaManager.onEndGacha = true;
		FadeManager.Instance.LoadLevel("Top", 0.5f);
	}

	void SetItemImage(InteriorItem gachaItem){
		itemImage.sprite = SingletonMonoBehaviour<DataCreateManager>.Instance.ItemImageWithSpotAndTypeOfInteriorItem(gachaItem);
		string title = SingletonMonoBehaviour<DataCreateManager>.Instance.ItemTitleWithSpotAndTypeOfInteriorItem(gachaItem);

		//文字の間に小さい空白を入れる
		StringBuilder builder = new StringBuilder();
		for(int loop = 0; loop < title.Length; loop++){
			builder.Append(title.Substring(loop, 1));
			if(loop < title.Length - 1){
				// Unity rich text: "ABC" becomes A, a small space, B, a small space, C, with no
				// space after the last character.
				builder.Append("<size=4> </size>");
			}
		}
		titleText.text = builder.ToString();

		// Sets the title position and image size for each spot; spots not listed keep their
		// current layout.
		switch(gachaItem.itemSpot){
		case TypeOfInteriorSpot.Kakejiku:
			titleText.rectTransform.anchoredPosition = new Vector2(0, -500);
			itemImage.rectTransform.sizeDelta = new Vector2(1000, 1000);
			break;
		case TypeOfInteriorSpot.Tsubo:
			titleText.rectTransform.anchoredPosition = new Vector2(0, -600);
			switch(gachaItem.itemType){
			case TypeOfInteriorItem.Colorful:
			case TypeOfInteriorItem.WhiteSilver:
			case TypeOfInteriorItem.BlueBlack:
			case TypeOfInteriorItem.Muromachi:
			case TypeOfInteriorItem.Kamakura:
			case TypeOfInteriorItem.Heian:
				itemImage.rectTransform.sizeDelta = new Vector2(700, 700);
				break;
			case TypeOfInteriorItem.Jiba:
			case TypeOfInteriorItem.Kinsei:
			case TypeOfInteriorItem.Oda:
				itemImage.rectTransform.sizeDelta = new Vector2(600, 600);
				break;
			case TypeOfInteriorItem.Shinsengumi:
				itemImage.rectTransform.sizeDelta = new Vector2(650, 650);
				break;
			default:
				itemImage.rectTransform.sizeDelta = new Vector2(700, 700);
				break;
			}
			break;
		case TypeOfInteriorSpot.Fusuma:
			titleText.rectTransform.anchoredPosition = new Vector2(0, -700);
			itemImage.rectTransform.sizeDelta = new Vector2(1000, 1000);
			break;
		case TypeOfInteriorSpot.Kabin:
			titleText.rectTransform.anchoredPosition = new Vector2(0, -600);
			itemImage.rectTransform.sizeDelta = new Vector2(700, 700);
			break;
		default:
			break;
		}
	}
}
