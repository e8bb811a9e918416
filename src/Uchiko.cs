/*
 * Swings the object to 45° on z and back with a looping iTween, counting each time iTween reports
 * completion, and destroys the object after maxUchikoCount + 1 reports.
 */
using UnityEngine;

public class Uchiko : MonoBehaviour {
	
	
	private int uchikoCount = 0;
	public int maxUchikoCount = 3;
	// Use this for initialization
	void Start () {
		iTween.RotateTo(this.gameObject, iTween.Hash("z", 45, "time", 0.1, "islocal", true, "easeType", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong, "oncomplete", "OnUchikoAnimationComplete", "oncompletetarget", this.gameObject));
	}
	
	private void OnUchikoAnimationComplete() {
		uchikoCount++;
		// With the default of 3, the object is destroyed on the fourth report; in fever,
		// UchikoSystem sets 1, so on the second.
		if(uchikoCount > maxUchikoCount) {
			Destroy(this.gameObject);
		}
	}
}
