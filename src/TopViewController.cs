/*
 * Runs the top screen and switches fever mode on and off. Start returns to the start scene if the
 * Manager object is missing. It also resets fever mode and may show an ad after a gacha.
 * StartFeverMode schedules its own stop after the given duration, and resuming the app shows an
 * interstitial ad.
 */
using UnityEngine;

public class TopViewController : SingletonMonoBehaviour<TopViewController>
{

		[SerializeField]
		private GameObject feverEffect;

		private bool isFeverMode = false;

		[HideInInspector]
		public bool IsFeverMode {
				get {
						return isFeverMode;
				}
				set {
			
				}
		}

		void OnApplicationPause (bool pauseStatus)
		{
				//一時中断からのリジューム
				if (pauseStatus) {
						
				} else {
	
						// A false pause status means the app is returning to the foreground.
						SingletonMonoBehaviour<AdManager>.Instance.ShowInterstitialAd ();

				}
		}

		// Use this for initialization
		void Start ()
		{
		
				GameObject managerGo = GameObject.Find ("Manager");
		
				if (managerGo == null) {
			
						// If no Manager object exists, the shared managers were not loaded, so the
						// start scene is loaded instead.
						Debug.LogError ("Error(Manager Nothing) -> Go Back Top View");
						Application.LoadLevel ("StartLoad");
			
				} else {
						Debug.Log ("Manager Exist");
				}
		
				// This ensures every visit begins with normal BGM and the fever effect hidden.
				StopFeverMode ();
			
				//ガチャ終了
				if (GachaManager.onEndGacha) {

						// The flag is cleared first, so the ad roll happens once per gacha.
						GachaManager.onEndGacha = false;
						Debug.Log ("OnENdGacha = TRUE");
						float ran = UnityEngine.Random.Range (0f, 1f);

						// The ad frequency is stored as a string and parsed with the invariant
						// culture, so a decimal point reads the same in every locale.
						if (ran < float.Parse(ConstManager.adFreqAfterKuji, System.Globalization.CultureInfo.InvariantCulture)) {
				
								//広告のみ表示
								SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod (delegate {
										SingletonMonoBehaviour<AdManager>.Instance.ShowInterstitialAd ();
								}, 3.0f);
						}
                }
		
		}

		//フィーバーモード開始
		public void StartFeverMode (float duration)
		{
				isFeverMode = true;
				SingletonMonoBehaviour<SoundManager>.Instance.PlayFeverBGM ();
				feverEffect.SetActive (true);
				SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossFeverCount ();
				SingletonMonoBehaviour<DailyDataManager>.Instance.AddDailyFeverCount ();
				// A stop left over from an earlier call is cancelled, so it cannot end this fever
				// early.
				CancelInvoke ("StopFeverMode");
				Invoke ("StopFeverMode", duration);
		}

		//フィーバーモード終了
		public void StopFeverMode ()
		{
				SingletonMonoBehaviour<SoundManager>.Instance.PlayNormalBGM ();
				feverEffect.SetActive (false);
				isFeverMode = false;
		}
	
}
