// Stand-in for NGUI: touch delivery (UICamera, UIEventListener) and controls (UIButtonColor, UIPlayTween, UIToggle, UISlider, UIInput, UIScrollView, UIDragScrollView, UITable).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a UI camera. A touch goes to the nearest collider under it on the camera's layers: OnPress(true), then
/// OnDrag(delta) and OnDragOut/OnDragOver as it moves, OnPress(false), and OnClick when it is lifted over the object it
/// pressed without having moved far. Touches come from the host through Press, Drag and Release; the mouse position
/// follows the finger, as on a phone.
/// </summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
		public Camera pressedCam;
	}

	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static Camera currentCamera;

	internal static readonly List<UICamera> list = new List<UICamera>();
	static readonly Dictionary<int, MouseOrTouch> _touches = new Dictionary<int, MouseOrTouch>();
	const float ClickThreshold = 40f;

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>
	/// A finger goes down at a screen position.
	/// </summary>
	public static void Press(Vector2 pos, int id = 0)
	{
		Camera cam;
		GameObject hit = Raycast(pos, out cam);
		Press(hit, cam, pos, id);
	}

	/// <summary>
	/// A finger goes down on the given object, at its screen position.
	/// </summary>
	public static void Press(GameObject target, int id = 0)
	{
		Camera cam = NGUITools.FindCameraForLayer(target.layer);
		Press(target, cam, cam != null ? (Vector2)cam.WorldToScreenPoint(target.transform.position) : new Vector2(0f, 0f), id);
	}

	public static void Drag(Vector2 pos, int id = 0)
	{
		MouseOrTouch touch;
		if (!_touches.TryGetValue(id, out touch))
			return;
		touch.delta = pos - touch.pos;
		touch.pos = pos;
		touch.totalDelta += touch.delta;
		Input.SetMousePosition(pos);
		Send(touch, id, touch.pressed, "OnDrag", touch.delta);
		if (list.Count == 0)
			return;
		Camera cam;
		GameObject over = Raycast(pos, out cam);
		if (over != touch.current)
		{
			Send(touch, id, touch.current, "OnDragOut", touch.pressed);
			touch.current = over;
			Send(touch, id, over, "OnDragOver", touch.pressed);
		}
	}

	public static void Release(int id = 0)
	{
		MouseOrTouch touch;
		if (!_touches.TryGetValue(id, out touch))
			return;
		_touches.Remove(id);
		Send(touch, id, touch.pressed, "OnPress", false);
		if (touch.pressed == touch.current && touch.totalDelta.magnitude < ClickThreshold)
			Send(touch, id, touch.pressed, "OnClick", null);
	}

	public static void Tap(GameObject target, int id = 0)
	{
		Press(target, id);
		Release(id);
	}

	static void Press(GameObject target, Camera cam, Vector2 pos, int id)
	{
		MouseOrTouch touch = new MouseOrTouch { pos = pos, current = target, pressed = target, pressedCam = cam };
		_touches[id] = touch;
		Input.SetMousePosition(pos);
		Send(touch, id, target, "OnPress", true);
	}

	static GameObject Raycast(Vector2 pos, out Camera cam)
	{
		foreach (UICamera uiCamera in list)
		{
			cam = uiCamera.GetComponent<Camera>();
			Ray ray = cam.ScreenPointToRay(pos);
			// The hits come nearest first.
			foreach (RaycastHit hit in Physics.RaycastAll(ray.origin, ray.direction, float.PositiveInfinity))
			{
				if ((cam.cullingMask & (1 << hit.collider.gameObject.layer)) != 0)
					return hit.collider.gameObject;
			}
		}
		cam = null;
		return null;
	}

	static void Send(MouseOrTouch touch, int id, GameObject go, string message, object arg)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		currentTouch = touch;
		currentTouchID = id;
		currentCamera = touch.pressedCam;
		go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
		currentTouchID = -1;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>
/// Gives the widget on its object its normal colour.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	[SerializeField] Color _defaultColor = new Color(1f, 1f, 1f, 1f);

	public Color defaultColor
	{
		get { return _defaultColor; }
		set
		{
			_defaultColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
				widget.color = value;
		}
	}
}

/// <summary>
/// The game only switches these on and off.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
}

/// <summary>
/// A click flips the value; each change runs onChange. The toggles of a group (other than 0) are radio buttons: turning
/// one on first turns the others of its group off, and one that is on stays on.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public int group;

	[SerializeField] bool _value;

	public bool value
	{
		get { return _value; }
		set
		{
			if (_value == value || (group != 0 && !value))
				return;
			if (group != 0)
			{
				foreach (UIToggle other in FindObjectsOfType<UIToggle>())
				{
					if (other != this && other.group == group && other._value)
					{
						other._value = false;
						EventDelegate.Execute(other.onChange);
					}
				}
			}
			_value = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}
}

