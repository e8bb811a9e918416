/*
 * Row view for one interior item; when pushed it reports the item's spot and type to the scroll
 * view that created it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RowOfInteriorItem : MonoBehaviour
{
    public Image itemImage;
    public Text itemTitle;
    public Text boostText;
    public GameObject itemView;
    public GameObject karaView;
    public Button button;

    [HideInInspector]
    public InteriorItemData interiorItemData;
    [HideInInspector]
    public ScrollInteriorItem scrollView;

	public void DidPushRowOfInteriorItem()
    {
        // Uses Unity's object check, so with no scroll view assigned nothing plays and nothing is
        // reported.
        if (scrollView)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.CurrentAudioSource.PlayOneShot(SingletonMonoBehaviour<SoundManager>.Instance.tapAudio);
            scrollView.DidPushInteriorItem(new InteriorItem(interiorItemData.itemSpot, interiorItemData.itemType));
        }
    }
}
