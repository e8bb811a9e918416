/*
 * Stored form of an interior item: its spot and type, plus how many were obtained and whether it
 * is currently placed, all set through the constructor.
 */
using UnityEngine;

// データとして持っておくインテリアのデータ
public class InteriorItemData
{
    //種類ごとに配置場所が違っている
    public TypeOfInteriorSpot itemSpot;
    public TypeOfInteriorItem itemType;
    //取得した数
    public int getCount;
    //セッティングしているかどうか
    public bool isSetting;

    /**
     *  初期化
     */
    public InteriorItemData (
        TypeOfInteriorSpot aSpot,
        TypeOfInteriorItem aType,
        int aGetCount,
        bool aIsSetting
    )
    {
        itemSpot  = aSpot;
        itemType  = aType;
        getCount  = aGetCount;
        isSetting = aIsSetting;
    }
}
