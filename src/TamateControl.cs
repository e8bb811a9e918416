/*
 * Drops a treasure box onto the play area at fixed play-time intervals and opens it when the
 * player taps it. A once-per-second check spawns the box only when none exists. Update turns touch
 * or mouse input into a hit test, and the tap handler runs effects and a random reward. A delayed
 * cleanup destroys the box and clears the state, which lets the next box spawn.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class TamateControl : MonoBehaviour
{

		public LeafController leafController;
		public GameObject tamatePrefab;
		public GameObject coinBase;
		public Sprite openSprite;
		public Sprite closeSprite;
		public GameObject smokeEffectPrefab;

		public AudioClip bonAudioClip;
		public AudioSource audioSource;

		/// <summary>
		/// Play time in seconds loaded from the save data at Start. The timer's seconds are added
		/// to it to get total play time.
		/// </summary>
		private int saveDataPlayTime;
		private Image tamate;

		private bool isOpenTamate = false;

		// Use this for initialization
		void Start ()
		{
				//global save data play time
				saveDataPlayTime = SingletonMonoBehaviour<SaveDataManager>.Instance.LoadPlayTimeData ();
				Debug.Log ("saveDataPlayTime = " + saveDataPlayTime);

				// The first check runs after one second, and each later check runs one second
				// after the one before it.
				InvokeRepeating ("CheckFallTamate", 1f, 1f);

		}

		void CheckFallTamate ()
		{
				// Total play time is the saved time plus this session's rounded seconds, e.g. 100
				// saved plus 20.4 running gives 120.
				int totalPlayTime = saveDataPlayTime + Mathf.RoundToInt (Time.time);

				// A box spawns only when the total is an exact multiple of the interval and no box
				// is currently shown.
				if (totalPlayTime % ConstManager.fallTamateInterval == 0 && tamate == null) {
						//たまて発生 -> たまて + 座布団
						GameObject tamateGo = Instantiate (tamatePrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
						tamateGo.transform.SetParent (this.transform, false);
						// The box starts high above the view, and its position tween ends 180
						// units above the coin base.
						tamateGo.transform.localPosition = new Vector2 (40, 1500);
						tamate = tamateGo.GetComponent<Image> ();
						tamate.sprite = closeSprite;
						tamate.GetComponent<uTweenPosition> ().to = new Vector3 (40, coinBase.transform.localPosition.y + 180f, 0f);
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				
				// Input is ignored while the additional UI is shown, so taps on that UI cannot
				// open the box.
				if (!SingletonMonoBehaviour<AdditionalUIManager>.Instance.displayAdditionalUI) {
						if (Input.touchCount > 0 || Input.GetMouseButton (0)) {
								if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

										// On mobile the first touch is read, and elsewhere the
										// mouse position is used.
										Touch touch = Input.GetTouch (0);
										OnGetInput (touch.position);
								} else {
										OnGetInput (Input.mousePosition);
								}			
						}	
				}
	
		}

		void OnGetInput (Vector2 inputPos)
		{
			
				// The screen point is turned into a world point and tested against 2D colliders,
				// so a tap counts only if it lands on a collider tagged as the box.
				Vector3 vec = Camera.main.ScreenToWorldPoint (inputPos);
				Collider2D col = Physics2D.OverlapPoint (vec);
		
				if (col == null) {
						return;
				}
			
				if (!col.transform.gameObject.CompareTag ("Tamate")) {
						return;
				}
			
				if (tamate == null) {
						return;
				}
			
				// Update calls this every frame while input is held, so this flag makes one box
				// open only once.
				if (isOpenTamate) {
						return;
				}
				isOpenTamate = true;
			
				tamate.sprite = openSprite;
			
				if (bonAudioClip) {
						audioSource.PlayOneShot (bonAudioClip);
				}
			
				//たまてボンのエフェクト
				int smokeCount = 10;
				for (int i = 0; i < smokeCount; i++) {
						GameObject go = Instantiate (smokeEffectPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
						go.transform.SetParent (transform, false);
						go.transform.localPosition = new Vector2 (tamate.transform.localPosition.x + UnityEngine.Random.Range (-50f, 50f), tamate.transform.localPosition.y + UnityEngine.Random.Range (-50f, 50f));
				}
			
				// The reward has three bands: below 0.3 gives the leaf animation (30%), 0.3 up to
				// 0.8 gives the video alert after 0.5 s (50%), and the remaining 20% generates
				// coins.
				float ran = UnityEngine.Random.Range (0f, 1f);
				if (ran < 0.3f) {
						//葉っぱ祭り
						leafController.StartAnimationGetLeafByTamate (new Vector2 (tamate.transform.localPosition.x, tamate.transform.localPosition.y + 50));
				} else if (ran >= 0.3f && ran < 0.8f) {
						//広告
						//空入力で表示する動画
						SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod (delegate {
								SingletonMonoBehaviour<AdditionalUIManager>.Instance.ShowVideoAlert ();
						}, 0.5f);
				} else {
						//コインゲット
						SingletonMonoBehaviour<CoinSystemManager>.Instance.GenerateCoin (10000, 20, tamate.transform.localPosition, true);
				}
			
			
			
				// The fade runs from 0.9 s to 1.4 s, which finishes before the 1.5 s cleanup
				// destroys the box.
				iTween.ValueTo (gameObject, iTween.Hash (
			"from", 1.0f,
			"to", 0.0f,
			"onupdatetarget", gameObject,
			"onupdate", "TweenOnTamateUpdateCallBack",
			"easetype", iTween.EaseType.linear,
			"delay", 0.9f,
			"time", 0.5f
		));
			
			
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod (delegate {
						Destroy (tamate.gameObject);
						tamate = null;
						isOpenTamate = false;
				}, 1.5f);
		}

		//座布団消失
		void TweenOnTamateUpdateCallBack (float v)
		{
				// This guards against the tween still calling back after the cleanup has cleared
				// the box.
				if (tamate == null) {
						return;
				}
		
				Color c = tamate.color;
				c.a = v;
				tamate.color = c;
		}


}
