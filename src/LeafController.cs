/*
 * Drives the leaf that starts fever mode. Once a second it adds the session time to the saved play
 * time, and it starts a fall whenever the sum is a multiple of fallFeverLeafInterval.
 * StartAnimationGetLeafByTamate instead raises the leaf from a given point and then drops it. A
 * fall is five left-right sweeps chained through iTween completion callbacks that share fallCount.
 * Tapping the leaf hides it, spawns a blast and starts the fever.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeafController : MonoBehaviour {

	public GameObject blastEffectPrefab;

	[HideInInspector]
		public Image leafImage;
	/// <summary>
	/// Loaded once in Start; each check adds the session time to it.
	/// </summary>
	int saveDataPlayTime;
	int fallCount;
	bool isTapLeaf;

	void Start () {
		leafImage = transform.GetComponent<Image>();
		leafImage.enabled = false;

		saveDataPlayTime = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadPlayTimeData();

		InvokeRepeating("CheckFeverLeaf", 1, 1);
	}

	void CheckFeverLeaf()
	{
		//プレイ時間の合算を取得する
		int playTime = saveDataPlayTime;
		playTime += Mathf.RoundToInt(Time.time);

		// Example: a saved 590 plus a Time.time of about 10 gives 600, so a fall starts.
		if (playTime % ConstManager.fallFeverLeafInterval == 0) {
			//紅葉降りを開始する
			StartFallLeafAnimation ();
		}
	}

	void Update()
	{
		// While the additional UI is shown, leaf taps are ignored.
		if(SingletonMonoBehaviour<AdditionalUIManager>.Instance.displayAdditionalUI){

		}
		else {
			if (Input.touchCount > 0 || Input.GetMouseButton(0)){

				if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
					Touch touch = Input.GetTouch (0);
					OnGetInput(touch.position);
				}
				else{
					OnGetInput(Input.mousePosition);
				}
			}
		}
	}

	// シーン上の２D物体を選択
	void OnGetInput(Vector2 inputPos) {
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(inputPos);
		Collider2D col2d = Physics2D.OverlapPoint(worldPoint);
		if (col2d == null) {
			return;
		}

		if(col2d.transform.gameObject.name.Equals("Leaf")==false){
			return;
		}

		// A held touch calls this every frame. The flag blocks repeats until the 0.5s delay clears
		// it and starts the 20 second fever; the hidden leaf's collider is off, so it cannot be
		// tapped again until it shows once more.
		if (isTapLeaf) {
			return;
		}
		isTapLeaf = true;
		leafImage.enabled = false;
		this.GetComponent<Collider2D> ().enabled = false;
		GameObject mySpriteObj = (GameObject)Instantiate(blastEffectPrefab, new Vector3(0,0,0), Quaternion.identity);
		mySpriteObj.transform.SetParent(this.transform.parent, false);
		mySpriteObj.transform.localPosition = this.transform.localPosition;

		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
			isTapLeaf = false;
			SingletonMonoBehaviour<TopViewController>.Instance.StartFeverMode(20f);
		}, 0.5f);
	}

	//たまてが受け取った時の紅葉定義
	public void StartAnimationGetLeafByTamate(Vector2 localPosition){
		// A leaf already on screen, whether rising or falling, makes this call do nothing.
		if (leafImage.enabled) {

			return;
		}

		leafImage.enabled = true;
		leafImage.rectTransform.localPosition = localPosition;
		// The collider stays off while rising, so the leaf can't be tapped before it starts
		// falling.
		this.GetComponent<Collider2D> ().enabled = false;
		//上に上っていく
		var goalY = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.y * 0.6f;
		iTween.ValueTo(this.gameObject, iTween.Hash("from", localPosition.y, "to", goalY, "onupdatetarget", this.gameObject, "onupdate", "TweenOnLeafRisingUpdateCallBack", "easetype", iTween.EaseType.easeInExpo, 
			"delay", 0.3f, "time", 1.0f, "oncomplete", "CompleteLeafRisingAnimation", "oncompletetarget", this.gameObject));
	}


	//たまてが受け取った時の紅葉Tweenのコールバック
	void TweenOnLeafRisingUpdateCallBack(float v)
	{
		leafImage.rectTransform.localPosition = new Vector2(leafImage.rectTransform.localPosition.x, v);
	}

	void CompleteLeafRisingAnimation()
	{
		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{	
			this.GetComponent<Collider2D> ().enabled = true;
			var referenceResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;

			leafImage.rectTransform.localPosition = new Vector2(referenceResolution.x/2.0f, referenceResolution.y/2.0f);

			//紅葉を降らせる
			fallCount = -1;
			CompleteRotateAnimation();
		}, 0.5f);
	}


	public void StartFallLeafAnimation()
	{
		if (leafImage.enabled) {

			return;
		}

		leafImage.enabled = true;
		this.GetComponent<Collider2D>().enabled = true;
		var referenceResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;

		leafImage.rectTransform.localPosition = new Vector2(referenceResolution.x/2.0f, referenceResolution.y/2.0f);

		// Starts at -1 because CompleteRotateAnimation increments first, so the first sweep runs
		// with 0.
		fallCount = -1;
		CompleteRotateAnimation();
	}

	void CompleteRotateAnimation()
	{
		//紅葉を左右に回転しながら降らせる
		fallCount++;
		var referenceResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;

		// Even counts sweep from 75 units past the right half-width to 75 past the left, and odd
		// counts sweep back. Each sweep starts 0.4 of the half-height lower: with H the reference
		// height, count 0 moves y from H/2 to 0.3H, and count 4 from -0.3H to -0.5H.
		var sp = new Vector2(fallCount % 2 == 0 ? 75 + (referenceResolution.x/2.0f) : -75 - (referenceResolution.x/2.0f),(1 - 0.4f * fallCount) * referenceResolution.y/2.0f);
		var ep = new Vector2( fallCount % 2 != 0 ? 75 + (referenceResolution.x/2.0f) : -75 - (referenceResolution.x/2.0f),(0.6f - 0.4f * fallCount) * referenceResolution.y/2.0f);
		Vector3[] points = CreateBazier(GuiToWorldPoint(sp), GuiToWorldPoint(ep));
		iTween.MoveTo(leafImage.gameObject, iTween.Hash("path", points, "speed", 2.5f, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "CompleteFallAnimation", "oncompletetarget", this.gameObject));
	}

	void CompleteFallAnimation()
	{
		// Counts 0 to 4 make five sweeps. After the last one the leaf hides, which lets the next
		// fall start.
		if (fallCount < 4) {
			//紅葉の回転を左右に180°切り替える
			Vector3 rotation = (fallCount % 2 != 0) ? 
				new Vector3(0,0,180) : new Vector3(0,0,0);
			// Flips the leaf 180° between sweeps: 180 after odd counts, 0 after even ones.
			leafImage.rectTransform.localRotation = Quaternion.Euler(rotation);
			CompleteRotateAnimation();
		} else {
			leafImage.enabled = false;
			this.GetComponent<Collider2D> ().enabled = false;
		}
	}

	//ベジエ作成用の関数 ワールド座標で作る
	Vector3[] CreateBazier(Vector2 sp, Vector2 ep){
		// sp.x and ep.x are mirror values that sum to 0, so both control points sit at x 0, scaled
		// by 0.2 and 0.4 from the negated sum of the heights.
		var cpTemp = new Vector2(sp.x + ep.x, -1f * (sp.y + ep.y)) * 0.2f;
		var epTemp = new Vector2(sp.x + ep.x, -1f * (sp.y + ep.y)) * 0.4f;

		Bezier bezier = new Bezier(sp, cpTemp, epTemp, ep);
		Vector3[] v = new Vector3[6];
		for (int i = 0; i < v.Length; i++) {
			// Six samples at t = 0, 0.2 and so on up to 1.0 form the iTween path.
			v[i] = bezier.GetPointAtTime(0.2f * i);
		}
		return v;
	}


	//スクリーン座標をワールド座標に変換する関数
	Vector2 GuiToWorldPoint(Vector2 position){
		var mainCanvasTransform = CanvasController.Instance.gameObject.GetComponent<RectTransform> ();
		// Only scales by the canvas's local scale; no camera or offset is applied.
		var adjustValue = new Vector2 (position.x * mainCanvasTransform.localScale.x, position.y * mainCanvasTransform.localScale.y);
		return adjustValue;
	}
}
