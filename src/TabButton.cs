/*
 * Tints a tab's Image and its first child's Text white when selected, gray otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {

    }
	
	public void DidPushTabButton(bool isSelected)
    {
        if (isSelected)
        {
            transform.GetComponent<Image>().color = new Color(1, 1, 1);
            transform.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1);
            return;
        }

        // 120/255 is about 0.47 on each channel, a mid gray at full alpha.
        transform.GetComponent<Image>().color = new Color(120.0f / 255.0f, 120.0f / 255.0f, 120.0f / 255.0f);
        transform.GetChild(0).GetComponent<Text>().color = new Color(120.0f / 255.0f, 120.0f / 255.0f, 120.0f / 255.0f);
    }
}
