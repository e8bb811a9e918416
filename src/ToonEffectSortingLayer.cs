/*
 * On start, copies the set sorting layer name and order onto this object's Renderer.
 */
using UnityEngine;

public class ToonEffectSortingLayer : MonoBehaviour
{
	public int sortingOrder;
	public string sortingLayerName = string.Empty;
	
	void Start ()
	{
			this.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
			this.GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
