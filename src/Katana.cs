/*
 * Shows one sword on the UI and changes its sprite by a hit counter. Setting PonPonCount picks a
 * damaged or broken image, some of them after a delay through CustomMethodManager.
 * DestroyWithAnimation shrinks the object to zero with iTween, then destroys it and runs the
 * caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Katana : MonoBehaviour
{
	public delegate void DestroyKatanaHandler();
	
	public Sprite katanaDagamed0;
	public Sprite katanaDagamed1;
	public Sprite katanaDagamed2;
	public Sprite katanaBroken;
	
	[HideInInspector]
	public int katanaIndex;
	private int ponponCount = 0;
	[HideInInspector]
	public int PonPonCount {
		get{
			return ponponCount;
		}
		set{
			ponponCount = value;
			// Counts 2 and 1 change the sprite 0.4 s later, and -1 changes it 0.7 s later. A count
			// of 0 changes it at once, and any other value, such as 3, falls back to
			// katanaDagamed0 at once.
			switch(ponponCount) {
			case -1:
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
					this.gameObject.GetComponent<Image>().sprite = katanaBroken;
					}, 0.7f);
				break;
			case 2:
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
					this.gameObject.GetComponent<Image>().sprite = katanaDagamed0;
					}, 0.4f);
				break;
			case 1:
				SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(()=>{
					this.gameObject.GetComponent<Image>().sprite = katanaDagamed1;
					}, 0.4f);
				break;
			case 0:
				this.gameObject.GetComponent<Image>().sprite = katanaDagamed2;
				break;
			default:
				this.gameObject.GetComponent<Image>().sprite = katanaDagamed0;
				break;
			}
		}
	}
	
	public void ChangeKatanaSprite(Sprite sprite) {
		gameObject.GetComponent<Image>().sprite = sprite;
	}
	
	public void DestroyWithAnimation(float delay, float duration, DestroyKatanaHandler onDestroyKatana) {
		// When the shrink ends, iTween calls OnDestroyAnimationComplete by name on this object and
		// passes it the callback through oncompleteparams.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", duration, "delay", delay, "islocal", true, "easeType", iTween.EaseType.easeInBack, "looptype", iTween.LoopType.none, "oncomplete", "OnDestroyAnimationComplete", "oncompletetarget", this.gameObject, "oncompleteparams", onDestroyKatana));
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the callback still runs on a live object.
	/// </summary>
	private void OnDestroyAnimationComplete(DestroyKatanaHandler onDestroyKatana) {
		Destroy(this.gameObject);
		if(onDestroyKatana != null) {
			onDestroyKatana();
		}
	}
}