public class SliderValueChangedEventArgs : EventArgs
{
	public float Value { get; set; }
}

/// <summary>
/// The value runs 0..1 across the width of the widget on the slider's object. A press or drag on the slider sets it
/// from the touch and raises ValueChanged; setting value from code raises nothing (the game raises its handler itself
/// after setting it).
/// </summary>
public class UISlider : MonoBehaviour
{
	[SerializeField] float _value = 1f;

	public event EventHandler<SliderValueChangedEventArgs> ValueChanged;

	public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }

	void OnPress(bool pressed)
	{
		if (pressed)
			SetFromTouch();
	}

	void OnDrag(Vector2 delta)
	{
		SetFromTouch();
	}

	void SetFromTouch()
	{
		UIWidget widget = GetComponent<UIWidget>();
		Camera cam = UICamera.currentCamera;
		if (widget == null || cam == null || UICamera.currentTouch == null)
			return;
		Vector3 screen = UICamera.currentTouch.pos;
		screen.z = cam.WorldToScreenPoint(transform.position).z;
		float x = transform.InverseTransformPoint(cam.ScreenToWorldPoint(screen)).x;
		float newValue = Mathf.Clamp01(x / widget.width + 0.5f);
		if (newValue == _value)
			return;
		_value = newValue;
		if (ValueChanged != null)
			ValueChanged(this, new SliderValueChangedEventArgs { Value = newValue });
	}
}

/// <summary>
/// A text field. A click selects it (raising InputStarted); Type checks each character with onValidate and sends
/// OnInputChanged(this) on each change; Submit sends OnSubmit. The label shows the value.
/// </summary>
public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public OnValidate onValidate;
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	public event EventHandler InputStarted;

	[SerializeField] string _value = "";
	bool _selected;

	public string value
	{
		get { return _value; }
		set
		{
			if (_value == value)
				return;
			_value = value;
			if (label != null)
				label.text = value;
			gameObject.SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public string text { get { return value; } }

	public bool isSelected
	{
		get { return _selected; }
		set
		{
			bool started = value && !_selected;
			_selected = value;
			if (started && InputStarted != null)
				InputStarted(this, EventArgs.Empty);
		}
	}

	void OnClick()
	{
		isSelected = true;
	}

	/// <summary>
	/// The keyboard types the characters, each one after the previous.
	/// </summary>
	public void Type(string typed)
	{
		isSelected = true;
		foreach (char c in typed)
		{
			char added = onValidate != null ? onValidate(_value, _value.Length, c) : c;
			if (added != '\0')
				value = _value + added;
		}
	}

	/// <summary>
	/// The keyboard's return key.
	/// </summary>
	public void Submit()
	{
		gameObject.SendMessage("OnSubmit", null, SendMessageOptions.DontRequireReceiver);
		EventDelegate.Execute(onSubmit);
		isSelected = false;
	}
}

/// <summary>
/// Content under a clipped panel on the same object. Moving it shifts the transform and the clip offset the other way,
/// so the clip stays still on screen.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform); } }

	/// <summary>
	/// Lines the content's top-left up with the clip's top-left (only along the axes it moves on).
	/// </summary>
	public void ResetPosition()
	{
		UIPanel p = panel;
		if (p == null)
			return;
		Bounds b = bounds;
		Vector4 clip = p.baseClipRegion;
		float dx = p.clipOffset.x + clip.x - clip.z * 0.5f - b.min.x;
		float dy = p.clipOffset.y + clip.y + clip.w * 0.5f - b.max.y;
		MoveRelative(new Vector2(dx, dy));
	}

	internal void MoveRelative(Vector2 delta)
	{
		Vector2 d = new Vector2(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y);
		transform.localPosition += (Vector3)d;
		UIPanel p = panel;
		if (p != null)
			p.clipOffset = p.clipOffset - d;
	}
}

/// <summary>
/// Dragging its object scrolls the scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null)
			scrollView.MoveRelative(delta);
	}
}

/// <summary>
/// Lays its active children out left to right, columns to a row (0: one row), rows top down, by their widget bounds,
/// on its first frame and on Reposition; then calls onReposition.
/// </summary>
public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public int columns = 0;
	public OnReposition onReposition;

	bool _repositioned;

	void Update()
	{
		if (_repositioned)
			return;
		_repositioned = true;
		Reposition();
	}

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
				children.Add(child);
		}
		float x = 0f, y = 0f, rowHeight = 0f;
		for (int i = 0; i < children.Count; i++)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
			children[i].localPosition = new Vector3(x - b.min.x, y - b.max.y, children[i].localPosition.z);
			x += b.size.x;
			rowHeight = Mathf.Max(rowHeight, b.size.y);
			if (columns > 0 && (i + 1) % columns == 0)
			{
				x = 0f;
				y -= rowHeight;
				rowHeight = 0f;
			}
		}
		if (onReposition != null)
			onReposition();
	}
}
