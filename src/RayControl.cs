/*
 * Animates one light ray: it picks a random alpha, sway angle, size and period, then an endless
 * ping-pong tween fades and turns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RayControl : MonoBehaviour {

	Image image;

	float defaultAlpha;
	float defaultRotation;
	float rotationRatio;
	float animationDuration;
	RectTransform myTransform;

	void Start () {
		myTransform = transform.GetComponent<RectTransform>();
		image = transform.GetComponent<Image>();

		StartRayAnimation();
	}

	void StartRayAnimation(){
		// Alpha is on a 0 to 255 scale, so 30 to 70 becomes about 0.12 to 0.27 in SetImageAlpha.
		defaultAlpha = Random.Range(30.0f, 70.0f);
		SetImageAlpha(defaultAlpha);
		rotationRatio = Random.Range(-80f, 80f);
		defaultRotation = myTransform.localRotation.eulerAngles.z;

		myTransform.localScale = new Vector2(Random.Range(10.0f, 30.0f), Random.Range(0.8f, 3.0f));

		animationDuration = Random.Range(20.0f, 30.0f);
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 100.0f, "to", 0.0f, "onupdatetarget", this.gameObject, "onupdate", "TweenOnRayUpdateCallBack", 
				"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", animationDuration));
	}

	void TweenOnRayUpdateCallBack(float v){
		// v moves between 100 and 0: with defaultAlpha 50 and v 50, the alpha is 25/255 and the
		// ray turns by half of rotationRatio.
		SetImageAlpha(defaultAlpha * v * 0.01f);
		myTransform.rotation = Quaternion.Euler(0,0,defaultRotation + (rotationRatio * v * 0.01f));
	}

	void TweenOnRayCompleteCallBack()
	{
		myTransform.rotation = Quaternion.Euler(0,0,Random.Range(0.0f, 360.0f));
		StartRayAnimation();
	}

	void SetImageAlpha(float alpha){
		Color color = image.color;
		color.a = alpha / 255;
		image.color = color;
	}
}
