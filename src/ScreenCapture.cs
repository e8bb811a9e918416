/*
 * Copies a screen rectangle into one cached RGB24 texture. Each call resizes that shared texture
 * if needed and returns it, so the next capture overwrites earlier results.
 */
using UnityEngine;

public class ScreenCapture
{
		private static Texture2D tex;

		public static Texture2D Capture ()
		{
				return Capture (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		}

		public static Texture2D Capture (Rect source, int destX, int destY)
		{
		
				// The texture is sized to the offset plus the source size, e.g. a 100.4-wide
				// source at destX 10 gives width 110.
				int width = destX + Mathf.RoundToInt (source.width);
				int height = destY + Mathf.RoundToInt (source.height);

				if (tex == null) {
						tex = new Texture2D (width, height, TextureFormat.RGB24, false);
				} else {
						if (tex.width != width || tex.height != height) {
								tex.Resize (width, height);
						}
				}

				tex.ReadPixels (source, destX, destY, false);
				tex.Apply ();
				return tex;
		}
}
