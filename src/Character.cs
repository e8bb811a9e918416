/*
 * Sets this object's Image sprite to the trademark picture that DataCreateManager returns for the
 * given character type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
    void Start(){
    }
    void Update() {
    }

    #region インスペクタから指定する場合

    public void SetCharacterSpriteWithIndex(TypeOfCharacter type)
    {
        gameObject.GetComponent<Image>().sprite = SingletonMonoBehaviour<DataCreateManager>.Instance.GetCharacterTrademarkImage(type);
    }

    #endregion
}
