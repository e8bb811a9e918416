/*
 * Holds inspector references for an alert's OK button and two texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineCheckAlert : MonoBehaviour {

    public Button okButton;
    public Text errorOnlineText;
    public Text newVersionText;

}
