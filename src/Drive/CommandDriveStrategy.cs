/*
 * Implements the drive strategy by sending roll, stop and heading commands straight to the
 * driveable, with the back LED lit only while aiming.
 */
using SpheroUnityPlugin;
namespace Drive
{
	/// <summary>
    /// Command drive strategy.
    /// </summary>
	public class CommandDriveStrategy : IDriveStrategy
    {
        #region Constructors

        public CommandDriveStrategy(IDriveable driveable, SpheroUnityPlugin.IBackLEDHandler ledHandler)
		{
			Driveable = driveable;
			LEDHandler = ledHandler;
		}
        
        #endregion
        #region Properties

        private IDriveable Driveable { get; set; }
        
        private SpheroUnityPlugin.IBackLEDHandler LEDHandler { get; set; }
        
        #endregion
        #region Public Methods

        public void Drive(int heading, float speed)
		{
			Driveable.Roll(heading, speed);
		}
		
		public void Stop()
		{
			Driveable.Stop();
		}
		
		/// <summary>
		/// StartAim, PauseAim, EndAim and Calibrate all send the same SetHeading(0); they differ
		/// only in the back LED level.
		/// </summary>
		public void PauseAim()
		{	
			LEDHandler.SetBackLED(0f);
			Driveable.SetHeading(0);
		}
		
		public void StartAim()
		{
			LEDHandler.SetBackLED(1f);
			Driveable.SetHeading(0);
		}

		public void EndAim()
		{
			LEDHandler.SetBackLED(0f);
			Driveable.SetHeading(0);
		}

		public void Calibrate()
		{
			Driveable.SetHeading(0);
		}

		public void Aim(int heading)
		{
			// Aiming sends a roll with the requested heading and zero speed.
			Driveable.Roll(heading, 0f, 0x00);
		}
		
		/// <summary>
		/// Handling and acceleration scaling have no effect in this strategy.
		/// </summary>
		public void SetHandlingScale(float handlingScale)
		{
		}
		
		public void SetAccelerationScale(float accelerationScale)
		{
		}

		#endregion
	}
}
