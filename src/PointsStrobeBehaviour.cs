/*
 * Flashes a colorizable widget faster as a trick streak grows. Each trick zeroes a fade timer and
 * compares the streak ratio, the trick list size over _streakMax, with a start point. At or above
 * the start point it sets the flash interval and, if no loop is running, starts a coroutine that
 * briefly raises alpha every interval. Below the start point, flashing stops. Update counts time
 * since the last trick, and when the fade-out time passes it plays the alpha tween and stops
 * flashing.
 */
using System;
using System.Collections;
using UnityEngine;
using Tricks;

[RequireComponent(typeof(ColorizableWidget))]
public class PointsStrobeBehaviour : MonoBehaviour
{
	[SerializeField]
	private TrickControlBehaviour _trickController;
	[SerializeField, Tooltip("The time, in seconds, of each flash.")]
	private float _flashDurration = .01f;
	[SerializeField, Tooltip("The intensity of the flash, with 1 being brightest and 0 being dimmest."), Range(0f, 1f)]
	private float _flashMaxIntensity = .75f;
	[SerializeField, Tooltip("This value is when the flashing begins, where 0.5 would be 'half way to the max streak', and 1 is at the max itself."), Range(0f, 1f)]
	private float _scoreStartPoint = .5f;
	[SerializeField, Tooltip("The maximum time, in seconds, between each flash.")]
	private float _maxInterval = .5f;
	[SerializeField, Tooltip("The time, in seconds, between each flash when they're flashing fastest.")]
	private float _minInterval = .01f;
	[SerializeField]
	private Color _flashColor;
	[SerializeField, Tooltip("This is the number of tricks in a streak before the effects here are at max.")]
	private int _streakMax = 5;
	
	[SerializeField, Tooltip("The amount of time it takes to fade out the strobe effect after each trick")]
	private float _strobeFadeOutTime = 1f;
	
	[SerializeField]
	private TweenAlpha _alphaTween;
	
	private ColorizableWidget _colorizable;
	/// <summary>
	/// Current wait between flashes, read afresh by the running loop before each wait.
	/// </summary>
	private float _interval;
	private float _fadeTimer;
	private bool _shouldStartFade;
	private bool _strobing;
	
	#region Initialization
	void Start()
	{
		_colorizable = GetComponent<ColorizableWidget>();
		
		if(_trickController != null)
		{
			_trickController.TrickOccured += HandleTrickOccured;
		}
		
		_colorizable.SetColor(_flashColor, false);
	}
	#endregion
	
	void OnDestroy()
	{
		if(_trickController != null)
		{
			_trickController.TrickOccured -= HandleTrickOccured;
		}
	}
	
	void HandleTrickOccured (object sender, TrickEventArgs e)
	{
		_fadeTimer = 0;
		
		// Clamped to at least 1 so the ratio below never divides by zero; the clamp is written
		// back to the field.
		_streakMax = _streakMax < 1 ? 1 : _streakMax;
		// With _streakMax 5 and 4 tricks in the list, the ratio is 0.8, which is at least the
		// default start point of 0.5, so the widget flashes.
		float streakRatio = ((float)e.TrickList.Count) / ((float)_streakMax);
		bool flash = streakRatio >= _scoreStartPoint;

		if(flash)
		{
			// Rescales the part above the start point to 0..1: (0.8 - 0.5) / 0.5 = 0.6.
			float scoreRatio = streakRatio - _scoreStartPoint;
			float normalizer = 1f - _scoreStartPoint;
			
			// A start point of 1 leaves nothing to divide by, so the fastest rate is used
			// directly.
			if(normalizer <= 0)
			{
				scoreRatio = 1;
			}
			else
			{
				scoreRatio /= normalizer;
			}
			
			normalizer = _maxInterval - _minInterval;
			// Continuing the example: 0.5 - (0.5 - 0.01) * 0.6 = 0.206 seconds between flashes; a
			// ratio of 1 gives the 0.01 minimum.
			_interval = normalizer * scoreRatio;
			_interval = _maxInterval - _interval;
			// Streaks longer than _streakMax push the scaled ratio above 1. Six tricks give 0.5 -
			// 0.49 * 1.4, which is below zero and is raised to 0.01.
			_interval = _interval < _minInterval ? _minInterval : _interval;
			
			// Only one loop is started per strobing run; later tricks in a streak just change
			// _interval.
			if(!_strobing)
			{
				_strobing = true;
				StartCoroutine(StrobeInterval());
				
				// The fade countdown is armed only when strobing starts, but every trick zeroes
				// the timer above.
				_shouldStartFade = true;
			}
		}
		else
		{
			StopFlashing();
		}
	}
	
	void Update()
	{
		if(_shouldStartFade)
		{
			// Because each trick zeroes the timer, the fade fires _strobeFadeOutTime seconds after
			// the last trick, not the first.
			_fadeTimer += Time.deltaTime;
			
			if(_fadeTimer >= _strobeFadeOutTime)
			{
				// Plays the alpha tween forward before the flashing is stopped.
				_alphaTween.Play(true);
				_fadeTimer = 0;
				_shouldStartFade = false;
				
				StopFlashing();
			}
		}
	}
	
	private void StopFlashing()
	{
		_strobing = false;
		SetAlpha(0f);;
	}
	
	#region Flashing Animators
	IEnumerator StrobeInterval()
	{
		// The loop waits before its first flash and checks _strobing only after launching a flash,
		// so one more flash can follow a stop that comes during a wait.
		do
		{
			yield return new WaitForSeconds(_interval);
			// Each flash runs as its own coroutine, so the flash duration does not lengthen the
			// wait between flashes.
			StartCoroutine(Strobe());
		} while(_strobing);
	}
	
	IEnumerator Strobe()
	{
		SetAlpha(_flashMaxIntensity);
		yield return new WaitForSeconds(_flashDurration);
		SetAlpha(0f);
	}
	
	void SetAlpha(float a)
	{
		// Only the alpha is replaced; the widget's current RGB is kept.
		Color c = _colorizable.GetColor();
		c.a = a;
		_colorizable.SetColor(c, false);
	}
	#endregion
}
