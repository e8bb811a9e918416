/*
 * Turns taps on swords into hits. Update reads the first touch or a mouse click while no
 * additional UI is shown. OnShortTap drops the tap unless the 2D collider under it is tagged
 * KATANA and no UCHIKO child exists. An accepted tap adds to the play counters and plays a hit
 * animation at the tap point in canvas units. In fever one tap removes the sword; otherwise the
 * third hit does, and smoke and a character or coins then appear where the sword was.
 */
using UnityEngine;

public class UchikoSystem : MonoBehaviour {

	public GameObject uchikoParticlePrefab;
	public GameObject uchikoPrefab;
	public GameObject smokeEffectPrefab;
	public GameObject characterControllerPrefab;
	public AudioClip ponponAudioClip;
	public AudioClip bonAudioClip;
	
	/// <summary>
	/// Taken from this object at Start; every sound here plays through it.
	/// </summary>
	private AudioSource audioSource;
	
	void OnEnable() {
	}
	
	void OnDisable() {
	}
	// Use this for initialization
	void Start () {
		this.audioSource = this.gameObject.GetComponent<AudioSource>();
	} 
	
	// Update is called once per frame
	void Update () {
		// Taps are ignored while an additional UI panel is shown.
		if(!SingletonMonoBehaviour<AdditionalUIManager>.Instance.displayAdditionalUI) {
			if((Input.touchCount > 0 || Input.GetMouseButtonDown(0))) {
				// On phones the first touch counts only in its Began phase, so holding a finger
				// does not repeat hits; elsewhere a mouse press counts.
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					if(Input.touches[0].phase == TouchPhase.Began) {
						var touch = Input.GetTouch(0);
						OnShortTap(touch.position);
					}
				} else  if (Input.GetMouseButtonDown(0)) {
					OnShortTap(Input.mousePosition);
				}
			}
			
		}
	}
	
	private void OnShortTap(Vector2 tapPos) {
		// Converts the screen point to world space with Camera.main, and OverlapPoint returns a 2D
		// collider at that point, or null.
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(tapPos);
		Collider2D hitObject = Physics2D.OverlapPoint(worldPoint);
		
		
		if(hitObject == null) {
			return;
		}
		if(!hitObject.transform.gameObject.tag.Equals("KATANA")) {
			return;
		}
		
		int uchikoCount = 0;
		// While any child tagged UCHIKO exists, the tap is dropped.
		foreach(Transform child in this.transform) {
			if(child.tag.Equals("UCHIKO")) {
				uchikoCount++;
			}
		}
		if(uchikoCount > 0) {
			return;
		}
		
		
		// The counters go up before the sword's state is checked, so a tap on a sword at count 3
		// still counts but starts no hit.
		SingletonMonoBehaviour<GrossPlayDataManager>.Instance.AddGrossPonponCount();
		SingletonMonoBehaviour<DailyDataManager>.Instance.AddDailyPonponCount();
		SingletonMonoBehaviour<RoomListManager>.Instance.AddPonponCountInRoom();
		
		Katana katana = hitObject.transform.gameObject.GetComponent<Katana>();
		if(SingletonMonoBehaviour<TopViewController>.Instance.IsFeverMode) {
			if(this.ponponAudioClip) {
				audioSource.PlayOneShot(ponponAudioClip);
			}
			
			Vector2 refResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;
			
			// Scales by reference resolution over screen size and moves the origin to the centre.
			// With a 750×1334 reference on a 1080×1920 screen, a tap at (540, 960) gives (0, 0),
			// and one at (1080, 1920) gives (375, 667).
			Vector2 sTouchPos = new Vector2((tapPos.x * refResolution.x / Screen.width) - refResolution.x / 2, (tapPos.y * refResolution.y / Screen.height) - refResolution.y / 2);
			
			// In fever, the hit animation ends after two completion reports instead of four.
			this.PlayUchikoAnimationInFever(sTouchPos);
			
			// The position is read now, because the sword object is destroyed before the delayed
			// effects run.
			Vector2 katanaPos = hitObject.transform.localPosition;
			float duration = 0.1f;
			float delay = 0.1f;
			// The shrink starts after 0.1 s and takes 0.1 s, so smoke and the character come at
			// 0.3 s, once the sword is gone.
			SingletonMonoBehaviour<KatanaSystem>.Instance.DestroyKatanaWithIndex(katana.katanaIndex, delay, duration);
			
			SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
				this.PlaySmokeEffectWithIsFever(katanaPos, true);
			}, delay + duration + 0.1f);
			
			SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
				this.ShowCharacter(katanaPos);
			}, delay + duration + 0.1f);
		}else if(Random.Range(0f, 1f) > 0f) {
			// New swords start at 0, so taps one and two raise the count to 1 and 2, and the
			// third, at 2, raises it to 3 and removes the sword.
			if(katana.PonPonCount >= 0 && katana.PonPonCount < 2) {
				this.PlusPonponCount(katana);
				Vector2 refResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;
				Vector2 sTouchPos = new Vector2((tapPos.x * refResolution.x / Screen.width) - refResolution.x / 2, (tapPos.y * refResolution.y / Screen.height) - refResolution.y / 2);
				
				//ponpon
				this.PlayUchikoAnimation(sTouchPos);
				this.PlayUchikoParticle(sTouchPos);
			} else if(katana.PonPonCount == 2) {
				this.PlusPonponCount(katana);
				Vector2 refResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;
				Vector2 sTouchPos = new Vector2((tapPos.x * refResolution.x / Screen.width) - refResolution.x / 2, (tapPos.y * refResolution.y / Screen.height) - refResolution.y / 2);
				
				//ponpon
				this.PlayUchikoAnimation(sTouchPos);
				this.PlayUchikoParticle(sTouchPos);
				Vector2 katanaPos = hitObject.transform.localPosition;
				float duration = 0.1f;
				// With a 0.6 s delay and 0.1 s duration, smoke and the character follow at 0.8 s.
				float delay = 0.6f;
				SingletonMonoBehaviour<KatanaSystem>.Instance.DestroyKatanaWithIndex(katana.katanaIndex, delay, duration);
				
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
					this.PlaySmokeEffect(katanaPos);
				}, delay + duration + 0.1f);
				
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
					this.ShowCharacter(katanaPos);
				}, delay + duration + 0.1f);
			}
			
			
		} else {
			// -1 shows the broken sprite 0.7 s later; the sword then shrinks from 1.5 s, with no
			// smoke or character.
			katana.PonPonCount = -1;
			Vector2 refResolution = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution;
			Vector2 sTouchPos = new Vector2((tapPos.x * refResolution.x / Screen.width) - refResolution.x / 2, (tapPos.y * refResolution.y / Screen.height) - refResolution.y / 2);
			
			//ponpon
			this.PlayUchikoAnimation(sTouchPos);
			this.PlayUchikoParticle(sTouchPos);
			
			if(this.ponponAudioClip) {
				audioSource.PlayOneShot(ponponAudioClip);
			}
			
			float duration = 0.1f;
			float delay = 1.5f;
			
			SingletonMonoBehaviour<KatanaSystem>.Instance.DestroyKatanaWithIndex(katana.katanaIndex, delay, duration);
		}
	}
	
	private void PlusPonponCount(Katana katana) {
		// Goes through the PonPonCount setter, which picks the new sprite.
		katana.PonPonCount++;
		if(this.ponponAudioClip) {
			audioSource.PlayOneShot(ponponAudioClip);
		}
	}
	
	public void PlaySmokeEffect(Vector2 pos) {
		this.PlaySmokeEffectWithIsFever(pos, false);
	}
	
	public void PlaySmokeEffectWithIsFever(Vector2 pos, bool isFever) {
		if(!this.smokeEffectPrefab) {
			return;
		}
		if(this.bonAudioClip) {
			audioSource.PlayOneShot(bonAudioClip);
		}
		// Android gets fewer smoke objects: 3 instead of 10, or 1 instead of 2 in fever.
		int smokeCount = isFever ? 2 : 10;
		if(Application.platform == RuntimePlatform.Android) {
			smokeCount = isFever ? 1 : 3;
		}
		for(int i = 0; i < smokeCount; i++) {
			GameObject smokeObj = (GameObject)Instantiate(this.smokeEffectPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			
			// Passing false keeps the local values, so the position below is in this object's
			// space.
			smokeObj.transform.SetParent(this.transform, false);
			smokeObj.transform.localPosition = new Vector2(pos.x + UnityEngine.Random.Range(-50f, 50f), pos.y + UnityEngine.Random.Range(-50f, 50f));
		}
		// This runs after the removal has finished, so clearing the last sword can schedule an
		// interstitial ad 5 s later.
		if(SingletonMonoBehaviour<KatanaSystem>.Instance.CurrentKatanaCount() == 0) {
			float percent = UnityEngine.Random.Range(0f, 1f);
			// adFreqOnCleanAll is parsed as the chance of an ad, from 0 to 1, with a dot as decimal
			// separator in every locale. If the string cannot be parsed, float.Parse throws.
			if(percent < float.Parse(ConstManager.adFreqOnCleanAll, System.Globalization.CultureInfo.InvariantCulture)) {
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
					SingletonMonoBehaviour<AdManager>.Instance.ShowInterstitialAd();
				}, 5f);
			}
		}
	}
	
	public void ShowCharacter(Vector2 pos) {
		if(!this.characterControllerPrefab) {
			return;
		}
		// In this publish type no character is created; coins are generated instead, for a
		// character id picked by chance.
		if(ConstManager.typeOfPublish == TypeOfPublish.TestNinmuCharaNothing) {
			int charID = 3;
			int baseCoin = 200;
			float perc = Random.Range(0f, 1f);
			// perc below 0.6 keeps id 3 and 200 coins; 0.6–0.75 gives 4 and 300, 0.75–0.88 gives 6
			// and 400, 0.88–0.97 gives 10 and 800, and 0.97 up gives 16 and 2000.
			if (perc >= 0.6 && perc < 0.75) {
				charID = 4;
				baseCoin = 300;
			} else if(perc >= 0.75 && perc < 0.88) {
				charID = 6;
				baseCoin = 400;
			} else if(perc >= 0.88 && perc < 0.97) {
				charID = 10;
				baseCoin = 800;
			} else if (perc >= 0.97) {
				charID = 16;
				baseCoin = 2000;
			}
			int boostPercentOfRoomItem = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetBoostPercentRoomItem();
			// Example: 400 with a 25% room boost gives 500. Fever triples it to 1500, and the
			// random factor with truncation gives 1425 to 1650 coins.
			baseCoin = Mathf.RoundToInt(baseCoin * (1f + (float)boostPercentOfRoomItem / 100f));
			if(SingletonMonoBehaviour<TopViewController>.Instance.IsFeverMode) {
				baseCoin *= 3;
			}
			SingletonMonoBehaviour<CoinSystemManager>.Instance.GenerateCoin((int)((float)baseCoin * Random.Range(0.95f, 1.1f)), charID, pos, true);
			return;
		}
		
		GameObject characterObj = (GameObject)Instantiate(this.characterControllerPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		characterObj.transform.SetParent(this.transform, false);
		// Starts at 0.3 scale and grows to full size with an elastic ease over 0.5 s; iTween then
		// calls OnShowCharacterComplete on this object with the character.
		characterObj.transform.localScale = Vector3.one * 0.3f;
		characterObj.transform.localPosition = pos;
		Debug.Log("TEST");
		iTween.ScaleTo(characterObj, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic, "looptype", iTween.LoopType.none, "oncomplete", "OnShowCharacterComplete", "oncompletetarget", this.gameObject, "oncompleteparams", characterObj));
	}
	
	private void OnShowCharacterComplete(GameObject character) {
		// The character stays 1.5 s in fever, otherwise 3 s. HideCharacter runs 0.5 s before
		// destruction, and Unity's null check skips a character that is already destroyed.
		float delay = SingletonMonoBehaviour<TopViewController>.Instance.IsFeverMode ? 1.5f : 3f;
		SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
			if(character != null) {
				character.GetComponent<CharacterController>().HideCharacter();
			}
		}, delay - 0.5f);
		Destroy(character, delay);
	}
	
	public void PlayUchikoAnimation(Vector2 touchPosition) {
		if(!this.uchikoPrefab) {
			return;
		}
        GameObject uchikoObj = (GameObject)Instantiate(this.uchikoPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		uchikoObj.transform.SetParent(this.transform, false);
		// Placed 5 units right of and 5 units below the tap point.
		uchikoObj.transform.localPosition = new Vector2(touchPosition.x + 5f, touchPosition.y - 5f);
	}
	
	public void PlayUchikoAnimationInFever(Vector2 touchPosition) {
		if(!this.uchikoPrefab) {
			return;
		}
		GameObject uchikoObj = (GameObject)Instantiate(this.uchikoPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		uchikoObj.transform.SetParent(this.transform, false);
		uchikoObj.transform.localPosition = new Vector2(touchPosition.x + 5f, touchPosition.y - 5f);
		
		// Uchiko reads this only when a swing ends, so setting it after Instantiate takes effect.
		uchikoObj.GetComponent<Uchiko>().maxUchikoCount = 1;
	}
	
	public void PlayUchikoParticle(Vector2 touchPosition) {
		if(!this.uchikoParticlePrefab) {
			return;
		}
		GameObject uchikoParticleObj = (GameObject)Instantiate(this.uchikoParticlePrefab, new Vector3(0, 0, 0), Quaternion.identity);
		
		uchikoParticleObj.transform.SetParent(this.transform, false);
		// The particle object is scaled up 150 times and placed at the tap point in this object's
		// local space.
		uchikoParticleObj.transform.localScale = Vector3.one * 150f;
		uchikoParticleObj.transform.localPosition = touchPosition;
	}
}
