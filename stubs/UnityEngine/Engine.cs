// Stand-in for the Unity player loop: the host registers scenes and steps frames; messages are
// called by name through reflection, Invoke/coroutines/Destroy run on simulated time. Like
// Unity's, the main thread has a synchronization context: what is posted to it during a frame
// runs on that thread before the next frame; other task continuations go to the thread pool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(MonoBehaviour mb, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly MainThreadContext mainThread = new MainThreadContext();
		static int loading;
		static string pendingScene;
		public static string loadedScene { get; private set; }
		/// <summary>How many scenes have been loaded (a reload of the same scene counts too).</summary>
		public static int sceneLoads { get; private set; }
		/// <summary>Exceptions thrown by the game's scripts, printed and kept here.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		internal static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();
		internal static void Register(GameObject go) => objects.Add(go);

		// ---- scenes ----
		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void LoadScene(string name) { pendingScene = name; Run(ProcessPendingScene); }
		internal static void RequestScene(string name) => pendingScene = name;
		static void ProcessPendingScene()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene not registered: " + name); return; }
			foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
			loadedScene = name;
			sceneLoads++;
			Build(build);
			RunDestroys();
		}

		/// <summary>Builds objects without messages, then wakes every active object that is new.</summary>
		public static void Build(Action build)
		{
			int before = objects.Count;
			loading++;
			try { build(); } finally { loading--; }
			if (loading == 0) Wake(objects.Skip(before).ToList());
		}

		/// <summary>Resets the engine: every object goes, time starts again (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); errors.Clear();
			pendingScene = null; loadedScene = null; Input.EndFrame();
			Time.time = Time.realtimeSinceStartup = 0f; Time.deltaTime = 0f; Time.frameCount = 0; Time.timeScale = 1f;
		}

		// ---- the frame ----
		/// <summary>Runs code on the main thread's context and finishes what was posted to it.</summary>
		public static void Run(Action action)
		{
			SynchronizationContext before = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(mainThread);
			try { Guard(action); while (mainThread.RunQueued()) { } }
			finally { SynchronizationContext.SetSynchronizationContext(before); }
		}

		public static void Step(float dt = 1f / 30f)
		{
			Run(() =>
			{
				Time.frameCount++;
				Time.realtimeSinceStartup += dt;
				Time.deltaTime = dt * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (MonoBehaviour mb in Live().Where(m => !m.started).ToList())
					if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; CallMessage(mb, "Start", null, false); }
				// Step sends no FixedUpdate or OnGUI, both of which Unity's loop calls.
				Tick("Update");
				RunInvokes();
				RunCoroutines(false);
				Tick("LateUpdate");
				RunCoroutines(true);
				Input.EndFrame();
				RunDestroys();
			});
			Run(ProcessPendingScene);
		}

		/// <summary>Sends a per-frame message to every started, active and enabled script.</summary>
		static void Tick(string message)
		{
			foreach (MonoBehaviour mb in Live().ToList()) if (mb.isActiveAndEnabled && mb.started && !mb.destroyed) CallMessage(mb, message, null, false);
		}

		static void RunDestroys()
		{
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
		}

		/// <summary>Steps frames of dt until the given simulated seconds have passed.</summary>
		public static void Wait(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(Math.Min(dt, seconds - t));
		}

		public static void Pause(bool paused) => Run(() => Broadcast("OnApplicationPause", paused));
		public static void Quit() => Run(() => Broadcast("OnApplicationQuit", null));
		static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in Live().ToList()) if (mb.gameObject.activeInHierarchy) CallMessage(mb, message, arg, true);
		}

		static IEnumerable<MonoBehaviour> Live() => objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => !m.destroyed);

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
			MethodInfo m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[(type, name, argc)] = m;
		}

		/// <summary>Calls a message by name (private and inherited too); returns whether one was found.</summary>
		internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = withArg ? FindMethod(mb.GetType(), name, 1) : null;
			object[] args = m != null ? new[] { arg } : null;
			if (m == null) m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			Guard(() =>
			{
				object result = m.Invoke(mb, args);
				// Any message that returns an IEnumerator runs as a coroutine here, including
				// Awake and Update, which Unity refuses to run as coroutines.
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			});
			return true;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
				errors.Add(e);
				Debug.LogException(e);
			}
		}

		// ---- life cycle ----
		internal static void ComponentAdded(Component c)
		{
			if (loading > 0 || !(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
			Awake(mb);
		}
		static void Awake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; CallMessage(mb, "Awake", null, false); }
			if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", null, false);
		}
		static void Wake(IEnumerable<GameObject> gos)
		{
			foreach (GameObject go in gos.ToList())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if (go.activeInHierarchy && !mb.destroyed) Awake(mb);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (loading > 0) return;
			bool now = go.activeInHierarchy;
			if (now == was) return;
			var all = Affected(go).ToList();
			if (now) { Wake(all); return; }
			foreach (GameObject g in all)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.awoken && mb.enabledFlag) CallMessage(mb, "OnDisable", null, false);
					StopCoroutines(mb, c => true);
				}
		}
		/// <summary>The object and the descendants reached through active children: those whose state follows it.</summary>
		static IEnumerable<GameObject> Affected(GameObject go) =>
			go.transform.children.Where(c => c.gameObject.activeSelfFlag).SelectMany(c => Affected(c.gameObject)).Prepend(go);

		internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
				go.transform.parentT?.children.Remove(go.transform);
				go.destroyed = go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken && mb.enabledFlag && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnDisable", null, false);
					if (mb.awoken) CallMessage(mb, "OnDestroy", null, false);
					invokes.RemoveAll(i => i.mb == mb);
					StopCoroutines(mb, x => true);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) => invokes.Add((mb, method, Time.time + time, rate));
		internal static void CancelInvokes(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method));
		static void RunInvokes()
		{
			while (true)
			{
				int index = invokes.FindIndex(i => i.at <= Time.time + 1e-5f);
				if (index < 0) return;
				var inv = invokes[index];
				if (inv.rate > 0) invokes[index] = (inv.mb, inv.method, inv.at + inv.rate, inv.rate);
				else invokes.RemoveAt(index);
				if (!inv.mb.destroyed) CallMessage(inv.mb, inv.method, null, false);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			// Nothing checks whether the owner's object is active, so the coroutine starts here;
			// Unity refuses to start it and logs an error.
			var co = new Coroutine { owner = mb, routine = routine, methodName = MethodNameOf(routine) };
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static string MethodNameOf(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			return n.StartsWith("<") && n.Contains('>') ? n.Substring(1, n.IndexOf('>') - 1) : n;
		}
		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == mb && which(c))) c.stopped = true;
		}
		static void Advance(Coroutine co)
		{
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more || co.stopped) { co.done = true; return; }
			object y = co.routine.Current;
			co.waitFor = y is WaitForSeconds w ? Time.time + w.seconds : y;
			co.frame = Time.frameCount;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.stopped || co.owner.destroyed) { co.done = true; continue; }
				object w = co.waitFor;
				// Only null, WaitForSeconds, WaitForEndOfFrame, a Coroutine or a WWW can become
				// ready. A yielded plain float is taken as an absolute deadline, and any other
				// value waits forever; Unity waits one frame for any other yielded object.
				bool ready = endOfFrame ? w is WaitForEndOfFrame
					: w == null && co.frame < Time.frameCount || w is float at && at <= Time.time + 1e-5f || w is Coroutine inner && inner.done || w is WWW www && www.isDone;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject nor a Component comes back as the same
			// instance, where Unity returns a new copy.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			loading++;
			try
			{
				copy = CopyObject(source, map);
				foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { loading--; }
			if (loading == 0 && copy.activeInHierarchy) Wake(copy.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
			return map[original];
		}
		static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfFlag = source.activeSelfFlag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = copy;
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CopyObject(child.gameObject, map);
				cc.transform.parentT = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool engineType = t.Assembly == typeof(Engine).Assembly;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.Name.Contains("k__BackingField") && !engineType) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			if (from is MonoBehaviour a) { ((MonoBehaviour)to).awoken = false; ((MonoBehaviour)to).started = false; }
		}
		internal static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return v;
				case ICloneIn c: return c.CloneIn(map);
				case Array arr:
					var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
					for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
					return na;
				case IList list when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in list) nl.Add(CopyValue(e, map));
					return nl;
			}
			Type type = v.GetType();
			if (type.IsClass && type.IsSerializable && type.Assembly != typeof(object).Assembly)
			{
				object n = Activator.CreateInstance(type, true);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsNotSerialized) f.SetValue(n, CopyValue(f.GetValue(v), map));
				return n;
			}
			// Other values, such as a Dictionary from the core library, are handed over by
			// reference, so the clone shares them with the original; Unity does not serialize such
			// fields, so its clone keeps the field's initial value.
			return v;
		}
	}

	/// <summary>An engine value that copies itself into a clone (events keep their persistent calls).</summary>
	internal interface ICloneIn { object CloneIn(Dictionary<Object, Object> map); }

	/// <summary>The main thread's context: what is posted runs on the thread that steps the frames.</summary>
	sealed class MainThreadContext : SynchronizationContext
	{
		readonly Queue<(SendOrPostCallback callback, object state)> queue = new Queue<(SendOrPostCallback, object)>();
		/// <summary>
		/// Send is not overridden, so the base class runs the callback at once on the calling
		/// thread, even a background one; Unity's context runs it on the main thread and waits for
		/// it.
		/// </summary>
		public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
		public bool RunQueued()
		{
			(SendOrPostCallback callback, object state) posted;
			lock (queue) { if (queue.Count == 0) return false; posted = queue.Dequeue(); }
			posted.callback(posted.state);
			return true;
		}
	}
}
