// Stand-in for uTools' tween base: enabling plays linearly from the current value to "to" over
// duration after delay, then the component disables itself so that enabling it again replays it.
using UnityEngine;

namespace uTools
{
	public abstract class uTweener : MonoBehaviour
	{
		public Vector3 from;
		public Vector3 to;
		public float duration = 1f;
		public float delay;
		float elapsed;
		bool started;

		protected abstract Vector3 Value { get; set; }

		public void ResetToBeginning ()
		{
			elapsed = 0f;
			started = false;
		}

		protected void OnEnable ()
		{
			ResetToBeginning ();
		}

		protected void Update ()
		{
			elapsed += Time.deltaTime;
			if (elapsed < delay)
				return;
			if (!started) {
				from = Value;
				started = true;
			}
			float p = duration > 0f ? (elapsed - delay) / duration : 1f;
			if (p >= 1f) {
				Value = to;
				enabled = false;
				return;
			}
			Value = from + (to - from) * p;
		}
	}
}
