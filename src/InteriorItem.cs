/*
 * Pairs a placement spot with an item type, from which lottery draws derive goal IDs.
 */
using UnityEngine;

// おく場所と種類を決める
public class InteriorItem
{
    //種類ごとに配置場所が違っている
    public TypeOfInteriorSpot itemSpot;
    public TypeOfInteriorItem itemType;

    /**
     *  初期化
     */
    public InteriorItem (
        TypeOfInteriorSpot aSpot,
        TypeOfInteriorItem aType
    )
    {
        itemSpot  = aSpot;
        itemType  = aType;
    }


}
