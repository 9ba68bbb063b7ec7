/*
 * Hides a sprite while a drag is held on any listed area or while the calibration component is
 * aiming, and shows it again once all of these have ended. Both sources share one counter. Every
 * start increments it and hides the sprite. Every end decrements it and shows the sprite only when
 * the counter is zero or below.
 */
using UnityEngine;
using Connection;

public class HideWhileDraggingBehaviour : MonoBehaviour
{	
	#region Fields

	//Editor exposed
	[SerializeField] DragTouchBehaviour[] _dragAreas;
	[SerializeField] DragCalibrateBehaviour _calibration;
	[SerializeField] UISprite _spriteToHide;

	//Private members
	int _touchCount;
	
	#endregion

	#region First call

	void Awake()
	{
		// Null entries are skipped, so empty inspector slots are allowed.
		if(_dragAreas.Length > 0)
		{
			foreach(var drag in _dragAreas)
			{
				if(drag != null)
				{
					drag.TouchStarted += HandleTouchStarted;
					drag.TouchEnded += HandleTouchEnded;
				}
			}
		}
		
		if(_calibration != null)
		{	
			_calibration.AimStarting += HandleAimStarting;
			_calibration.AimEnded += HandleAimEnded;
		}
	}
	
	#endregion

	#region Unsuibscription
	
	void OnDestroy()
	{		
		if(_dragAreas.Length > 0)
		{
			foreach(var drag in _dragAreas)
			{
				if(drag != null)
				{
					drag.TouchStarted -= HandleTouchStarted;
					drag.TouchEnded -= HandleTouchEnded;
				}
			}
		}
	}
	
	#endregion
	
	#region Event handlers
	
	void HandleAimEnded (object sender, AimingEventArgs e)
	{
		_touchCount--;
		
		// Example: an active drag and an active aim give a count of 2. Ending the aim leaves 1, so
		// the sprite stays hidden until the drag also ends.
		if(_touchCount <= 0)
		{
			ShowObject();
		}
	}
	
	void HandleAimStarting (object sender, AimingEventArgs e)
	{
		_touchCount++;
		
		HideObject();
	}
	
	void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		_touchCount--;
		
		if(_touchCount <= 0)
		{
			ShowObject();
		}
	}
	
	void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		_touchCount++;
		
		HideObject();
	}
	
	#endregion
	
	#region Hide/Show calibration
	
	/// <summary>
	/// Only the sprite component is disabled, so its GameObject and any other components on it stay
	/// active.
	/// </summary>
	void HideObject()
	{
		_spriteToHide.enabled = false;
	}
	
	void ShowObject()
	{
		_spriteToHide.enabled = true;
	}
	
	#endregion
}
