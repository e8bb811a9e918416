/*
 * Keeps every Renderer on this object on a set sorting layer and order, in edit mode as well.
 * Awake and OnValidate pass the serialized values through the properties, whose setters write them
 * to each Renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof (UnityEngine.Renderer))]
public class SortingLayer : MonoBehaviour
{
	private Renderer _renderer;

    [SortingLayer]
    [SerializeField]
    private string layerName = "Default";

    [SerializeField]
    private int orderInLayer;

    void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    /// <summary>
    /// OnValidate runs when a value changes in the inspector, so edits apply at once.
    /// </summary>
    void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        get {
			return layerName;
		}
        set
        {
            layerName = value;
			foreach(Renderer r in GetComponents<Renderer>()) {
				r.sortingLayerName = layerName;
			}

        }
    }

    public int OrderInLayer
    {
        get {
			return orderInLayer;
		}
        set
        {
            orderInLayer = value;
			foreach(Renderer r in GetComponents<Renderer>()) {
				r.sortingOrder = orderInLayer;
			}
        }
    }
}
