/*
 * Joystick-facing driver that takes a Vector2 and exposes tuning values and a replaceable
 * IDriveStrategy; Deadzone can be set but not read.
 */
using SpheroUnityPlugin.Language;
using UnityEngine;

namespace Drive
{
	public interface IJoystickControlable
	{
		void Stop();
		void Drive(Vector2 driveVector);
		float Deadzone { set; }
		float Exponent { get; set; }
		float Padding { get; set; }
		float MinSpeedScale { get; set; }
		IDriveStrategy DriveStrategy { get; set; }
	}
}
