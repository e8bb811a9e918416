// Stand-in for Reaktion's JitterMotion: while enabled, shakes the object's local position around
// where it was when enabled (smooth waves of Time.time); it stays where it is when disabled.
using UnityEngine;

namespace Reaktion
{
	public class JitterMotion : MonoBehaviour
	{
		public float positionFrequency = 7f;
		public float positionAmount = 0.1f;

		Vector3 origin;

		void OnEnable()
		{
			origin = transform.localPosition;
		}

		void Update()
		{
			float t = Time.time * positionFrequency;
			transform.localPosition = origin + new Vector3(Mathf.Sin(t * 1.3f), Mathf.Sin(t * 1.7f + 1f), 0f) * positionAmount;
		}
	}
}
