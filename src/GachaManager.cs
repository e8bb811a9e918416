/*
 * Static start/end flags and drawn item, shared across scene loads.
 */
using UnityEngine;

public class GachaManager
{
	public static bool onStartGacha = false;
	public static bool onEndGacha = false;

	public static InteriorItem gachaResultItem;
}
