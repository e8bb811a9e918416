/*
 * Shows a character's chat line in a speech bubble. The bubble is hidden on Start; ShowChatText
 * then sizes it to the text, places it left or right of the character depending on its x position,
 * and starts a grow-in scale tween.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class ChatBubbleController : MonoBehaviour {

    public Image bubbleBg;
    public Text chatText;

	void Start () {
        bubbleBg.enabled = false;
        chatText.enabled = false;
	}
	void Update () {
	}

    public void ShowChatText(string text, Vector2 charaPos) {

        uTweenScale uts = bubbleBg.gameObject.GetComponent<uTweenScale>();
        // Starting at zero scale lets the tween grow the bubble into view.
        bubbleBg.transform.localScale = Vector3.zero;
        bubbleBg.enabled = true;
        chatText.enabled = true;
        chatText.text = text;

        string[] splitChat = text.Split('\n');
        
        // default
        float height = 180;
        float width = 300;

        // change height
        height = height + (40 * (splitChat.Length - 1));

        // change width
        int maxTextLength = 0;
        foreach (string s in splitChat) {
            if (s.Length > maxTextLength) {
                maxTextLength = s.Length;
            }
        }
        // The size grows per line and per character: two lines whose longest has 8 characters give
        // a height of 180 + 40 = 220 and a width of 300 + 30 × 4 = 420. Lines under 4 characters
        // shrink the width.
        width = width + (30 * (maxTextLength - 4));

        bubbleBg.rectTransform.sizeDelta = new Vector2(width, height);
        // Right of x = 50 the bubble is mirrored by tweening to an x scale of −1, so the text is
        // flipped back and its padding is swapped.
        if (charaPos.x > 50) {
            bubbleBg.transform.localPosition = new Vector2(-80, 200);
            chatText.transform.localScale = new Vector2(-1, 1);

            chatText.rectTransform.offsetMin = new Vector2(0, 0);
            chatText.rectTransform.offsetMax = new Vector2(-40, 0);

            uts.to = new Vector3(-1, 1, 1);
        } else {
            bubbleBg.transform.localPosition = new Vector2(50, 200);
            chatText.transform.localScale = new Vector2(1, 1);

            chatText.rectTransform.offsetMin = new Vector2(40, 0);
            chatText.rectTransform.offsetMax = new Vector2(20, 0);

            uts.to = new Vector3(1, 1, 1);
        }

        bubbleBg.gameObject.GetComponent<uTools.uTweenScale>().enabled = true;
    }
}
