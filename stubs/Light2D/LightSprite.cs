// Stand-in for Light2D's LightSprite: a 2D light component whose colour (and alpha) is kept.
using UnityEngine;

namespace Light2D
{
	public class LightSprite : MonoBehaviour
	{
		public Color Color = new Color(1f, 1f, 1f, 1f);
	}
}
