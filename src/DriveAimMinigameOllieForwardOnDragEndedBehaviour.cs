/*
 * Pauses the linked ollie-forward drive while a drag touch is held: starting a touch sets Driving
 * false and ending it sets Driving true.
 */
using UnityEngine;

public class DriveAimMinigameOllieForwardOnDragEndedBehaviour : MonoBehaviour {

	[SerializeField] private DragTouchBehaviour _dragTouch;
	[SerializeField] private DriveAimMinigameOllieForwardBehaviour _driveBehaviour;

	void Awake ()
	{
		_dragTouch.TouchEnded += HandleTouchEnded;
		_dragTouch.TouchStarted += HandleTouchStarted;
	}

	void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		_driveBehaviour.Driving = false;
	}

	void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		_driveBehaviour.Driving = true;
	}
	
	void Start () {
	
	}
	
}
