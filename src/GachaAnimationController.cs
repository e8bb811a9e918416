/*
 * Plays the bamboo lottery scene: an intro animation, a tap to pick one of three bamboos, a timed
 * cut-and-light sequence, then the won item. Start takes the result handed over through
 * GachaManager's statics and schedules StartGachaAnimation. When that intro ends,
 * didFinishedStartAnim lets Update pass taps to OnShortTap. OnShortTap clears the flag so only one
 * pick is taken and starts a chain of delayed iTween tweens whose onupdate callbacks write alpha,
 * position and scale. At 8.2 s it invokes GetItem, which resets the lights, fades out a white
 * screen and shows the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaAnimationController : MonoBehaviour {

	public Image bambooLeaf;
	public Image bambooLeft;
	public Image bambooRight;

	public Image topLight;
	public Image flashImage;

	public Image bambooNormal;
	public Image bambooSilver;
	public Image bambooGold;

	public Image whiteScreen;

	public GameObject backgroundPerspective;
	public GameObject backgroundImage;

	public GameObject slashEffect;
	public GameObject slashMask;
	public GameObject maskBambooNormal;
	public GameObject maskBambooSilver;
	public GameObject maskBambooGold;

	public RectTransform leftShoji;
	public RectTransform rightShoji;

	public Light2D.LightSprite bambooLight;
	public Light2D.LightSprite allLight;

	public ItemViewControl itemViewControl;

	public Text selectText;

	/// <summary>
	/// Result taken from GachaManager in Start and passed to ShowGetItem at the end of GetItem.
	/// </summary>
	private InteriorItem gachaItem;
	/// <summary>
	/// Gates input in Update: true only between the end of the intro and the first valid bamboo
	/// tap.
	/// </summary>
	private bool didFinishedStartAnim;

	private enum TypeOfBamboo { Normal, Silver, Gold }

	public AudioClip firstClip;
	public AudioClip secondClip;
	public AudioSource kujiSEAudioSource;
	/// <summary>
	/// Set by OnShortTap; decides which images the bamboo fade callbacks change.
	/// </summary>
	private TypeOfBamboo selectedBamboo;

	// Use this for initialization
	void Start ()
	{
		// Entering without the flag set sends the player back to the Top scene; the flag and item
		// are cleared once read, so a later load of this scene without a new draw also goes back.
		if (GachaManager.onStartGacha) {
			GachaManager.onStartGacha = false;

			gachaItem = GachaManager.gachaResultItem;
			GachaManager.gachaResultItem = null;

			didFinishedStartAnim = false;

			//iTween初期化
			iTween.Init (gameObject);
			iTween.Init (bambooLeaf.gameObject);

			// The App publish type waits 2 s before the intro; other types start it at once.
			Invoke ("StartGachaAnimation", (ConstManager.typeOfPublish == TypeOfPublish.App) ? 2f : 0f);
		} else {
			Application.LoadLevel ("Top");
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!didFinishedStartAnim)
			return;

		// On Android and iOS only a touch in its Began phase counts; on other platforms only a
		// left mouse press does.
		if (Input.touchCount > 0 || Input.GetMouseButtonDown (0)) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (Input.touches [0].phase == TouchPhase.Began) {
					Touch touch = Input.GetTouch (0);
					OnShortTap (touch.position);
				}
			}
			else if(Input.GetMouseButtonDown(0)){
				OnShortTap(Input.mousePosition);
			}
		}
	}

	private void OnShortTap(Vector2 tapPos) {//短いタップに相当する処理
		// Hit-tests the tap in world space; only colliders named as one of the three bamboos go
		// on.
		Vector3 worldPos = Camera.main.ScreenToWorldPoint (tapPos);

		Collider2D col = Physics2D.OverlapPoint (worldPos);

		if (col == null)
			return;

		if (!col.name.Equals ("BambooNormal")
			&& !col.name.Equals ("BambooSilver")
			&& !col.name.Equals ("BambooGold"))
			return;

		if (kujiSEAudioSource != null) {
			kujiSEAudioSource.PlayOneShot (secondClip);
		}

		selectText.gameObject.SetActive (false);
		// Cleared here so further taps are ignored while the sequence runs.
		didFinishedStartAnim = false;

		// RGB of 0.2 with full alpha dims the two bamboos not picked.
		float bambooNonSelectedColor = 0.2f;

		if (col.name.Equals ("BambooNormal")) {
			selectedBamboo = TypeOfBamboo.Normal;

			// Moves the cut mask and the bamboo light over the picked bamboo; each bamboo has its
			// own offsets.
			slashMask.transform.localPosition = new Vector2 (-410f, slashMask.transform.localPosition.y);
			bambooLight.transform.localPosition = new Vector2 (-1.3f, bambooLight.transform.localPosition.y);

			bambooSilver.color = new Color (bambooNonSelectedColor, bambooNonSelectedColor, bambooNonSelectedColor, 1f);
			bambooGold.color = new Color (bambooNonSelectedColor, bambooNonSelectedColor, bambooNonSelectedColor, 1f);
		} else if (col.name.Equals ("BambooSilver")) {
			selectedBamboo = TypeOfBamboo.Silver;

			slashMask.transform.localPosition = new Vector2 (90f, slashMask.transform.localPosition.y);
			bambooLight.transform.localPosition = new Vector2 (1.3f, bambooLight.transform.localPosition.y);

			bambooNormal.color = new Color (bambooNonSelectedColor, bambooNonSelectedColor, bambooNonSelectedColor, 1f);
			bambooGold.color = new Color (bambooNonSelectedColor, bambooNonSelectedColor, bambooNonSelectedColor, 1f);
		} else if (col.name.Equals ("BambooGold")) {
			selectedBamboo = TypeOfBamboo.Gold;

			slashMask.transform.localPosition = new Vector2 (-140f, slashMask.transform.localPosition.y);
			bambooLight.transform.localPosition = new Vector2 (0f, bambooLight.transform.localPosition.y);

			bambooNormal.color = new Color (bambooNonSelectedColor, bambooNonSelectedColor, bambooNonSelectedColor, 1f);
			bambooSilver.color = new Color (bambooNonSelectedColor, bambooNonSelectedColor, bambooNonSelectedColor, 1f);
		}

		// The copy is first parented under backgroundPerspective keeping its local values, so it
		// takes on that object's scale and offset. It is then moved under slashMask keeping that
		// world pose, so it lines up with the live background. Index 0 draws it behind slashMask's
		// other children.
		GameObject clone = Instantiate (backgroundImage) as GameObject;
		clone.transform.SetParent (backgroundPerspective.transform, false);
		clone.transform.SetParent (slashMask.transform, true);
		clone.transform.SetSiblingIndex (0);

		slashMask.SetActive (true);
		// Because the clone is now child 0, these find the clone's own bamboo images and replace
		// the inspector references.
		maskBambooNormal = slashMask.transform.GetChild (0).FindChild ("BambooNormal").gameObject;
		maskBambooSilver = slashMask.transform.GetChild (0).FindChild ("BambooSilver").gameObject;
		maskBambooGold = slashMask.transform.GetChild (0).FindChild ("BambooGold").gameObject;
		GameObject selectedBambooObject = null;
		switch (this.selectedBamboo) {
		case TypeOfBamboo.Normal:
			selectedBambooObject = maskBambooNormal;
			break;
		case TypeOfBamboo.Silver:
			selectedBambooObject = maskBambooSilver;
			break;
		case TypeOfBamboo.Gold:
			selectedBambooObject = maskBambooGold;
			break;
		}

		slashEffect.SetActive (true);
		// Flash: alpha rises to 150/255 over 0.2–0.3 s, then falls back to 0 over 0.4–0.5 s.
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 0f,
			"to", 150f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnFlashImageUpdateCallBack",
			"easetype", iTween.EaseType.linear,
			"delay", 0.2f,
			"time", 0.1f));
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 150f,
			"to", 0f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnFlashImageUpdateCallBack",
			"easetype", iTween.EaseType.linear,
			"delay", 0.4f,
			"time", 0.1f));

		// The picked copy slides 100 down and 100 left from 0.5 to 2.0 s with easeInExpo.
		iTween.MoveTo (selectedBambooObject, iTween.Hash (
			"position", new Vector3 (selectedBambooObject.transform.localPosition.x - 100f, selectedBambooObject.transform.localPosition.y - 100f),
			"islocal", true,
			"easetype", iTween.EaseType.easeInExpo,
			"looptype", iTween.LoopType.none,
			"delay", 0.5f,
			"time", 1.5f));
		// Timeline from the tap: the other bamboos fade at 1.0–1.5 s and the picked copy at
		// 2.0–2.2 s. The overall light dims to 50 at 2.5–4.0 s, the bamboo light fades in at 4–5 s
		// and widens at 5.6–6.6 s, then light and white screen rise at 5.9–7.9 s.
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 255f,
			"to", 0f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnNonSelectedBambooUpdateCallBack",
			"easetype", iTween.EaseType.linear,
			"delay", 1f,
			"time", 0.5f));
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 255f,
			"to", 0f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnSelectedBambooUpdateCallBack",
			"easetype", iTween.EaseType.linear,
			"delay", 2f,
			"time", 0.2f));

		iTween.ValueTo (gameObject, iTween.Hash (
			"from", allLight.Color.a * 255f,
			"to", 50f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnAllLightUpdateFirstCallBack",
			"easetype", iTween.EaseType.easeInOutCubic,
			"delay", 2.5f,
			"time", 1.5f));

		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 0f,
			"to", 255f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnBambooLightUpdateCallBack",
			"easetype", iTween.EaseType.easeInOutCubic,
			"delay", 4f,
			"time", 1f));
		iTween.ScaleTo (bambooLight.gameObject, iTween.Hash (
			"x", 200f,
			"easetype", iTween.EaseType.linear,
			"delay", 5.6f,
			"time", 1f));

		// Rises from 50, where the dimming tween left the light.
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 50f,
			"to", 255f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnAllLightUpdateSecondCallBack",
			"easetype", iTween.EaseType.easeInOutCubic,
			"delay", 5.9f,
			"time", 2f));

		// GetItem runs after the last tween, which starts at 5.9 s and lasts 2 s, has ended at 7.9
		// s.
		Invoke ("GetItem", 8.2f);
	}

	//景品取得と竹アニメーション終了時に呼ぶ処理
	private void GetItem() {
		// Resets the stage while the white screen is fully opaque: hides the bamboos and cut mask,
		// restores top light alpha, sets the overall light to 100/255 at scale 100, and hides the
		// bamboo light at its starting spot.
		slashMask.SetActive (false);

		bambooGold.gameObject.SetActive (false);
		bambooSilver.gameObject.SetActive (false);
		bambooNormal.gameObject.SetActive (false);

		Color col = topLight.color;
		col.a = 1f;
		topLight.color = col;

		col = allLight.Color;
		col.a = 100f / 255f;
		allLight.Color = col;
		allLight.transform.localScale = new Vector2 (100f, 100f);

		col = bambooLight.Color;
		col.a = 0f;
		bambooLight.Color = col;
		bambooLight.transform.localPosition = new Vector2 (0f, 0f);
		bambooLight.transform.localScale = new Vector2 (10f, 100f);

		// The white screen fades from opaque to clear over 0.1–0.6 s; the delayed call at 0.6 s
		// then hides it and shows the item.
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 255f,
			"to", 0f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnWhiteScreenUpdateCallBack",
			"easetype", iTween.EaseType.easeInOutCubic,
			"delay", 0.1f,
			"time", 0.5f));

		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod (delegate () {
			whiteScreen.gameObject.SetActive (false);

			itemViewControl.ShowGetItem (gachaItem);
		}, 0.6f);
	}

	private void StartGachaAnimation()
	{
		// For App: the slide starts at 0.5 s, the bamboo move runs from 1.0 s for 3 s, and the
		// jitter runs from 1.2 s to 4.0 s. Other types get zero for every delay and duration.
		float slideMoveStartTime = (ConstManager.typeOfPublish == TypeOfPublish.App) ? 0.5f : 0f;
		float gachaMoveStartTime = (ConstManager.typeOfPublish == TypeOfPublish.App) ? slideMoveStartTime + 0.5f : 0f;
		float gachaMoveTime = (ConstManager.typeOfPublish == TypeOfPublish.App) ? 3f : 0f;
		float gachaMoveCenterTime = (ConstManager.typeOfPublish == TypeOfPublish.App) ? 0.2f : 0f;

		if (ConstManager.typeOfPublish == TypeOfPublish.App && kujiSEAudioSource != null) {
			kujiSEAudioSource.PlayOneShot (firstClip);
		}

		//ふすまスライド
		float shojiMove = SingletonMonoBehaviour<GachaCanvasController>.Instance.MainCanvasScaler.referenceResolution.x * 0.55f;
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 0f,
			"to", shojiMove,
			"time", 0.5f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnShojiUpdateCallBack",
			"easetype", iTween.EaseType.easeOutQuart));

		//カメラアタッチの震えのためのカメラ初期位置
		Vector3 cameraPos = Camera.main.transform.localPosition;
		//震え開始
		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod (delegate () {
			Camera.main.GetComponent<Reaktion.JitterMotion> ().enabled = true;
		}, gachaMoveStartTime + gachaMoveCenterTime);

		//震え終了
		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod (delegate () {
			Camera.main.GetComponent<Reaktion.JitterMotion> ().enabled = false;
			iTween.MoveTo (Camera.main.gameObject, iTween.Hash (
				"position", cameraPos,
				"islocal", true,
				"easetype", iTween.EaseType.easeInOutSine,
				"looptype", iTween.LoopType.none,
				"time", 0.3f));

			// Only from here do taps reach OnShortTap.
			didFinishedStartAnim = true;

			selectText.gameObject.SetActive (true);
		}, gachaMoveStartTime + gachaMoveTime);

		//電球とトップライトの光を強くする
		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 255f,
			"to", 75f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnTopLightUpdateCallBack",
			"easetype", iTween.EaseType.easeInQuart,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));

		//竹アニメーション
		iTween.ScaleTo (bambooLeaf.gameObject, iTween.Hash (
			"scale", Vector3.one * 1.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));
		// The leaf drops 2000 while growing 1.5x; the side bamboos part by 1000 each way, and the
		// background grows 1.2x and sinks 150, all in the same window.
		iTween.MoveTo (bambooLeaf.gameObject, iTween.Hash (
			"y", bambooLeaf.gameObject.transform.localPosition.y - 2000f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));

		iTween.ScaleTo (bambooLeft.gameObject, iTween.Hash (
			"scale", Vector3.one * 1.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));
		iTween.MoveTo (bambooLeft.gameObject, iTween.Hash (
			"x", bambooLeft.gameObject.transform.localPosition.x - 1000f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));

		iTween.ScaleTo (bambooRight.gameObject, iTween.Hash (
			"scale", Vector3.one * 1.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));
		iTween.MoveTo (bambooRight.gameObject, iTween.Hash (
			"x", bambooRight.gameObject.transform.localPosition.x + 1000f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));

		//背景アニメーション
		iTween.ScaleTo (backgroundPerspective, iTween.Hash (
			"scale", Vector3.one * 1.2f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));
		iTween.MoveTo (backgroundPerspective, iTween.Hash (
			"y", backgroundPerspective.transform.localPosition.y - 150f,
			"islocal", true,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none,
			"delay", gachaMoveStartTime,
			"time", gachaMoveTime));
	}

	private void BackMainScene()
	{
		GachaManager.onEndGacha = true;

		FadeManager.Instance.LoadLevel ("Top", 0.5f);
	}

	private void TweenOnShojiUpdateCallBack (float v) {
		// Opens the panels symmetrically: left to -v, right to +v.
		leftShoji.localPosition = new Vector2 (-v, leftShoji.localPosition.y);
		rightShoji.localPosition = new Vector2 (v, leftShoji.localPosition.y);
	}

	private void TweenOnTopLightUpdateCallBack (float v) {
		Color col = topLight.color;
		// Tween values run 0–255; dividing by 255 maps them to 0–1 alpha. The other alpha
		// callbacks do the same.
		col.a = v / 255;
		topLight.color = col;
	}

	private void TweenOnFlashImageUpdateCallBack (float v) {
		Color col = flashImage.color;
		col.a = v / 255;
		flashImage.color = col;
	}

	private void TweenOnBambooLightUpdateCallBack (float v) {
		Color col = bambooLight.Color;
		col.a = v / 255;
		bambooLight.Color = col;
	}

	/// <summary>
	/// Takes the colour of one dimmed bamboo (grey 0.2) with the tween's alpha and applies it to
	/// both unpicked bamboos and to their copies in the mask, so the copies also turn grey.
	/// </summary>
	private void TweenOnNonSelectedBambooUpdateCallBack (float v) {
		switch (selectedBamboo) {
		case TypeOfBamboo.Normal:
			Color silverGoldColor = bambooSilver.color;
			silverGoldColor.a = v / 255;
			bambooSilver.color = silverGoldColor;
			bambooGold.color = silverGoldColor;

			maskBambooSilver.GetComponent<Image> ().color = silverGoldColor;
			maskBambooGold.GetComponent<Image> ().color = silverGoldColor;
			break;
		case TypeOfBamboo.Silver:
			Color normalGoldColor = bambooNormal.color;
			normalGoldColor.a = v / 255;
			bambooNormal.color = normalGoldColor;
			bambooGold.color = normalGoldColor;

			maskBambooNormal.GetComponent<Image> ().color = normalGoldColor;
			maskBambooGold.GetComponent<Image> ().color = normalGoldColor;
			break;
		case TypeOfBamboo.Gold:
			Color normalSilverColor = bambooNormal.color;
			normalSilverColor.a = v / 255;
			bambooNormal.color = normalSilverColor;
			bambooSilver.color = normalSilverColor;

			maskBambooNormal.GetComponent<Image> ().color = normalSilverColor;
			maskBambooSilver.GetComponent<Image> ().color = normalSilverColor;
			break;
		}
	}

	/// <summary>
	/// Fades only the mask copy of the picked bamboo, using the on-screen bamboo's colour; the
	/// on-screen one stays until GetItem hides it.
	/// </summary>
	private void TweenOnSelectedBambooUpdateCallBack (float v) {
		switch (selectedBamboo) {
		case TypeOfBamboo.Normal:
			Color normalColor = bambooNormal.color;
			normalColor.a = v / 255;
			maskBambooNormal.GetComponent<Image> ().color = normalColor;
			break;
		case TypeOfBamboo.Silver:
			Color silverColor = bambooSilver.color;
			silverColor.a = v / 255;
			maskBambooSilver.GetComponent<Image> ().color = silverColor;
			break;
		case TypeOfBamboo.Gold:
			Color goldColor = bambooGold.color;
			goldColor.a = v / 255;
			maskBambooGold.GetComponent<Image> ().color = goldColor;
			break;
		}
	}

	private void TweenOnAllLightUpdateFirstCallBack (float v) {
		Color col = allLight.Color;
		col.a = v / 255;
		allLight.Color = col;
	}

	private void TweenOnAllLightUpdateSecondCallBack (float v) {
		Color col = allLight.Color;
		col.a = v / 255;
		allLight.Color = col;

		// Scale follows the value: v = 50 gives 200, v = 255 gives 610. The white screen shares
		// the alpha, so it is opaque when GetItem runs.
		allLight.transform.localScale = Vector2.one * (v * 2f + 100f);

		whiteScreen.color = new Color (whiteScreen.color.r, whiteScreen.color.g, whiteScreen.color.b, v / 255);
	}

	private void TweenOnWhiteScreenUpdateCallBack (float v) {
		Color col = whiteScreen.color;
		col.a = v / 255;
		whiteScreen.color = col;
	}
}
