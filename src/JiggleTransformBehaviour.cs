/*
 * Continuously wobbles this transform's local scale and local position around the values captured
 * in Start, using a sine wave driven by the game clock. Every frame, Update converts
 * Time.fixedTime to whole milliseconds. It feeds that value to the scale wobble and, shifted by a
 * fixed offset, to the position wobble. Both wobbles use one helper chain that maps milliseconds
 * to a phase within the interval, then to a sine value lowered by 0.5. Amplitudes and intervals
 * are exposed as properties and read every frame, so changes take effect at once.
 */
using System;
using UnityEngine;

public class JiggleTransformBehaviour : MonoBehaviour 
{
	#region Propeties
	[SerializeField, Tooltip("The interval, in milliseconds, for each scale oscillation. The smaller the number, the faster.")]
	private int _scaleInterval = 1000;
	public int ScaleInterval
	{
		get { return _scaleInterval; }
		set { _scaleInterval = value; }
	}
	
	[SerializeField]
	private float _xScaleJiggle = .1f;
	public float XScaleJiggle
	{
		get { return _xScaleJiggle; }
		set { _xScaleJiggle = value; }
	}
	
	[SerializeField]
	private float _yScaleJiggle = .1f;
	public float YScaleJiggle
	{
		get { return _yScaleJiggle; }
		set { _yScaleJiggle = value; }
	}
	
	[SerializeField, Tooltip("The interval, in milliseconds, for each translation oscillation. The smaller the number, the faster.")]
	private int _translationInterval = 1000;
	public int TranslationInterval
	{
		get { return _translationInterval; }
		set { _translationInterval = value; }
	}
	
	[SerializeField]
	private float _xTranslationJiggle = 10f;
	public float XTranslationJiggle
	{
		get { return _xTranslationJiggle; }
		set { _xTranslationJiggle = value; }
	}
	
	[SerializeField]
	private float _yTranslationJiggle = 10f;
	public float YTranslationJiggle
	{
		get { return _yTranslationJiggle; }
		set { _yTranslationJiggle = value; }
	}
	
	/// <summary>
	/// Added only to the position wobble's time, putting it out of phase with the scale wobble;
	/// -500 with the default 1000 ms intervals is half a cycle.
	/// </summary>
	[SerializeField]
	private int _intervalOffset = -500;
	#endregion
	private Transform _transform;
	/// <summary>
	/// A baseline captured once in Start; each frame's result is built from it, so offsets never
	/// add up over time.
	/// </summary>
	private Vector3 _originalScale;
	private Vector3 _originalTranslation;
	
	void Start()
	{
		_transform = transform;
		_originalScale = _transform.localScale;
		_originalTranslation = _transform.localPosition;
	}
	
	void Update ()
	{
		float time = Time.fixedTime;
		// Truncated to whole milliseconds for the integer modulo that follows.
		int millis = (int)(time * 1000f);
		
		ScaleScale(millis);
		ScaleTranslation(millis + _intervalOffset);
	}
	
	private void ScaleScale(int millis)
	{
		double scale = GetSinWaveScale(millis, _scaleInterval);
		
		// Amplitude times wave value: a jiggle of 0.1 at a wave value of 0.5 adds 0.05 to the
		// scale; z is left unchanged.
		float xDif = (float)(_xScaleJiggle * scale);
		float yDif = (float)(_yScaleJiggle * scale);
		
		Vector3 newScale = new Vector3(_originalScale.x, _originalScale.y, _originalScale.z);
		newScale.x += xDif;
		newScale.y += yDif;
		
		_transform.localScale = newScale;
	}
	
	private void ScaleTranslation(int millis)
	{
		double scale = GetSinWaveScale(millis, _translationInterval);
		// Both values come from the same inputs, so x and y move together, each scaled by its own
		// amplitude.
		double scale2 = GetSinWaveScale(millis, _translationInterval);
		
		float xDif = (float)(_xTranslationJiggle * scale);
		float yDif = (float)(_yTranslationJiggle * scale2);
		
		Vector3 newPos = new Vector3(_originalTranslation.x, _originalTranslation.y, _originalTranslation.z);
		newPos.x += xDif;
		newPos.y += yDif;
		
		_transform.localPosition = newPos;
	}
	
	#region Helper Methods
	/// <summary>
	/// Worked example: millis 250 with interval 1000 gives mod 250, ratio 0.25, sine 1, result 0.5.
	/// </summary>
	private double GetSinWaveScale(int millis, int interval)
	{
		int mod = GetModMillis(millis, interval);
		double ratio = GetModToIntervalRatio(mod, interval);
		ratio = GetSinWave(ratio);
		
		return ratio;
	}
	
	private int GetModMillis(int millis, int interval)
	{
		// C# % keeps the dividend's sign, so an input of -300 early on gives -300 and a negative
		// phase; the sine is periodic, so the wave stays continuous.
		return millis % interval;
	}
	
	private float GetModToIntervalRatio(int mod, int interval)
	{
		return ((float)mod) / ((float)interval);
	}
	
	private double GetSinWave(double scale)
	{
		scale *= 2 * Math.PI;
		scale = Math.Sin(scale);
		// Moves the wave's range from [-1, 1] to [-1.5, 0.5], so the object sits below its
		// baseline for about two thirds of each cycle.
		scale -= .5;
		return scale;
	}
	#endregion
}
