/*
 * One task row, filled in by the list that creates it; its get button reports the row's ninmuData
 * and isNikka flag through onDidPushAchivementGetButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class NinmuRow : MonoBehaviour
{
    public delegate void DidPushAchivementGetButtonHandler(NinmuData ninmuData, bool isNikka);
    public event DidPushAchivementGetButtonHandler onDidPushAchivementGetButton;

    [HideInInspector] public NinmuData ninmuData;
    [HideInInspector] public bool isNikka;
    public Text ninmuTitle;
    public Text progressText;
    public Text amountText;
    public Text buttonText;
    public Button getButton;
    public Slider progressSlider;
    public Image symbolImage;
    public Image sumiImage;

    public void DidPushAchivementGetButton()
    {
        // Does nothing when no handler is attached.
        if (onDidPushAchivementGetButton != null) { onDidPushAchivementGetButton(ninmuData, isNikka); }
    }
}
