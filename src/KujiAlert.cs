/*
 * Holds a kuji alert's cancel and OK buttons and its price text.
 */
using UnityEngine;
using UnityEngine.UI;

public class KujiAlert : MonoBehaviour
{
    public Button cancelButton;
    public Button okButton;

    public Text kujiPrice;

    void Start()
    {
    }
}
