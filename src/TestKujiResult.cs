/*
 * Holds an OK button and a result text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestKujiResult : MonoBehaviour
{
    public Button okButton;
    public Text resultText;
}
