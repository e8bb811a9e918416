using UnityEngine;

/// <summary>
/// 戻るボタンの表示をさせるために、行のItemを選んだと知らせる親クラス
/// </summary>
public class ScrollInteriorItem : MonoBehaviour
{
    /// <summary>
    /// Passes the chosen item to an InteriorSettingController on the parent object; if there is
    /// none, the tap does nothing.
    /// </summary>
    public void DidPushInteriorItem(InteriorItem aItem)
    {
        var interiorSettingController = transform.parent.GetComponent<InteriorSettingController>();
        if (interiorSettingController)
        {
            interiorSettingController.DidPushInteriorItemInScroll(aItem);
        }
    }
}
