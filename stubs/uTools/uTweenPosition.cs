// Stand-in for uTools' uTweenPosition: tweens transform.localPosition to "to" (see uTweener);
// Begin adds or reuses the component on go and plays it from "from".
using UnityEngine;

namespace uTools
{
	public class uTweenPosition : uTweener
	{
		protected override Vector3 Value {
			get { return transform.localPosition; }
			set { transform.localPosition = value; }
		}

		public static uTweenPosition Begin (GameObject go, Vector3 from, Vector3 to, float duration, float delay)
		{
			var t = go.GetComponent<uTweenPosition> ();
			if (t == null)
				t = go.AddComponent<uTweenPosition> ();
			go.transform.localPosition = from;
			t.from = from;
			t.to = to;
			t.duration = duration;
			t.delay = delay;
			t.ResetToBeginning ();
			t.enabled = true;
			return t;
		}
	}
}
