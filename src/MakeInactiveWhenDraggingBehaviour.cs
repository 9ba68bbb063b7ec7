/*
 * Deactivates its own GameObject when a touch starts on any listed drag area, and reactivates it
 * when a touch ends.
 */
using UnityEngine;

public class MakeInactiveWhenDraggingBehaviour : MonoBehaviour 
{
	#region Fields
	
	//Editor exposed
	[SerializeField] DragTouchBehaviour[] _dragAreas;
	#endregion
	
	#region First call
	void Awake()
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
	#endregion
	
	#region Unsuibscription
	
	void OnDestroy()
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
	
	#endregion
	
	#region Event handlers
	
	void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		// The subscriptions made in Awake stay attached while the object is inactive, because
		// OnDestroy does not run on deactivation. That lets the end event bring the object back.
		gameObject.SetActive(false);
	}
	
	void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		gameObject.SetActive(true);
	}
	
	#endregion
}
