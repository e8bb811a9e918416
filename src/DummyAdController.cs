/*
 * Sizes a placeholder banner image so its height matches a banner in canvas units. Start first
 * removes duplicate instances of the component, then sets the image height. GetCanvasAdHeight
 * returns the same height through the same formula.
 */
using UnityEngine;
using UnityEngine.UI;


public class DummyAdController : SingletonMonoBehaviour<DummyAdController>
{
    void Start()
    {
        // Removes only this component, not its GameObject, when another instance is the singleton.
        if (this != SingletonMonoBehaviour<DummyAdController>.Instance)
        {
            Destroy(this);
            return;
        }
        Image adImage = this.gameObject.GetComponent<Image>();
        if (adImage != null)
        {
            float ImageRate = (float)Screen.height / (float)Screen.width;
            // Screens taller than 1.52 times their width scale the banner with width; squatter
            // screens use a fixed 50 pixels.
            if (ImageRate > 1.52f)
            {
                // On 1080x1920 (ratio 1.78), the banner is 50 * 1080 / 320 = 168.75 pixels; with a
                // reference height of 1280 that is 1280 * 168.75 / 1920 = 112.5 canvas units.
                float ImageAbout = 50f * Screen.width / 320f;
                //高さの画像比がCanvasの基準高さに比例するよう計算
                float heightRate = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.y * ImageAbout / Screen.height;
                adImage.rectTransform.sizeDelta = new Vector2(adImage.rectTransform.sizeDelta.x, heightRate);

            }
            else
            {
                // On 768x1024 (ratio 1.33), a reference height of 1280 gives 1280 * 50 / 1024 =
                // 62.5 canvas units.
                float ImageAbout = 50;
                //高さの画像比がCanvasの基準高さに比例するよう計算
                float heightRate = SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.y * ImageAbout / Screen.height;
                adImage.rectTransform.sizeDelta = new Vector2(adImage.rectTransform.sizeDelta.x, heightRate);

            }

        }
    }

    public float GetCanvasAdHeight()
    {
        float ImageRate = (float)Screen.height / (float)Screen.width;
        // Must match the formula in Start, or the reported height differs from the image's drawn
        // height.
        if (ImageRate > 1.52f)
        {
            float ImageAbout = 50f * Screen.width / 320f;
            //高さの画像比がCanvasの基準高さに比例するよう計算
            return SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.y * ImageAbout / Screen.height;
        }
        else
        {
            float ImageAbout = 50;
            //高さの画像比がCanvasの基準高さに比例するよう計算
            return SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.y * ImageAbout / Screen.height;
        }
    }
}
