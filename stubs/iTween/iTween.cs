// Stand-in for iTween: MoveTo/ScaleTo/RotateTo/ValueTo as a component on the target, advanced by
// Time.deltaTime each frame, with delay, time or speed, path, easing, loop types and SendMessage
// callbacks (onupdate, oncomplete + oncompleteparams).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInExpo, easeOutExpo, easeOutSine, easeInOutSine, easeInOutCirc, easeInBack, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, Value }

	Kind kind;
	Dictionary<string, object> args;
	float delay, time, elapsed;
	EaseType ease;
	LoopType loop;
	bool islocal, started, stopped, reverse;
	Vector3[] points;
	float[] lengths;
	float total;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Tweens here need no warming up, so there is nothing to prepare.
	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	static void Launch(GameObject target, Kind kind, Hashtable h) {
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Dictionary<string, object>();
		foreach (DictionaryEntry e in h) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.delay = t.F("delay", 0f);
		t.time = t.F("time", 1f);
		t.islocal = t.args.ContainsKey("islocal") && Convert.ToBoolean(t.args["islocal"]);
		t.ease = t.args.TryGetValue("easetype", out var ea) ? (ea is EaseType et ? et : (EaseType)Enum.Parse(typeof(EaseType), ea.ToString(), true)) : EaseType.easeOutExpo;
		t.loop = t.args.TryGetValue("looptype", out var lo) ? (lo is LoopType lt ? lt : (LoopType)Enum.Parse(typeof(LoopType), lo.ToString(), true)) : LoopType.none;
	}

	float F(string key, float def) { return args.TryGetValue(key, out var v) ? Convert.ToSingle(v) : def; }

	Vector3 Override(Vector3 v) {
		if (args.ContainsKey("x")) v.x = F("x", 0f);
		if (args.ContainsKey("y")) v.y = F("y", 0f);
		if (args.ContainsKey("z")) v.z = F("z", 0f);
		return v;
	}

	// Reads the start value once the delay is over, so that chained tweens start where the last ended.
	void Begin() {
		started = true;
		foreach (var o in GetComponents<iTween>())
			if (o != this && o.started && !o.stopped && o.kind == kind && kind != Kind.Value) {
				o.stopped = true;
				Destroy(o);
			}
		Vector3 from, to;
		switch (kind) {
		case Kind.Move:
			from = islocal ? transform.localPosition : transform.position;
			if (args.TryGetValue("path", out var p)) {
				var path = (Vector3[])p;
				points = new Vector3[path.Length + 1];
				points[0] = from;
				path.CopyTo(points, 1);
			} else {
				to = Override(args.TryGetValue("position", out var pos) ? (Vector3)pos : from);
				points = new[] { from, to };
			}
			break;
		case Kind.Scale:
			from = transform.localScale;
			points = new[] { from, Override(args.TryGetValue("scale", out var s) ? (Vector3)s : from) };
			break;
		case Kind.Rotate:
			from = islocal ? transform.localEulerAngles : transform.rotation.eulerAngles;
			to = Override(args.TryGetValue("rotation", out var r) ? (Vector3)r : from);
			// Turn the short way round.
			to = new Vector3(from.x + Delta(from.x, to.x), from.y + Delta(from.y, to.y), from.z + Delta(from.z, to.z));
			points = new[] { from, to };
			break;
		default:
			// ValueTo reads from and to only as single numbers and reports a float, whereas iTween
			// also tweens vectors, colors and rects.
			points = new[] { new Vector3(F("from", 0f), 0f, 0f), new Vector3(F("to", 0f), 0f, 0f) };
			break;
		}
		lengths = new float[points.Length - 1];
		total = 0f;
		for (int i = 0; i < lengths.Length; i++) total += lengths[i] = (points[i + 1] - points[i]).magnitude;
		if (args.ContainsKey("speed")) time = total / F("speed", 1f);
	}

	static float Delta(float a, float b) { return ((b - a) % 360f + 540f) % 360f - 180f; }

	void Update() {
		if (stopped) return;
		// Time always follows Time.deltaTime; an ignoretimescale argument is not read, unlike in
		// iTween.
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float p = time > 0f ? (elapsed - delay) / time : 1f;
		bool done = p >= 1f;
		if (done) p = 1f;
		Apply(At(Ease(ease, reverse ? 1f - p : p)));
		if (!done) return;
		// Only onupdate and oncomplete are sent; an onstart key is ignored, though iTween calls
		// it.
		Send("oncomplete", "oncompletetarget", args.ContainsKey("oncompleteparams"), args.TryGetValue("oncompleteparams", out var cp) ? cp : null);
		if (loop == LoopType.none) {
			stopped = true;
			Destroy(this);
			return;
		}
		if (loop == LoopType.pingPong) reverse = !reverse;
		elapsed = time > 0f ? elapsed - time : delay;
	}

	// The point at eased fraction t of the way along the points (t may overshoot 0..1).
	Vector3 At(float t) {
		if (lengths.Length == 1 || total <= 0f) return points[0] + (points[points.Length - 1] - points[0]) * t;
		float d = t * total;
		int i = 0;
		while (i < lengths.Length - 1 && d > lengths[i]) d -= lengths[i++];
		// Path points are joined by straight segments at even speed, while iTween bends a path
		// through its points as a curve.
		return lengths[i] > 0f ? points[i] + (points[i + 1] - points[i]) * (d / lengths[i]) : points[i + 1];
	}

	void Apply(Vector3 v) {
		switch (kind) {
		case Kind.Move:
			if (islocal) transform.localPosition = v; else transform.position = v;
			break;
		case Kind.Scale:
			transform.localScale = v;
			break;
		case Kind.Rotate:
			if (islocal) transform.localEulerAngles = v; else transform.rotation = Quaternion.Euler(v);
			break;
		}
		if (kind == Kind.Value) Send("onupdate", "onupdatetarget", true, v.x);
		else Send("onupdate", "onupdatetarget", true, v);
	}

	void Send(string key, string targetKey, bool withValue, object value) {
		if (!args.TryGetValue(key, out var m) || m == null) return;
		var go = args.TryGetValue(targetKey, out var g) && g is GameObject tg ? tg : gameObject;
		if (go == null) return;
		if (withValue) go.SendMessage(m.ToString(), value);
		else go.SendMessage(m.ToString());
	}

	static float Ease(EaseType e, float t) {
		double x = t;
		switch (e) {
		case EaseType.easeInQuad: x = x * x; break;
		case EaseType.easeOutQuad: x = x * (2 - x); break;
		case EaseType.easeInOutQuad: x = x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2; break;
		case EaseType.easeInCubic: x = x * x * x; break;
		case EaseType.easeOutCubic: x = 1 - Math.Pow(1 - x, 3); break;
		case EaseType.easeInOutCubic: x = x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2; break;
		case EaseType.easeInQuart: x = Math.Pow(x, 4); break;
		case EaseType.easeOutQuart: x = 1 - Math.Pow(1 - x, 4); break;
		case EaseType.easeInExpo: x = x <= 0 ? 0 : Math.Pow(2, 10 * x - 10); break;
		case EaseType.easeOutExpo: x = x >= 1 ? 1 : 1 - Math.Pow(2, -10 * x); break;
		case EaseType.easeOutSine: x = Math.Sin(x * Math.PI / 2); break;
		case EaseType.easeInOutSine: x = -(Math.Cos(Math.PI * x) - 1) / 2; break;
		case EaseType.easeInOutCirc: x = x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2; break;
		case EaseType.easeInBack: x = 2.70158 * x * x * x - 1.70158 * x * x; break;
		case EaseType.easeOutElastic: x = x <= 0 ? 0 : x >= 1 ? 1 : Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * 2 * Math.PI / 3) + 1; break;
		}
		return (float)x;
	}
}
