/*
 * Fills a grid of Kabin item rows from InteriorItemManager's Kabin list, using sprites from the
 * Flower folder that all share one scale factor. CreateRows runs once, from whichever of Start and
 * ReloadItemList comes first, and pairs sprite i with item i. ReloadItemList updates owned state,
 * button availability and boost percentage on the existing rows, then resets the scroll to its
 * left end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollKabinController : ScrollInteriorItem
{
    [SerializeField]
    private GameObject rowPrefab;
    [SerializeField]
    private GameObject scrollContent;
    private List<GameObject> rows;
    private Sprite[] sprites;

    void Start()
    {
        if (rows == null)
        {
            CreateRows();
        }
    }

    private void CreateRows()
    {
        sprites = Resources.LoadAll<Sprite>("Textures/Room_Item/Flower");

        rows = new List<GameObject>();

        // The widest sprite in the folder sets one scale for every image, so the images keep their
        // sizes relative to each other.
        float width = 0;
        foreach (var item in sprites)
        {
            if (item.rect.width > width)
            {
                width = item.rect.width;
            }
        }
        // Two widest sprites fit into 90% of a cell width: a cell 300 wide and a widest sprite of
        // 250 give 270 / 500 = 0.54.
        float scale = (scrollContent.GetComponent<GridLayoutGroup>().cellSize.x * 0.9f) / (width * 2);

        Debug.Log(width);
        Debug.Log(scrollContent.GetComponent<GridLayoutGroup>().cellSize);

        List<InteriorItemData> kabinList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Kabin);

        for (var i = 0; i < kabinList.Count; i++)
        {
            var rowObject = (GameObject)Instantiate(rowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            rowObject.transform.SetParent(scrollContent.transform, false);

            InteriorItemData interiorItemData = kabinList[i];

            var row = rowObject.GetComponent<RowOfInteriorItem>();
            row.itemImage.sprite = sprites[i];
            // Native size comes first, so the shared scale acts on each sprite's own pixel size.
            row.itemImage.SetNativeSize();
            row.itemImage.transform.localScale = Vector2.one * scale;
            row.itemTitle.text = SingletonMonoBehaviour<DataCreateManager>.Instance.ItemTitleWithSpotAndTypeOfInteriorItem(new InteriorItem(TypeOfInteriorSpot.Kabin, interiorItemData.itemType));
            row.interiorItemData = interiorItemData;
            row.scrollView = this;
            // Ten percent per copy beyond the first; getCount 1 gives "0%", and ReloadItemList
            // hides that badge.
            row.boostText.text = ((interiorItemData.getCount - 1) * 10).ToString() + "%";


            rows.Add(rowObject);
        }
    }

    // 再読み込みと初期表示、共用
    public void ReloadItemList()
    {
        // ReloadItemList may run before Start, so it builds the rows itself when they are missing.
        if (rows == null)
        {
            CreateRows();
        }

        List<InteriorItemData> kabinList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Kabin);

        for (var i = 0; i < kabinList.Count; i++)
        {
            rows[i].SetActive(true);
            RowOfInteriorItem row = rows[i].GetComponent<RowOfInteriorItem>();

            InteriorItemData interiorItemData = kabinList[i];

            // An unowned item shows karaView and gets a disabled button, so it cannot be reported
            // as chosen.
            var hasKabin = interiorItemData.getCount > 0;

            row.itemView.SetActive(hasKabin);
            row.karaView.SetActive(!hasKabin);
            row.button.enabled = hasKabin;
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

        // horizontalNormalizedPosition 0 is the left end; the 0.1 s delay lets the rows be laid
        // out first.
        SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(() =>
         {
             scrollContent.transform.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0f;
         }, 0.1f);
    }
}
