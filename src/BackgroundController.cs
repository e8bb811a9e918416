/*
 * Puts one sprite on each of four Image slots to show the room's interior, and scales and moves
 * the background to suit the screen shape. On Start it uses its own Image if none is set, then
 * reads the list from InteriorItemManager. Each entry flagged as set becomes an InteriorItem and
 * goes to SetInteriorImage. That method picks the slot and sprite folder by spot and the sprite by
 * item type. CanvasController calls FittingInMainCanvas during its scaler set-up;
 * FittingInDummyCanvas uses the same ratio test with higher offsets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using System.Diagnostics;

public class BackgroundController : MonoBehaviour {
    #region public property

    /// <summary>
    /// One slot per interior spot; SetInteriorImage writes into the slot matching the item's spot,
    /// and kabin takes its sprites from the Flower folder.
    /// </summary>
    public Image kakejiku;
    public Image tsubo;
    public Image fusuma;
    public Image kabin;

    /// <summary>
    /// Hidden in the Inspector; when left empty, Start fills it from this object's own Image, and
    /// the Fitting methods scale and move it.
    /// </summary>
    [HideInInspector]
    public Image backgroundImage;

    #endregion public

    #region private property
    //検証用
    int testRotationIndex;

    #endregion private

    #region inherit

    void Start () {
       
        if (!backgroundImage)
        {
            backgroundImage = this.gameObject.GetComponent<Image>();
        }

        // Runs after the Image lookup, so the background reference is ready before any fitting
        // call.
        SettingInteriorItemFromList(InteriorItemManager.Instance.InteriorItemList);
	}

    #endregion inherit

    #region public method

    public void SettingInteriorItemFromList(List<InteriorItemData> aList)
    {
        // A null list leaves every slot unchanged and skips the count check.
        if (aList == null)
        {
            return;
        }

        int count = 0;
        foreach (InteriorItemData eachData in aList)
        {
            if (eachData.isSetting)
            {
                count++;
                SetInteriorImage(new InteriorItem(eachData.itemSpot, eachData.itemType));
            }
        }

        // Only entries flagged isSetting are applied, and exactly four are expected, one per slot;
        // a different count only logs an error after the sprites have already been set.
        if (count != 4)
        {
            UnityEngine.Debug.LogError("IsSettingItem Count is Not 4!!!");
        }

    }


    public void FittingInMainCanvas()
    {
        // Height over width: a 960x640 screen gives 1.5, not above 1.52, so it takes the enlarged
        // branch, while 1136x640 gives about 1.775 and keeps scale 1 at the origin.
        float ratio = (float)UnityEngine.Screen.height / (float)UnityEngine.Screen.width;

        //デフォが 960x640
        if (ratio > 1.52f)
        {
            backgroundImage.transform.localScale = Vector3.one * 1.0f;
            backgroundImage.transform.localPosition = new Vector2(0, 0);
        }
        else
        {
            // Shorter screens get the image enlarged by 8% and raised 50 units.
            backgroundImage.transform.localScale = Vector3.one * 1.08f;
            backgroundImage.transform.localPosition = new Vector2(0, 50);
        }

    }

    public void FittingInDummyCanvas()
    {

        // Same ratio test as FittingInMainCanvas, but the image sits 350 units up on tall screens
        // and 400 up otherwise.
        float ratio = (float)UnityEngine.Screen.height / (float)UnityEngine.Screen.width;

        //デフォが 960x640
        if (ratio > 1.52f)
        {
            backgroundImage.transform.localScale = Vector3.one * 1.0f;
            backgroundImage.transform.localPosition = new Vector2(0, 350);


        }
        else
        {
            backgroundImage.transform.localScale = Vector3.one * 1.08f;
            backgroundImage.transform.localPosition = new Vector2(0, 400);
        }

    }


    public void SetInteriorImage(InteriorItem aItem)
    {

        Image targetImage = null;
        Sprite[] spriteData = null;

        switch (aItem.itemSpot)
        {
            case TypeOfInteriorSpot.Kakejiku:
                targetImage = kakejiku;
                // Resources.LoadAll reads every sprite in the folder on each call.
                spriteData = Resources.LoadAll<Sprite>("Textures/Room_Item/Kakejiku");
                break;

            case TypeOfInteriorSpot.Tsubo:
                targetImage = tsubo;
                spriteData = Resources.LoadAll<Sprite>("Textures/Room_Item/Tsubo");
                break;

            case TypeOfInteriorSpot.Fusuma:
                targetImage = fusuma;
                spriteData = Resources.LoadAll<Sprite>("Textures/Room_Item/Fusuma");
                break;

            case TypeOfInteriorSpot.Kabin:
                targetImage = kabin;
                spriteData = Resources.LoadAll<Sprite>("Textures/Room_Item/Flower");
                break;
        }

        // The item type's integer value indexes the loaded array, so the sprite order in each
        // folder must follow the type order.
        targetImage.sprite = spriteData[(int)aItem.itemType];  

    }
    #endregion public 
}
