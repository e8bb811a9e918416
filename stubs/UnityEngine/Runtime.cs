// Stand-in for Unity's runtime services (UnityEngine): Time, Application, Screen, Input, Camera,
// 2D physics hit tests, renderers, particles, audio, resources, textures, asset bundles and the
// Android bridge. Plain behaviour that lets the scripts run; nothing is drawn, and what an AudioSource
// plays or stops is printed, as the device's speaker would sound it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1f;
		public static int frameCount;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static partial class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Setting GAME_DATA_DIR names the folder; else a folder "save" under the working folder.</summary>
		public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.GetFullPath("save");
		public static readonly List<string> openedURLs = new List<string>();
		public static void LoadLevel(string name) => Engine.RequestScene(name);
		public static void OpenURL(string url) { openedURLs.Add(url); Console.WriteLine("[open url] " + url); }
	}

	public static partial class Screen
	{
		public static int width = 640, height = 1136;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public partial struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		static Touch[] current = new Touch[0];
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static int touchCount => current.Length;
		public static Touch[] touches => current;
		public static Touch GetTouch(int i) => current[i];
		public static bool GetMouseButton(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

		/// <summary>The host presses a finger (and the mouse) at a screen point for the next frame.</summary>
		public static void Press(Vector2 screen)
		{
			current = new[] { new Touch { position = screen, phase = TouchPhase.Began } };
			mouseDown = true;
			mousePosition = screen;
		}
		internal static void EndFrame() { current = new Touch[0]; mouseDown = false; }
	}

	public partial class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
		float UnitsPerPixel => orthographicSize * 2f / Screen.height;
		/// <summary>
		/// The camera is taken as orthographic and unrotated: only its position, orthographicSize
		/// and the screen size set the mapping, while Unity uses the camera's full projection and
		/// rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}

	public partial class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual bool Contains(Vector2 p) => false;
		protected Vector2 Center => (Vector2)transform.TransformPoint(offset);
	}
	public partial class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			return Vector2.Distance(p, Center) <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
	}
	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			Vector2 d = p - Center;
			return Math.Abs(d.x) <= size.x * Math.Abs(s.x) / 2 && Math.Abs(d.y) <= size.y * Math.Abs(s.y) / 2;
		}
	}

	public static partial class Physics2D
	{
		/// <summary>The enabled collider under the point; the newest one wins where several overlap.</summary>
		public static Collider2D OverlapPoint(Vector2 point) =>
			Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled && c.Contains(point))
				.OrderByDescending(c => c.GetInstanceID()).FirstOrDefault();
	}

	public partial class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f, mass = 1f;
		public bool isKinematic;
		/// <summary>Bodies keep the velocity they are given; nothing is simulated here.</summary>
		public void AddForce(Vector2 force) => velocity += force / mass * 0.02f;
	}

	public partial class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public bool enabled = true;
	}
	public partial class ParticleSystem : Component
	{
		/// <summary>Seconds the particles live after the system starts (on creation, or Play).</summary>
		public float duration = 1f;
		[NonSerialized] float startedAt = Time.time;
		[NonSerialized] bool stopped;
		public bool isPlaying => !stopped && IsAlive();
		public bool IsAlive() => Time.time < startedAt + duration;
		public void Play() { startedAt = Time.time; stopped = false; }
		public void Stop() => stopped = true;
	}

	public partial class Canvas : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	// ---- assets ----
	public partial class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Nothing is copied here, while Unity reads the pixels of the active render target into
		/// the texture; Apply likewise uploads nothing.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = false) { }
		public void Apply() { }
		public bool Resize(int width, int height) { this.width = width; this.height = height; return true; }
		/// <summary>
		/// The PNG holds blank, fully transparent pixels at the texture's size (at least 1 by 1),
		/// while Unity encodes the texture's own pixels.
		/// </summary>
		public byte[] EncodeToPNG() => Png.Blank(width, height);
		/// <summary>
		/// Only a PNG header is read for the size and no pixels are decoded, while Unity also
		/// decodes the pixels and accepts JPG data.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (!Png.Size(data, out width, out height)) return false;
			return true;
		}
	}
	public enum TextureFormat { ARGB32, RGB24, RGBA32 }

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
	}

	public partial class AudioClip : Object
	{
		public float length = 1f;
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake;
		[NonSerialized] bool playing;
		/// <summary>How many one-shot sounds were played, and the last one.</summary>
		[NonSerialized] public int oneShotCount;
		[NonSerialized] public AudioClip lastOneShot;
		public bool isPlaying => playing && clip != null;
		public void Play() { playing = true; Console.WriteLine("[sound] play " + clip?.name); }
		public void Stop() { playing = false; Console.WriteLine("[sound] stop " + clip?.name); }
		public void Pause() => playing = false;
		/// <summary>
		/// volumeScale is ignored here, while Unity scales the sound's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { oneShotCount++; lastOneShot = c; Console.WriteLine("[sound] " + c?.name); }
	}

	public static partial class Resources
	{
		/// <summary>The folder that holds the game's Resources (copied beside the program).</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path) => Load(path, typeof(Sprite));
		/// <summary>
		/// Only a .png file is looked for, and anything not asked for as Texture2D becomes a
		/// Sprite, so Load&lt;T&gt; for another asset type throws an invalid cast here, while Unity
		/// returns null.
		/// </summary>
		static Object Load(string path, Type type)
		{
			string file = Path.Combine(root, path + ".png");
			return File.Exists(file) ? Asset(file, type) : null;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*.png").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
				.Select(f => (T)Asset(f, typeof(T))).ToArray();
		}
		static Object Asset(string file, Type type)
		{
			var tex = new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(file) };
			tex.LoadImage(File.ReadAllBytes(file));
			if (type == typeof(Texture2D)) return tex;
			return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
	}

	/// <summary>Writes a blank PNG and reads a PNG's size: the pixels are never drawn here.</summary>
	static class Png
	{
		public static bool Size(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
			w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
			h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
			return true;
		}
		public static byte[] Blank(int w, int h)
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + Math.Max(w, 1) * 4];
				for (int y = 0; y < Math.Max(h, 1); y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)Math.Max(w, 1)); BigEndian(ihdr, 4, (uint)Math.Max(h, 1));
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head);
			s.Write(data);
			uint crc = 0xffffffff;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			var c = new byte[4];
			BigEndian(c, 0, ~crc);
			s.Write(c);
		}
	}

	public static partial class Caching
	{
		public static bool ready => true;
	}

	/// <summary>Reads a file URL; an asset bundle here is a zip of PNG files.</summary>
	public partial class WWW : IDisposable
	{
		public string error { get; private set; }
		public bool isDone => true;
		public AssetBundle assetBundle { get; private set; }
		/// <summary>
		/// The zip is read at once and version is ignored, so the result is complete on return,
		/// while Unity downloads and caches the bundle in the background.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var w = new WWW();
			try
			{
				string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
				using var zip = ZipFile.OpenRead(path);
				w.assetBundle = new AssetBundle
				{
					textures = zip.Entries.Where(e => e.Name.EndsWith(".png")).Select(e =>
					{
						using var ms = new MemoryStream();
						using (Stream s = e.Open()) s.CopyTo(ms);
						var t = new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(e.Name) };
						t.LoadImage(ms.ToArray());
						return t;
					}).ToArray()
				};
			}
			catch (Exception e) { w.error = e.Message; }
			return w;
		}
		public void Dispose() { }
	}

	public partial class AssetBundle : Object
	{
		internal Texture2D[] textures = new Texture2D[0];
		public T[] LoadAllAssets<T>() where T : Object => textures.OfType<T>().ToArray();
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>The device's Java side is not here: every call is recorded and printed.</summary>
	public partial class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("new " + className, args); }
		protected static void Record(string what, object[] args)
		{
			string line = what + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a?.ToString())) + ")";
			calls.Add(line);
			Console.WriteLine("[android] " + line);
		}
		public void Call(string method, params object[] args) => Record(className + "." + method, args);
		public T Call<T>(string method, params object[] args) { Record(className + "." + method, args); return Result<T>(method); }
		public T CallStatic<T>(string method, params object[] args) { Record(className + "." + method, args); return Result<T>(method); }
		public void CallStatic(string method, params object[] args) => Record(className + "." + method, args);
		public T GetStatic<T>(string field) { Record(className + "." + field, new object[0]); return Result<T>(field); }
		/// <summary>
		/// Calls return default(T), such as 0, false or null, unless T is AndroidJavaObject, which
		/// gets a new object named after the method or field; nothing reaches Java.
		/// </summary>
		static T Result<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name, true) : default;
		AndroidJavaObject(string name, bool _) { className = name; }
		public void Dispose() { }
	}
	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
