/*
 * Fills a scroll list of Kakejiku item rows from InteriorItemManager's Kakejiku list and refreshes
 * their owned state. CreateRows runs once, from whichever of Start and ReloadItemList comes first,
 * pairing sprite i from the Resources folder with item i. ReloadItemList shows each row, enables
 * its button only for owned items, updates the boost badge, and resets the scroll to its left end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollKakejikuController : ScrollInteriorItem
{
    [SerializeField]
    private GameObject rowPrefab;
    [SerializeField]
    private GameObject scrollContent;

    private Sprite[] sprites;
    /// <summary>
    /// Null until CreateRows runs; this is what keeps the rows from being built twice.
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
        sprites = Resources.LoadAll<Sprite>("Textures/Room_Item/Kakejiku");

        rows = new List<GameObject>();

        List<InteriorItemData> kakejikuList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Kakejiku);

        for (var i = 0; i < kakejikuList.Count; i++)
        {
            var rowObject = (GameObject)Instantiate(rowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            rowObject.transform.SetParent(scrollContent.transform, false);

            InteriorItemData interiorItemData = kakejikuList[i];

            var row = rowObject.GetComponent<RowOfInteriorItem>();
            // Sprites are matched by index, so the folder needs at least as many sprites as the
            // list has items.
            row.itemImage.sprite = sprites[i];
            row.itemTitle.text = SingletonMonoBehaviour<DataCreateManager>.Instance.ItemTitleWithSpotAndTypeOfInteriorItem(new InteriorItem(TypeOfInteriorSpot.Kakejiku, interiorItemData.itemType));
            row.interiorItemData = interiorItemData;
            row.scrollView = this;
            // Ten percent per copy beyond the first, e.g. getCount 2 gives "10%".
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

        List<InteriorItemData> kakejikuList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Kakejiku);

        // rows[i] must still line up with kakejikuList[i], so the list must not have grown since
        // CreateRows.
        for (var i = 0; i < kakejikuList.Count; i++)
        {
            rows[i].SetActive(true);
            RowOfInteriorItem row = rows[i].GetComponent<RowOfInteriorItem>();

            InteriorItemData interiorItemData = kakejikuList[i];

            var hasKakejiku = interiorItemData.getCount > 0;

            row.itemView.SetActive(hasKakejiku);
            row.karaView.SetActive(!hasKakejiku);
            row.button.enabled = hasKakejiku;
            // A count of 0 or 1 would give a negative or zero boost, so the badge is hidden.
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

        // Resets to the left end after 0.1 s so the layout has placed the rows.
        SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(() =>
         {
             scrollContent.transform.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0f;
         }, 0.1f);
    }
}
