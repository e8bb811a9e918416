// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): components keep their state; buttons, input fields and drags call what
// the scene wires to them. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Runtime listeners and the scene's persistent calls (target and method name).</summary>
	public abstract class UnityEventBase : ICloneIn
	{
		[NonSerialized] protected List<Delegate> listeners = new List<Delegate>();
		internal List<(Object target, string method)> persistent = new List<(Object, string)>();
		public void AddPersistentListener(Object target, string method) => persistent.Add((target, method));
		protected void InvokeAll(object arg)
		{
			foreach (var (target, method) in persistent.ToList())
			{
				if (target == null) continue;
				var m = Engine.FindMethod(target.GetType(), method, 1);
				if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) m.Invoke(target, new[] { arg });
				else Engine.FindMethod(target.GetType(), method, 0)?.Invoke(target, null);
			}
			foreach (Delegate d in listeners.ToList()) d.DynamicInvoke(arg == null ? new object[0] : new[] { arg });
		}
		object ICloneIn.CloneIn(Dictionary<Object, Object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType());
			copy.persistent = persistent.Select(p => ((Object)Engine.CopyValue(p.target, map), p.method)).ToList();
			return copy;
		}
	}
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void Invoke() => InvokeAll(null);
	}
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> a) => listeners.Add(a);
		public void Invoke(T0 v) => InvokeAll(v);
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
	}
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current => (EventSystem)FindObjectOfType(typeof(EventSystem));
		GameObject selected;
		/// <summary>
		/// Only the object is stored; unlike Unity, no select or deselect events are sent.
		/// </summary>
		public void SetSelectedGameObject(GameObject go, BaseEventData data) => selected = go;

		/// <summary>The host's finger drag on an object: begin, one drag of the whole delta, end.</summary>
		public static void Drag(GameObject go, Vector2 delta)
		{
			var e = new PointerEventData(current) { delta = delta };
			foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
			foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(e);
			foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
		}
		/// <summary>The host's click on an object: pointer-click handlers, then a button's press.</summary>
		public static void Click(GameObject go)
		{
			foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(current));
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		/// <summary>The alpha that CrossFadeAlpha last asked for (the canvas renderer's alpha).</summary>
		[NonSerialized] public float crossFadeAlpha = 1f;
		public Canvas canvas => GetComponentInParent<Canvas>();
		public RectTransform rectTransform => (RectTransform)transform;
		/// <summary>
		/// The alpha is set at once and duration and ignoreTimeScale are ignored, whereas Unity
		/// fades the canvas renderer's alpha over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => crossFadeAlpha = alpha;
		public virtual void SetNativeSize() { }
	}
	public class MaskableGraphic : Graphic { }
	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public override void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}
	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData e)
		{
			// Only the button's own interactable flag is checked; unlike Unity, a parent
			// CanvasGroup with interactable false does not block the click.
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}
	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		[SerializeField] float m_Value;
		/// <summary>
		/// Setting the value only clamps it; unlike Unity's Slider, there is no change event to
		/// fire and no whole-number rounding.
		/// </summary>
		public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, minValue, maxValue); }
	}
	public class Scrollbar : Selectable
	{
		public float value, size = 0.2f;
		public RectTransform handleRect;
	}
	public class InputField : Selectable, IPointerClickHandler
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] string m_Text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Text textComponent;
		[NonSerialized] bool focused;
		public string text
		{
			get => m_Text;
			set
			{
				string v = value ?? "";
				if (v == m_Text) return;
				m_Text = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
		public virtual void OnPointerClick(PointerEventData e) => focused = true;
		/// <summary>The host's typing: focus, set the text as one edit, then end the edit.</summary>
		public void Type(string value)
		{
			if (!focused) EventSystem.Click(gameObject);
			text = value;
			focused = false;
			onEndEdit.Invoke(m_Text);
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public float decelerationRate = 0.135f;
		public Scrollbar horizontalScrollbar, verticalScrollbar;
		[NonSerialized] bool dragging;
		[NonSerialized] Vector2 speed;
		public Vector2 velocity { get => speed; set => speed = value; }
		/// <summary>
		/// The normalized positions are stored numbers that neither read nor move content; Unity
		/// computes them from the content and viewport bounds.
		/// </summary>
		public float verticalNormalizedPosition { get; set; }
		public float horizontalNormalizedPosition { get; set; }
		public Vector2 normalizedPosition { get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
		public virtual void OnBeginDrag(PointerEventData e) => dragging = true;
		public virtual void OnDrag(PointerEventData e)
		{
			Vector2 d = new Vector2(horizontal ? e.delta.x : 0, vertical ? e.delta.y : 0);
			if (content != null) content.anchoredPosition += d;
			speed = d / Math.Max(Time.deltaTime, 1f / 30f);
		}
		public virtual void OnEndDrag(PointerEventData e) => dragging = false;
		protected virtual void LateUpdate()
		{
			if (dragging) return;
			speed *= Mathf.Pow(decelerationRate, Time.deltaTime);
			if (speed.magnitude < 1f) speed = Vector2.zero;
			if (content != null) content.anchoredPosition += speed * Time.deltaTime;
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100, 100), spacing;
	}
	public class LayoutElement : UIBehaviour
	{
		public float preferredHeight = -1;
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
