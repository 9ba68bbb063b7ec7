/*
 * Drives a light's intensity from a drag area's touch. The light starts at the minimum, rises to
 * the maximum when a touch starts and falls back when it ends. Each change is either instant or a
 * linear fade over a configured time. Two flags act as cancel signals for the fade coroutines:
 * starting one fade clears the other's flag, so the other loop exits at its next check instead of
 * competing for the intensity.
 */
using UnityEngine;
using System.Collections;

public class LightIntensityOnTouchBehaviour : MonoBehaviour 
{
	#region Fields

	//Editor exposed fields
	[SerializeField] Light _lightSource;
	[SerializeField] DragTouchBehaviour _dragTouch;
	[Range(0f, 8f)]
	[SerializeField] float _minIntensity;
	[Range(0f, 8f)]
	[SerializeField] float _maxIntensity;
	
	//Editor exposed fields for curves
	[SerializeField] bool _shouldFadeIn;
	[SerializeField] float _fadeInTime;
	
	[SerializeField] bool _shouldFadeOut;
	[SerializeField] float _fadeOutTime;
	
	//Private vars
	bool _fadeInShouldStart;
	bool _fadeOutShouldStart;
	#endregion
	
	#region First call
	
	void Awake()
	{
		_lightSource.intensity = _minIntensity;
		
		_dragTouch.TouchStarted += HandleTouchStarted;
		_dragTouch.TouchEnded += HandleTouchEnded;		
	}
	
	#endregion

	#region Unsubscription
	
	void OnDestroy()
	{
		_dragTouch.TouchStarted -= HandleTouchStarted;
		_dragTouch.TouchEnded -= HandleTouchEnded;
	}
	
	#endregion
	
	#region Event handlers
	
	void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		if(_shouldFadeOut)
		{
			// Clearing this flag makes a FadeIn that is still running stop at its next loop check.
			_fadeInShouldStart = false;
			_fadeOutShouldStart = true;
			StartCoroutine(FadeOut());
		}
		else
		{
			_lightSource.intensity = _minIntensity;
		}
	}
	
	void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		if(_shouldFadeIn)
		{
			_fadeInShouldStart = true;
			_fadeOutShouldStart = false;
			StartCoroutine(FadeIn());
		}
		else
		{
			_lightSource.intensity = _maxIntensity;
		}
	}

	#endregion

	#region Light fading
	IEnumerator FadeIn()
	{
		float time = 0.0f;

		// If _fadeInTime is zero or less, the loop never runs and the intensity is left unchanged.
		while(time < _fadeInTime && _fadeInShouldStart)
		{
			time += Time.deltaTime;
			// time / _fadeInTime climbs each frame from just above 0 to 1 or slightly more, and
			// Lerp clamps that. With min 0, max 8 and a 2 second fade, one second in gives an
			// intensity of 4.
			_lightSource.intensity = Mathf.Lerp(_minIntensity, _maxIntensity, time / _fadeInTime);
			yield return null;
		}
	}
	
	IEnumerator FadeOut()
	{
		float time = 0.0f;
		
		while(time < _fadeOutTime && _fadeOutShouldStart)
		{
			time += Time.deltaTime;
			_lightSource.intensity = Mathf.Lerp(_maxIntensity, _minIntensity, time / _fadeOutTime);
			yield return null;
		}
	}
	
	#endregion
}
