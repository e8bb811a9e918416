using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's start: registers the scenes, loads "StartLoad" and plays frames on typed commands,
/// one a line: wait SECONDS, tap NAME, click NAME [INDEX], type NAME TEXT, drag NAME DX DY,
/// pause, resume, show, quit.
/// </summary>
public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Command(line)) return;
		Engine.Quit();
	}

	/// <summary>Registers the scenes and loads the first one, as the player does on launch.</summary>
	public static void Start()
	{
		Engine.RegisterScene("StartLoad", Scenes.StartLoad);
		Engine.RegisterScene("Top", Scenes.Top);
		Engine.RegisterScene("Gacha", Scenes.Gacha);
		Engine.LoadScene("StartLoad");
		Engine.Step(FrameTime);
	}

	/// <summary>Runs one command; false after quit.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		int loads = Engine.sceneLoads;
		try
		{
			switch (w[0])
			{
				case "wait": Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture), FrameTime); break;
				case "tap": Tap(Find(w[1], w.Length > 2 ? int.Parse(w[2]) : 0, go => go.GetComponent<Collider2D>() != null)); break;
				case "click":
					GameObject button = Find(w[1], w.Length > 2 ? int.Parse(w[2]) : 0, go => go.GetComponent<IPointerClickHandler>() != null);
					Engine.Run(() => EventSystem.Click(button)); Engine.Step(FrameTime); break;
				case "type":
					InputField field = Find(w[1], 0, go => go.GetComponent<InputField>() != null).GetComponent<InputField>();
					Engine.Run(() => field.Type(string.Join(" ", w.Skip(2)))); Engine.Step(FrameTime); break;
				case "drag":
					GameObject target = Find(w[1], 0, go => true);
					var delta = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
					Engine.Run(() => EventSystem.Drag(target, delta)); Engine.Step(FrameTime); break;
				case "pause": Engine.Pause(true); break;
				case "resume": Engine.Pause(false); Engine.Step(FrameTime); break;
				case "show": Show(); break;
				case "quit": Engine.Quit(); return false;
				default: Console.WriteLine("? unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("? " + e.Message);
		}
		if (Engine.sceneLoads != loads) Console.WriteLine("[scene] " + Engine.loadedScene);
		return true;
	}

	static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

	/// <summary>The active object with that name (a clone's too, or ending in that path) that fits; an index picks among equals.</summary>
	static GameObject Find(string name, int index, Func<GameObject, bool> fits)
	{
		var found = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject)
			.Where(go => (go.name == name || go.name == name + "(Clone)" || PathOf(go).EndsWith("/" + name)) && fits(go)).ToList();
		if (index >= found.Count) throw new ArgumentException("nothing active called " + name + (index > 0 ? " #" + index : ""));
		return found[index];
	}

	/// <summary>Touches the centre of the object for one frame.</summary>
	static void Tap(GameObject go)
	{
		Input.Press(Camera.main.WorldToScreenPoint(go.transform.position));
		Engine.Step(FrameTime);
	}

	/// <summary>The text as the player reads it: rich-text tags drawn, lines joined.</summary>
	static string Plain(string text) => System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", "").Replace("\n", " / ");

	/// <summary>A text the player can read: enabled and not blank.</summary>
	static bool Readable(Text text) => text.enabled && text.text.Trim().Length > 0;

	static void Show()
	{
		Console.WriteLine("[show] scene " + Engine.loadedScene);
		var tappable = new System.Collections.Generic.List<string>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>())
		{
			var text = t.GetComponent<Text>();
			if (text != null && Readable(text) && t.GetComponentInParent<Button>() == null)
				Console.WriteLine("  text   " + PathOf(t.gameObject) + ": " + Plain(text.text));
			var collider = t.GetComponent<Collider2D>();
			if (collider != null && collider.enabled)
				tappable.Add(PathOf(t.gameObject));
			var button = t.GetComponent<Button>();
			if (button != null && button.enabled)
			{
				string label = string.Join(" / ", t.GetComponentsInChildren<Text>().Where(Readable).Select(l => Plain(l.text)));
				Console.WriteLine("  button " + PathOf(t.gameObject) + (label.Length > 0 ? " [" + label + "]" : "") + (button.interactable ? "" : " (off)"));
			}
		}
		foreach (var group in tappable.GroupBy(p => p))
			Console.WriteLine("  object " + group.Key + (group.Count() > 1 ? " x" + group.Count() : ""));
	}
}
