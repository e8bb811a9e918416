/*
 * A marker attribute for sorting-layer name fields; it carries no data.
 */
using UnityEngine;

class SortingLayerAttribute : PropertyAttribute { }
