/*
 * Fills a scroll list of Tsubo item rows from InteriorItemManager's Tsubo list and refreshes their
 * owned state. CreateRows runs once, from whichever of Start and ReloadItemList comes first,
 * pairing sprite i from the Resources folder with item i. ReloadItemList shows each row, enables
 * its button only for owned items, updates the boost badge, and resets the scroll to its left end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollTsuboController : ScrollInteriorItem
{
    [SerializeField]
    private GameObject rowPrefab;
    [SerializeField]
    private GameObject scrollContent;

    private Sprite[] sprites;
    /// <summary>
    /// Null until CreateRows runs; both Start and ReloadItemList check it.
    /// </summary>
    private List<GameObject> rows;

    void Start()
    {        
        if (rows == null)
        {
            CreateRows();
        }
    }

    private void CreateRows()
    {
        sprites = Resources.LoadAll<Sprite>("Textures/Room_Item/Tsubo");

        rows = new List<GameObject>();

        List<InteriorItemData> tsuboList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Tsubo);

        for (var i = 0; i < tsuboList.Count; i++)
        {
            var rowObject = (GameObject)Instantiate(rowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            rowObject.transform.SetParent(scrollContent.transform, false);

            InteriorItemData interiorItemData = tsuboList[i];

            var row = rowObject.GetComponent<RowOfInteriorItem>();
            // Sprite i goes with item i, so the folder needs at least as many sprites as items.
            row.itemImage.sprite = sprites[i];
            row.itemTitle.text = SingletonMonoBehaviour<DataCreateManager>.Instance.ItemTitleWithSpotAndTypeOfInteriorItem(new InteriorItem(TypeOfInteriorSpot.Tsubo, interiorItemData.itemType));
            row.interiorItemData = interiorItemData;
            row.scrollView = this;
            // Ten percent per copy beyond the first, e.g. getCount 4 gives "30%".
            row.boostText.text = ((interiorItemData.getCount - 1) * 10).ToString() + "%";

            rows.Add(rowObject);
        }
    }

    // 再読み込みと初期表示、共用
    public void ReloadItemList()
    {
        if (rows == null)
        {
            CreateRows();
        }

        List<InteriorItemData> tsuboList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Tsubo);

        for (var i = 0; i < tsuboList.Count; i++)
        {
            // Assumes tsuboList has no more entries than when the rows were built.
            rows[i].SetActive(true);
            RowOfInteriorItem row = rows[i].GetComponent<RowOfInteriorItem>();

            InteriorItemData interiorItemData = tsuboList[i];

            var hasTsubo = interiorItemData.getCount > 0;

            row.itemView.SetActive(hasTsubo);
            row.karaView.SetActive(!hasTsubo);
            row.button.enabled = hasTsubo;
            // At one copy or none the badge is hidden, since the boost would be 0% or negative.
            if (interiorItemData.getCount <= 1)
            {
                row.boostText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                row.boostText.transform.parent.gameObject.SetActive(true);
                row.boostText.text = ((interiorItemData.getCount - 1) * 10).ToString() + "%";
            }
        }

        // Resets to the left end after 0.1 s, once the rows have been laid out.
        SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(() =>
         {
             scrollContent.transform.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0f;
         }, 0.1f);
    }
}
