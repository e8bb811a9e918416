// Stand-in for GUIGradient, a UI gradient effect component; only switched on and off by the game.
using UnityEngine;

public class GUIGradient : MonoBehaviour
{
}
