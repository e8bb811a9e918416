/*
 * Fills a grid of Fusuma item rows from InteriorItemManager's Fusuma list and refreshes their
 * owned state. CreateRows runs once, from whichever of Start and ReloadItemList comes first,
 * pairing sprite i from the Resources folder with item i. ReloadItemList then walks the same list
 * again, showing each row, enabling its button only for owned items and showing a boost percentage
 * when more than one copy is owned. Rows report taps through the inherited DidPushInteriorItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollFusumaController : ScrollInteriorItem
{
    [SerializeField]
    private GameObject rowPrefab;
    [SerializeField]
    private GameObject scrollContent;
    /// <summary>
    /// Null until CreateRows runs; Start and ReloadItemList use that to build rows only once.
    /// </summary>
    private List<GameObject> rows;

    private Sprite[] sprites;
    
    void Start()
    {
        if (rows == null)
        {
            CreateRows();            
        }

        GridLayoutGroup gridLayoutGroup = scrollContent.GetComponent<GridLayoutGroup>();
        // Each cell spans the canvas reference width minus 60 and keeps its height, e.g. a
        // reference width of 750 gives 690.
        gridLayoutGroup.cellSize = new Vector2(SingletonMonoBehaviour<CanvasController>.Instance.MainCanvasScaler.referenceResolution.x - 60, gridLayoutGroup.cellSize.y);
    }

    private void CreateRows()
    {
        sprites = Resources.LoadAll<Sprite>("Textures/Room_Item/Fusuma");

        rows = new List<GameObject>();

        List<InteriorItemData> fusumaList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Fusuma);

        for (var i = 0; i < fusumaList.Count; i++)
        {
            var rowObject = (GameObject)Instantiate(rowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            rowObject.transform.SetParent(scrollContent.transform, false);

            InteriorItemData interiorItemData = fusumaList[i];

            var row = rowObject.GetComponent<RowOfInteriorItem>();
            // Sprites are matched by index, so the folder must hold at least as many sprites as
            // the list has items.
            row.itemImage.sprite = sprites[i];
            row.itemTitle.text = SingletonMonoBehaviour<DataCreateManager>.Instance.ItemTitleWithSpotAndTypeOfInteriorItem(new InteriorItem(TypeOfInteriorSpot.Fusuma, interiorItemData.itemType));
            row.interiorItemData = interiorItemData;
            row.scrollView = this;
            // Boost is ten percent per copy beyond the first: getCount 3 gives "20%".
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

        List<InteriorItemData> fusumaList = SingletonMonoBehaviour<InteriorItemManager>.Instance.GetSpotInteriorItemList(TypeOfInteriorSpot.Fusuma);

        for (var i = 0; i < fusumaList.Count; i++)
        {
            // rows[i] must still correspond to fusumaList[i], so the list must not have grown
            // since CreateRows.
            rows[i].SetActive(true);
            RowOfInteriorItem row = rows[i].GetComponent<RowOfInteriorItem>();

            InteriorItemData interiorItemData = fusumaList[i];

            //所持数が0より大きー＞持ってる:下なら持っていない
            var hasFusuma = interiorItemData.getCount > 0;

            row.itemView.SetActive(hasFusuma);
            row.karaView.SetActive(!hasFusuma);
            row.button.enabled = hasFusuma;
            // With one copy or none the boost badge, the text's parent object, is hidden, since
            // the value would be 0% or negative.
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

        // Scroll is reset to the top after a 0.1 s delay so the refreshed rows are laid out first.
        SingletonMonoBehaviour<CustomMethodManager>.Instance.DoDelayMethod(() =>
         {
             scrollContent.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
         }, 0.1f);
    }
}
