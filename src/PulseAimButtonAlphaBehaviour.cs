/*
 * Pulses a widget's alpha to signal aiming state. The initial-aim notification, or the movement
 * controller's aim-mode start, loops the fast alpha tween; the controller's events are only
 * available once the connection initializes. Exceeding the gyro limit switches to the slow tween.
 * Aim-mode end disables both tweens and restores the alpha read in Start.
 */
using UnityEngine;
using Connection;

[RequireComponent(typeof(UIWidget))]
public class PulseAimButtonAlphaBehaviour : MonoBehaviour 
{
	#region Fields
	//Editor exposed fields
	[SerializeField] AimNeededNotificationBehaviour _aimNeeded;
	[SerializeField] ConnectionControlBehaviour _connectionControl;
	[SerializeField] StartAimOnConnectBehaviour _initialAim;

	[SerializeField] TweenAlpha _fastAlphaTween;
	[SerializeField] TweenAlpha _slowAlphaTween;

	//Private variables
	UIWidget _widget;
	float _originalAlpha;

	Drive.MovementController _controller;
	#endregion
	
	#region First call
	
	void Start () 
	{
		_widget = GetComponent<UIWidget>();

		_connectionControl.Initialized += HandleMovementControllerAvailable;
		_aimNeeded.GyroLimitExceeded += HandleGyroLimitExceeded;

		// The alpha is captured before any tween runs, so HandleAimEnded can put the widget back
		// exactly.
		_originalAlpha = _widget.alpha;

		//Subscriptions for initial aim
		_initialAim.InitialAimStarted += HandleAimStarted;
	}
	#endregion

	#region Event handlers
	void HandleMovementControllerAvailable (object sender, ConnectionInitializedEventArgs e)
	{
		// The controller exists only after the connection initializes, so its aim events are
		// subscribed here rather than in Start.
		_controller = e.MovementController;

		_controller.AimModeStarted += HandleAimStarted;
		_controller.AimModeEnded += HandleAimEnded;
	}
	
	void HandleAimEnded (object sender, AimEventArgs e)
	{
		// Both tweens are stopped and the alpha is set back, so the widget does not stay at a
		// value from the middle of a pulse.
		_fastAlphaTween.enabled = false;
		_slowAlphaTween.enabled = false;

		_widget.alpha = _originalAlpha;
	}
	
	void HandleAimStarted (object sender, AimEventArgs e)
	{
		_slowAlphaTween.enabled = false;

		// Loop style keeps the pulse running until another handler disables this tween.
		_fastAlphaTween.style = UITweener.Style.Loop;
		_fastAlphaTween.PlayForward();
	}
	
	void HandleGyroLimitExceeded (object sender, GyroLimitExceededEventArgs e)
	{
		_fastAlphaTween.enabled = false;

		_slowAlphaTween.style = UITweener.Style.Loop;
		_slowAlphaTween.PlayForward();
	}
	#endregion
}
