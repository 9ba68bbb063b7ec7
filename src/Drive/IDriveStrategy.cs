/*
 * Abstracts how driving, stopping, aiming, calibration and handling or acceleration scaling are
 * carried out.
 */
namespace Drive
{
	public interface IDriveStrategy
	{
		void Drive(int heading, float speed);
		void Stop();
		void StartAim();
		void PauseAim();
		void EndAim();
		void Calibrate();
		void Aim(int heading);
		void SetHandlingScale(float handlingScale);
		void SetAccelerationScale(float accelerationScale);
	}
}
