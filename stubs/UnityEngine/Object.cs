// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour): a plain
// engine that runs the game's scripts. Destroyed objects compare equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextId;
		internal readonly int instanceId = ++nextId;
		internal bool destroyed;
		string ownName;

		public virtual string name { get => ownName; set => ownName = value; }
		public int GetInstanceID() => instanceId;
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => instanceId;

		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		/// <summary>
		/// Only components are searched, so asking for GameObject finds nothing here, while Unity
		/// returns the active GameObjects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) =>
			Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<Object>().ToArray();

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, null, null, parent);
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		public Transform transform { get; internal set; }
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			// Every new object gets a RectTransform here, while Unity gives a new GameObject a
			// plain Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool inactive, List<T> list)
		{
			if (!inactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform c in go.transform.children.ToArray()) Collect(c.gameObject, inactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToArray())
				found |= Engine.CallMessage(c, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public static GameObject FindWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		public static GameObject Find(string path)
		{
			foreach (GameObject root in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
			{
				if (root.name == path) return root;
				Transform t = root.transform.Find(path);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				foreach (var c in root.GetComponentsInChildren<Transform>())
					if (c.name == path) return c.gameObject;
			}
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
	}

	public partial class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
					Engine.CallMessage(mb, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
		public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
	}

	public partial class YieldInstruction { }
	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool stopped, done;
		internal int frame;
		internal object waitFor;
	}
	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public static partial class Debug
	{
		/// <summary>When false, Debug.Log lines are not printed (errors still are).</summary>
		public static bool printLogs = Environment.GetEnvironmentVariable("GAME_DEBUG_LOG") == "1";
		public static void Log(object message) { if (printLogs) Console.WriteLine("[log] " + message); }
		public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine("[exception] " + e);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The required type is dropped, so AddComponent here adds only the component asked for, while
	/// Unity also adds the components it requires.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
}
