/*
 * Runs callbacks after a delay through coroutines on one shared singleton, so all callers' pending
 * calls live on the same component.
 */
using UnityEngine;
using System.Collections;

public class CustomMethodManager : SingletonMonoBehaviour<CustomMethodManager> {

	[HideInInspector]
	public delegate void DelayMethodHandler();

	void Start () {
		SettingOnStart ();
	}

	void SettingOnStart()
	{
		if (this != SingletonMonoBehaviour<CustomMethodManager>.Instance) {
			Destroy (this);
			return;
		}
	}
		
	public void DoDelayMethod(DelayMethodHandler handler, float delayTime) {
		StartCoroutine(WaitForDoSomething(handler, delayTime));
	}

	//DoDelayMethodを止める場合
	public void StopDelayMethod()
	{
		// Cancels every pending delayed call from any caller, not only the caller's own.
		StopAllCoroutines ();
	}
		
	private IEnumerator WaitForDoSomething(DelayMethodHandler handler, float delayTime) {
		
		yield return new WaitForSeconds(delayTime);
		if (handler != null) {
			handler ();
		}
	}
}
