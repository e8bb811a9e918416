/*
 * Sizes the gacha canvas on first use: the reference resolution and background size are picked
 * from the screen aspect once and cached. Any component other than the shared Instance destroys
 * itself in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaCanvasController : SingletonMonoBehaviour<GachaCanvasController>
{
	private CanvasScaler mainCanvasScaler;

	public RectTransform backgroundRectTransform;

	public CanvasScaler MainCanvasScaler {
		get {
			// Lazy setup lets other scripts read the scaler before this Start runs.
			MainCanvasScalerSetting ();
			return mainCanvasScaler;
		}
	}

	// Use this for initialization
	void Start ()
	{
		SettingOnStart ();
		MainCanvasScalerSetting ();
	}

	private void SettingOnStart() {
		if (this != SingletonMonoBehaviour<GachaCanvasController>.Instance) {
			Destroy (this);
			return;
		}
	}

	private void MainCanvasScalerSetting() {
		if (mainCanvasScaler)
			return;

		mainCanvasScaler = gameObject.GetComponent<CanvasScaler> ();

		// Taller than 1.52 (e.g. 1080x1920, 1.78) gets width 1280; wider screens (e.g. 1536x2048,
		// 1.33) get 1515.
		float heightToWidth = (float)Screen.height / (float)Screen.width;
		if (heightToWidth > 1.52f) {
			mainCanvasScaler.referenceResolution = new Vector2 (1280f, 2272f);
			backgroundRectTransform.sizeDelta = new Vector2 (1280f, 2272f);
		} else {
			mainCanvasScaler.referenceResolution = new Vector2 (1515f, 2272f);
			backgroundRectTransform.sizeDelta = new Vector2 (1515f, 2272f);
		}
	}
}
