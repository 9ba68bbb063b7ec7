/*
 * Drives through the driveable, and sends aiming, calibration, handling and acceleration settings
 * as Oval strings through a message queue. The constructor sets nothing, so LEDHandler, Driveable
 * and OvalMessageQueue must be assigned before the methods that use them are called. Drive and
 * Stop raise DriveStarted and DriveEnded with the last stored heading and converted speed.
 */
using System;
using Oval;
using SpheroUnityPlugin;

namespace Drive
{
	/// <summary>
	/// Hybrid drive strategy.
	/// </summary>
	public class HybridDriveStrategy : IDriveStrategy
	{
		#region Const

		private const int _maxPyd = 5000;
		private const int _minPyd = 1500;

		#endregion

		#region Constructors

		public HybridDriveStrategy() {
		}

		#endregion

		#region Private

		private int _heading;

		private int _speed;
		
		#endregion

		#region Events

		public event EventHandler<DriveUpdateEventArgs> DriveStarted;

		public event EventHandler<DriveUpdateEventArgs> DriveEnded;
		
		#endregion

		#region Properties

		public IBackLEDHandler LEDHandler { get; set; }
		
		public IDriveable Driveable { get; set; }

		public OvalMessageQueue OvalMessageQueue{ private get; set; }

		#endregion
		
		#region Public Methods
		
		public void SetHandlingScale(float handlingScale)
		{
			OvalMessageQueue.SendOval(OvalHelper.GetSetHandlingString(GetHandlingScaleValue(handlingScale)));
		}
		
		public void SetAccelerationScale(float accelerationScale)
		{
			var acceleration = GetAcceleration(accelerationScale);
			OvalMessageQueue.SendOval(OvalHelper.GetSetAccelerationString(acceleration));
		}

		private static float GetAcceleration(float accelerationScale) {
			// Passes the scale through unchanged as the acceleration value.
			return accelerationScale;
		}

		public void Drive(int heading, float speed)
		{
			if(speed != 0) 
			{
				// DriveStarted is raised on every nonzero call, not only the first, so listeners
				// see each update.
				StoreDriveValues(heading, speed);
				Driveable.Roll(heading, speed);

				if(DriveStarted != null) {
					DriveStarted(this, new DriveUpdateEventArgs {Heading = _heading, Speed = _speed});
				}
			}
			else
			{
				// Zero speed is treated as a stop and raises DriveEnded instead.
				Stop();
			}
		}

		public void PauseAim()
		{
			
		}

		private void StoreDriveValues(int heading, float speed) {
			_heading = heading;
			_speed = OvalHelper.GetOvalSpeed(speed);
		}

		public void Stop()
		{
			_speed = 0;
            Driveable.Stop();

			if(DriveEnded != null) {
				DriveEnded(this, new DriveUpdateEventArgs {Speed = _speed, Heading = _heading});
			}
        }

		public void StartAim()
		{
			OvalMessageQueue.SendOval(OvalHelper.GetStartAimString());
		}

		public void EndAim()
		{
			OvalMessageQueue.SendOval(OvalHelper.GetEndAimString());
		}

		public void Calibrate()
		{
			// Aim sends through the unqueued path, and that path is cleared before the calibrate
			// string is queued.
			OvalMessageQueue.ClearUnqueuedOval();
			OvalMessageQueue.SendOval(OvalHelper.GetCalibrateString());
			Driveable.SetHeading(0);
		}   	

		public void Aim(int heading)
		{
			// Aim messages bypass the queue and carry zero speed.
			OvalMessageQueue.SendOvalUnqueued(OvalHelper.GetDriveOvalString(heading, 0));
		}
		#endregion
		#region Private Methods
		
		/// <summary>
		/// Maps scale 0..1 to 5000..1500. For example, 0.5 gives 3250. Scales above 1 go below
		/// _minPyd.
		/// </summary>
		private int GetHandlingScaleValue(float scale)
		{	
			int pydRange = _maxPyd - _minPyd;
			
			float pydScaled = scale * pydRange;
			
			// The float is truncated before it is subtracted; for example, 0.3333 gives 1166.55,
			// truncated to 1166, so 3834 is returned.
			return _maxPyd - (int)pydScaled;
		}
		#endregion
	}
}
