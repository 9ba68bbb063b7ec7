/*
 * Plays a list of animations one after another while the user is idle. Update accumulates idle
 * time only when animations are enabled, no touch is held on the dismiss areas and no sequence is
 * running. Once the limit is reached, it plays the animation at the current index. Each
 * animation's end event rewinds it and, if playback should continue, schedules the next index
 * after a fixed delay, wrapping to zero after the last. Any touch rewinds every animation, clears
 * the continue flag and resets the idle timer, but keeps the index, so the next idle sequence
 * resumes from it.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimationsWhenIdleBehaviour : MonoBehaviour
{
	#region Fields
	
	[SerializeField] AfterEffectAnimation[] _animations;
	[SerializeField] DragTouchBehaviour[] _touchDismissAreas;
	
	[SerializeField] float _idleTimeLimit = 10f;
	[SerializeField] float _timeBetweenAnimations = 5f;
	
	[SerializeField] bool _enableIdleAnimations;
	
	/// <summary>
	/// _touchCount holds the number of touches currently down across all dismiss areas.
	/// </summary>
	int _touchCount;
	float _idleTime;
	int _animationIndex;
	
	bool _shouldKeepPlaying;
	/// <summary>
	/// _animationsStarted blocks the idle timer during a sequence, and only StopAllAnimations
	/// clears it.
	/// </summary>
	bool _animationsStarted;
	#endregion
	
	#region First call
	void Awake()
	{
		if(_touchDismissAreas.Length > 0)
		{
			foreach(var drag in _touchDismissAreas)
			{
				drag.TouchStarted += HandleTouchStarted;
				drag.TouchEnded += HandleTouchEnded;
			}
		}
		
		if(_animations.Length > 0)
		{
			foreach(var tween in _animations)
			{	
				tween.AnimationEnded += HandleAnimationEnded;
			}
		}
	}
	#endregion
	
	#region Unsuibscription
	
	void OnDestroy()
	{		
		if(_touchDismissAreas.Length > 0)
		{
			foreach(var drag in _touchDismissAreas)
			{
				drag.TouchStarted -= HandleTouchStarted;
				drag.TouchEnded -= HandleTouchEnded;
			}
		}
		
		if(_animations.Length > 0)
		{
			foreach(var tween in _animations)
			{	
				tween.AnimationEnded -= HandleAnimationEnded;
			}
		}
	}
	#endregion
	
	#region First call
	/// <summary>
	/// Every animation is rewound before the first Update starts counting idle time.
	/// </summary>
	void Start()
	{
		//Initialization
		_touchCount = 0;
		_animationIndex = 0;
		
		StopAllAnimations();
	}
	#endregion
	
	#region Event Handlers
	void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		StopAllAnimations();
		_shouldKeepPlaying = false;
		_idleTime = 0f;
		_touchCount++;
	}
	
	void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		//Keep count of touches
		_touchCount--;
	}
	
	void Update ()
	{
		if(!_animationsStarted && ShouldStartIdleTimer())
		{
			_idleTime += Time.deltaTime;
			
			if(_idleTime >= _idleTimeLimit)
			{
				_shouldKeepPlaying = true;
				_idleTime = 0f;
				BeginAnimations();
			}
		}
	}
	
	void HandleAnimationEnded (object sender, AnimationEventArgs e)
	{ 
		//Start playing at the next index
		_animations[_animationIndex].GoToAndStop(0);

		//Are we looping
		if(_shouldKeepPlaying)
		{
			// Example with three animations: index 2 is the last, so it wraps to 0; otherwise 0
			// moves to 1 and 1 moves to 2.
			if(ShouldLoopToBeginningOfCollection())
			{
				_animationIndex = 0;
			}
			else
			{
				_animationIndex++;
			}
			
			// The index is passed by value, so the coroutine plays the animation chosen now. It
			// rechecks _shouldKeepPlaying after the wait, so a touch during the delay cancels it.
			StartCoroutine(PlayNextAnimationAfterDelay(_animationIndex));
		}
		else //do we stop.
		{
			// This branch is reached after a touch has cleared the continue flag. Stopping here
			// also clears _animationsStarted, which lets the idle timer run again.
			StopAllAnimations();
		}
	}
	
	bool ShouldLoopToBeginningOfCollection ()
	{
		return (_animationIndex == _animations.Length - 1);
	}
	#endregion
	
	#region Animation Control
	void BeginAnimations()
	{
		_animationsStarted = true;
		_animations[_animationIndex].GoToAndPlay(0);
	}
	
	void StopAllAnimations()
	{
		_animationsStarted = false;
		foreach(var animation in _animations)
		{
			//Show down animations
			animation.GoToAndStop(0);
		}
	}
	
	IEnumerator PlayNextAnimationAfterDelay(int animationIndex)
	{
		//wait for seconds specified
		yield return new WaitForSeconds(_timeBetweenAnimations);
		
		//Check if we should continue playing
		if(_shouldKeepPlaying)
		{
			_animations[animationIndex].GoToAndPlay(0);
		}
	}
	#endregion
	
	#region Helper methods
	bool ShouldStartIdleTimer ()
	{
		return ((_touchCount <= 0) && _enableIdleAnimations);
	}
	#endregion
}
