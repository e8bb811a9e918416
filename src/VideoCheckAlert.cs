/*
 * Switches the video alert between its thank-you view and its error view. Each view hides the OK
 * and No buttons, shows exactly one of the Get or Error buttons, and replaces the title text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoCheckAlert : MonoBehaviour
{

		public Button okButton;
		public Button noButton;
		public Button getButton;
		public Button errorButton;
		public Text titleText;

		//サンキューの画面に遷移
		public void SetThankYouView ()
		{
				okButton.gameObject.SetActive (false);
				noButton.gameObject.SetActive (false);
		
				getButton.gameObject.SetActive (true);
				errorButton.gameObject.SetActive (false);
		
				titleText.text = "任務完了です！";		
		}

		//エラー表示
		public void SetErrorView ()
		{
		
				okButton.gameObject.SetActive (false);
				noButton.gameObject.SetActive (false);
		
				getButton.gameObject.SetActive (false);
				errorButton.gameObject.SetActive (true);
				titleText.text = "動画の読み込みに\n失敗しました。";
		}
}
