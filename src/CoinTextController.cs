/*
 * A floating "+N" label for a gathered coin. HideCointText sets the text, raises it 200 units over
 * 1.2 s and fades it out, then destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinTextController : MonoBehaviour {

    private Text text;
    private CanvasGroup canvasGroup;
    private Vector2 startPos;

    void Start () {

        if (!text) {
            text = gameObject.GetComponent<Text>();
            canvasGroup = gameObject.GetComponent<CanvasGroup>();
            startPos = text.rectTransform.anchoredPosition;
        }
    }

    public void HideCointText(int addCoin) {

        // The setup repeats here because CoinController calls this right after Instantiate, before
        // Start has run.
        if (!text) {
            text = gameObject.GetComponent<Text>();
            canvasGroup = gameObject.GetComponent<CanvasGroup>();
            startPos = text.rectTransform.anchoredPosition;
        }

        text.text = "+" + addCoin.ToString();

        iTween.ValueTo(
            this.gameObject,
            iTween.Hash(
                "from"       , startPos.y,
                "to"         , startPos.y + 200,
                "time"       , 1.2f,
                "delay"      , 0f,
                "easeType"   , iTween.EaseType.easeOutQuad,
                "onupdate"   , "TweenOnPositionCoinText"
            )
        );

        // The fade starts at 0.7 s and lasts 0.5 s, ending together with the rise at 1.2 s; its
        // completion destroys the label.
        iTween.ValueTo(
            this.gameObject,
            iTween.Hash(
                "from"       , 1f,
                "to"         , 0f,
                "time"       , 0.5f,
                "delay"      , 0.7f,
                "easeType"   , iTween.EaseType.easeInCubic,
                "onupdate"   , "TweenOnAlphaCoinText",
                "oncomplete" , "OnHideCoinTextComplete",
                "oncompletetarget"   , this.gameObject
            )
        );
    }
    void TweenOnAlphaCoinText(float value) {
        canvasGroup.alpha = value;
    }
    void TweenOnPositionCoinText(float value) {
        // Only y is tweened; x stays at the starting position.
        text.rectTransform.anchoredPosition = new Vector2(startPos.x, value);
    }
    void OnHideCoinTextComplete() {
        Destroy(this.gameObject);
    }
}
