using SpheroUnityPlugin;
using UnityEngine;

namespace Controllers.Mocks
{
	/// <summary>
	/// Implements the joystick drive interface by logging calls. Stop and Drive write log lines,
	/// UpdateDrive does nothing, and the tuning properties only hold what is assigned to them.
	/// </summary>
	public class LoggingDriveController : Drive.IJoystickControlable
	{
		public LoggingDriveController ()
		{
		}

		#region IJoystickControlable implementation

		public float MinSpeedScale { get; set; }

		public void Stop ()
		{
            DebugLogManager.Log("MockDriveController+Stop", DebugLogManager.LogLevel.Info, 1u);
		}

        public void Drive(Vector2 driveVector)
        {
			// Logs both components and the vector's length; for example, (3, 4) is logged with
			// magnitude 5.
			DebugLogManager.LogInfo("MockDriveController+Drive - x = {0} y = {1} mag = {2}", driveVector.x, driveVector.y, driveVector.magnitude);
		}

		public void UpdateDrive()
		{
		}		

		public float Deadzone { get; set; }

		public float Padding { get; set; }

		public float Exponent { get; set; }

		public Drive.IDriveStrategy DriveStrategy { get; set; }

		#endregion
	}
}
