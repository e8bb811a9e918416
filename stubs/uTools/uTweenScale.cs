// Stand-in for uTools' uTweenScale: tweens transform.localScale to "to" (see uTweener).
using UnityEngine;

namespace uTools
{
	public class uTweenScale : uTweener
	{
		protected override Vector3 Value {
			get { return transform.localScale; }
			set { transform.localScale = value; }
		}
	}
}
