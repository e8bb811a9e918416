/*
 * On start, sets the sorting layer and order of the renderer on this particle system's object.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour
{
	public int sortingOrder;
	public string sortingLayerName = string.Empty;
	
	void Start ()
	{
			this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
			this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
