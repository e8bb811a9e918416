/*
 * On start, copies the set sorting layer name and order onto the canvas that holds this object's
 * Image and Text, so that canvas draws at that layer.
 */
using UnityEngine;

public class GUISortingLayer : MonoBehaviour
{
	public int sortingOrder;
	
	[SerializeField, SortingLayer]
    public string sortingLayerName = string.Empty;
	
	void Start ()
	{
		UnityEngine.UI.Image image = this.gameObject.GetComponent<UnityEngine.UI.Image>();
		// Unity's bool check on components skips this when no Image is attached.
		if(image){
			image.canvas.sortingLayerName = this.sortingLayerName;
			image.canvas.sortingOrder = this.sortingOrder;
		}
		UnityEngine.UI.Text text = this.gameObject.GetComponent<UnityEngine.UI.Text>();
		if(text){
			text.canvas.sortingLayerName = this.sortingLayerName;
			text.canvas.sortingOrder = this.sortingOrder;
		}
	}
}
