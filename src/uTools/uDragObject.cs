using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
		[AddComponentMenu ("uTools/Internal/Drag Object(uTools)")]
		public class uDragObject : MonoBehaviour, IDragHandler
		{
				/// <summary>
				/// If target is unassigned, this falls back to this object's own RectTransform and
				/// caches it there.
				/// </summary>
				RectTransform cacheTarget {
						get {
								if (target == null) {
										target = GetComponent<RectTransform> ();
								}
								return target;
						}
				}

				public RectTransform target;

				void Start ()
				{

				}
				
				// Update is called once per frame
				void Update ()
				{
				
				}
		
				/// <summary>
				/// Each drag event starts a short 0.02 s position tween on this GameObject. The
				/// tween moves the target's local position by the pointer delta, with z kept
				/// unchanged.
				/// </summary>
				public void OnDrag (PointerEventData eventData)
				{
						Vector3 from = cacheTarget.localPosition;
						Vector3 to = from + new Vector3 (eventData.delta.x, eventData.delta.y, 0);
						
						uTweenPosition.Begin (gameObject, from, to, 0.02f, 0f);

				}
		}
}
