/*
 * Corrects a heading for gyro drift around the z axis since the last Calibrate, when the settings
 * enable it.
 */
using Settings;

namespace Drive
{
	/// <summary>
	/// Auto heading adjuster.
	/// </summary>
	public class AutoHeadingAdjuster
	{
		#region Contructors

		public AutoHeadingAdjuster(ISettings settings, IGyro gyro) {
			_settings = settings;
			_gyro = gyro;
		}

		#endregion
		#region Private

		private float LastCalibratedHeading { get; set; }
	
		private IGyro _gyro;
		private ISettings _settings;
		private bool _driving;
		private float _startDelta;

		#endregion
		#region Properties

		public bool IsEnabled
		{
			get
			{
				return _settings.DoesAutoHeadingAdjust;
			}
		}

		public bool Driving
		{
			private get
			{
				return _driving;
			}
			set
			{
				// The gyro reading is captured only when the flag actually changes, marking where
				// the current drive began or ended.
				if(value != _driving)
				{
					_startDelta = GetGyroZ();
				}
				_driving = value;
			}
		}
	
		#region Get/Set
	
		public bool AutoAdjustWhileDriving { get; set; }
	
		#endregion
	
		#endregion
	
		#region Public Methods
	
		/// <summary>
		/// Gets the adjusted heading.
		/// </summary>
		/// <returns>The adjusted heading.</returns>
		/// <param name="heading">Heading.</param>
		public float GetAdjustedHeading(float heading)
		{
			if(IsEnabled == false)
			{
				return heading;
			}

			float currentDelta = 0;

			// With adjustment while driving turned off, the drift stays frozen at its value from
			// when Driving last changed.
			if(AutoAdjustWhileDriving == false && Driving == true)
			{
				currentDelta = _startDelta;
			}
			else
			{
				currentDelta = GetGyroZ();
			}

			float deltaHeading = currentDelta - LastCalibratedHeading;
			// Example: calibrated at 10 with the gyro now at 25, heading 90 returns 75. No
			// wrapping is applied, so heading 5 would return -10.
			heading -= deltaHeading;

			return heading;
		}
	
		#endregion

		private float GetGyroZ() {
			return _gyro.EulerAngles.z;
		}


		public void Calibrate() {
			LastCalibratedHeading = GetGyroZ();
		}
	}
}
