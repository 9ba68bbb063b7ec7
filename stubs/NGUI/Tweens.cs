// Stand-in for NGUI: tweens (UITweener, TweenAlpha, TweenPosition), SpringPosition and EventDelegate.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves tweenFactor from 0 to 1 (or back) over duration seconds while enabled, in the chosen style. A Once tween
/// disables itself at its end, then runs onFinished and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Style style = Style.Once;
	public float duration = 1f;
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	float _factor;
	float _direction = 1f;

	public float tweenFactor { get { return _factor; } }

	void Update()
	{
		_factor += _direction * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop && (_factor > 1f || _factor < 0f))
		{
			_factor -= MathF.Floor(_factor);
		}
		else if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
		{
			_factor = _factor > 1f ? 2f - _factor : -_factor;
			_direction = -_direction;
		}
		bool finished = style == Style.Once && (_direction > 0f ? _factor >= 1f : _factor <= 0f);
		_factor = Mathf.Clamp01(_factor);
		Sample(_factor, finished);
		if (!finished)
			return;
		enabled = false;
		current = this;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		current = null;
	}

	public void Play(bool forward)
	{
		_direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		_factor = _direction < 0f ? 1f : 0f;
		Sample(_factor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp._factor = 0f;
		comp._direction = 1f;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>
/// Tweens the alpha of the widget or panel on its object.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
			rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Pulls the local position toward the target each frame, closing the gap faster with more strength; stops there.
/// </summary>
public class SpringPosition : MonoBehaviour
{
	[SerializeField] Vector3 _target;
	[SerializeField] float _strength = 10f;

	void Update()
	{
		Vector3 pos = Vector3.Lerp(transform.localPosition, _target, 1f - MathF.Exp(-_strength * Time.deltaTime));
		if ((pos - _target).sqrMagnitude < 0.0001f)
		{
			pos = _target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null)
			sp = go.AddComponent<SpringPosition>();
		sp._target = pos;
		sp._strength = strength;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>
/// Kept as NGUI keeps it, a behaviour and its method's name, so a clone calls the method of its own copy.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour _target;
	[SerializeField] string _methodName;
	Callback _callback;

	EventDelegate()
	{
	}

	public EventDelegate(Callback callback)
	{
		_callback = callback;
		_target = callback.Target as MonoBehaviour;
		_methodName = callback.Method.Name;
	}

	public void Execute()
	{
		if (_callback == null && _target != null)
			_callback = (Callback)Delegate.CreateDelegate(typeof(Callback), _target, _methodName);
		if (_callback != null)
			_callback();
	}

	/// <summary>
	/// Adds the callback unless the list already holds it.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
		{
			if (Equals(del._callback, callback))
				return del;
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}
