/*
 * Measures how far a finger has rotated around this object and reports it as aiming events.
 * StartCalibration records the touch's starting angle and enters Calibrating. While calibrating,
 * Update raises AimUpdated each frame with the angle swept since the start. Lifting the finger
 * pauses, and the next touch resumes against the same start angle. StopCalibration, or re-enabling
 * while running, returns to Off and raises AimEnded.
 */
using System;
using Drive;
using UnityEngine;

public class DragCalibrateBehaviour : MonoBehaviour, IAimReporter {
	#region Const

	public enum CalibrationState
	{
		Off,
		Calibrating,
		Paused
	}

	#endregion
	#region Fields

	[SerializeField]
	private DragTouchBehaviour _dragTouch;

	#endregion
	
	#region Member Vars
	
	private Camera _camera;
	
	/// <summary>
	/// The touch whose position is measured; null when Off or Paused.
	/// </summary>
	private UICamera.MouseOrTouch _trackedTouch;
	
	/// <summary>
	/// Angle in radians of the first touch in this object's local space. Offsets are measured from
	/// it, and it is kept across pause and resume.
	/// </summary>
	private float _startAngle;
	
	private float _lastRadAngleOffset;
	#endregion
	
	#region Properties
	public CalibrationState State { get; private set; }
	#endregion
	
	#region Events

	public event EventHandler<AimingEventArgs> AimStarting;

	public event EventHandler<AimingEventArgs> AimUpdated;

	public event EventHandler<AimingEventArgs> AimEnded;

	public event EventHandler<AimingEventArgs> AimPaused;

	public event EventHandler<AimingEventArgs> AimResumed;

	public event EventHandler<EventArgs> TouchReleased;

	#endregion
	
	#region Unity Methods

	/// <summary>
	/// Read only by Update to gate the per-frame updates; set to true in Start.
	/// </summary>
	public bool CanAim {
		private get;
		set;
	}

	private void Awake()
	{	
		_camera = NGUITools.FindCameraForLayer(gameObject.layer);
		
		_dragTouch.PositionChanged += HandlePositionChanged;
		_dragTouch.TouchStarted += HandleTouchStarted;
		_dragTouch.TouchEnded += HandleTouchEnded;
	}

	private void HandleTouchEnded (object sender, PositionEventArgs e) {
		PauseCalibration ();
		if (TouchReleased != null) {
			TouchReleased (this, EventArgs.Empty);
		}
	}

	private void HandleTouchStarted (object sender, PositionEventArgs e) {
		// Only resumes a paused session; a touch while Off does not start one, which needs
		// StartCalibration.
		ResumeCalibration (e.Touch);
	}

	private void HandlePositionChanged (object sender, PositionEventArgs e) {
		if (State == CalibrationState.Calibrating) {
			_trackedTouch = e.Touch;
		}
	}

	private void Start()
	{
		CanAim = true;
	}
	
	private void OnEnable()
	{
		if(_camera == null)
		{
			_camera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		
		if(IsRunning())
		{
			StopCalibration();
		}
	}

	public bool IsRunning() {
		return State == CalibrationState.Calibrating || State == CalibrationState.Paused;
	}

	private void Update()
	{
		if (CanAim && State == CalibrationState.Calibrating)
		{ 
			UpdateCalibration();
		}
	}

	/// <summary>
	/// Sets up the drag calibration.
	/// </summary>
	/// <returns><c>true</c>, if drag calibration was setup, <c>false</c> otherwise.</returns>
	public bool StartCalibration(UICamera.MouseOrTouch touch)
	{
		// Only Calibrating is rejected; calling from Paused restarts with a new start angle and
		// raises AimStarting again.
		if(State == CalibrationState.Calibrating)
		{
			return false;
		}
		State = CalibrationState.Calibrating;
		_trackedTouch = touch;
		_startAngle = AngleFromTouch(touch.pos);

		if(AimStarting != null) {
			AimStarting(this, new AimingEventArgs{CurrentAngle = _startAngle});
		}
		return true;
	}

	public void ResumeCalibration(UICamera.MouseOrTouch touch) {
		if(State == CalibrationState.Paused) {
			State = CalibrationState.Calibrating;
			_trackedTouch = touch;

			if(AimResumed != null) {
				float currentAngle = GetRadianAngleOffset();
				AimResumed(this, new AimingEventArgs{CurrentAngle = currentAngle});
			}
		}
	}
	
	/// <summary>
	/// Stops the drag calibration.
	/// </summary>
	public void StopCalibration()
	{
		if(IsRunning())
		{
			State = CalibrationState.Off;
			_trackedTouch = null;
			DebugLogManager.Log("DragCalibrateBehaviour+Sending Aim Ended", DebugLogManager.LogLevel.Info);
			if(AimEnded != null) {
				AimEnded(this, new AimingEventArgs());
			}
		}
	}

	public void PauseCalibration() {
		if (State == CalibrationState.Calibrating) {
			State = CalibrationState.Paused;
			
			// The angle is read before _trackedTouch is cleared, because GetRadianAngleOffset
			// dereferences it.
			if(AimPaused != null) {
				float currentAngle = GetRadianAngleOffset();
				AimPaused(this, new AimingEventArgs{CurrentAngle = currentAngle});
			}
			_trackedTouch = null;
		}
	}
	
	#endregion
	
	#region Private Methods

	private void UpdateCalibration()
	{
		if(_trackedTouch == null) {
			return;
		}
		
		float currentAngle = GetRadianAngleOffset();

		if(AimUpdated != null) {
			AimUpdated(this, new AimingEventArgs{CurrentAngle = currentAngle});
		}
	}
	
	private float GetRadianAngleOffset()
	{	
		Vector3 screenTouch = _trackedTouch.pos;
		float touchAngle = AngleFromTouch(screenTouch);
		
		// Wrapped into [0, 2π) because float % keeps the sign of the dividend; for example, a
		// start of π/2 and a touch at 0 give -π/2, which becomes 3π/2.
		float angleDelta = touchAngle - _startAngle;
		angleDelta %= (Mathf.PI * 2);
		if(angleDelta < 0)
			angleDelta += (Mathf.PI * 2);

		// A mirrored object flips the direction, so the 3π/2 example becomes π/2.
		if(this.transform.lossyScale.x < 0) {
			angleDelta = (Mathf.PI * 2) - angleDelta;
		}

		return angleDelta;
	}
	
	private float AngleFromTouch(Vector3 screenTouch)
	{
		Vector3 worldTouch = _camera.ScreenToWorldPoint(screenTouch);
		Vector3 localTouch = this.transform.worldToLocalMatrix.MultiplyPoint(worldTouch);
		
		// Angle of the touch around the object's local origin, between -π and π.
		return Mathf.Atan2(localTouch.y, localTouch.x);
	}

	private float CapAngle (float angleDegrees)
	{
		// Wraps degrees into [0, 360); for example, -30 becomes 330.
		float cappedAngle = angleDegrees % 360;
		
		if(cappedAngle < 0) 
		{
			cappedAngle += 360;
		}
		
		return cappedAngle;
	}
	#endregion
}

/// <summary>
/// Aiming event arguments.
/// </summary>
public class AimingEventArgs : EventArgs
{
	#region Properties

	public float CurrentAngle { get; set; }

	#endregion
}
