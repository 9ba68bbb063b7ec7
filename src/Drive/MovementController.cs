/*
 * Turns joystick vectors and aim deltas into heading and speed commands for a pluggable drive
 * strategy, and raises events when driving, aim mode and the reverse switch change. Drive converts
 * the vector into a clockwise heading with up as 0 degrees, adds the heading offset, wraps it into
 * 0..359 and passes it through the auto heading adjuster. Speed is remapped past the dead zone,
 * curved by Exponent, clamped, negated in switch mode and scaled by the settings speed slider. The
 * last vector is kept so that changing Switch re-drives at once, and any drive ends an active aim.
 * DriveStrategy must be set before driving, aiming or changing settings; only Stop checks it for
 * null.
 */
using UnityEngine;
using System;
using Behaviours;
using Connection;
using Settings;

namespace Drive
{
    /// <summary>
    /// Carries the new Switch value to SwitchStateChanged subscribers.
    /// </summary>
    [Serializable]
    public sealed class SwitchStateChangedEventArgs : EventArgs
    {
        public bool IsSwitched { get; set; }
    }

    public class MovementController : IJoystickControlable, IDriveReporter
    {
        /// <summary>
        /// Driving starts enabled. Exponent, Padding and MinSpeedScale stay 0 until set, so speed
        /// is linear, only a magnitude above 1 snaps to full speed, and the slider value is used as
        /// the speed scale directly.
        /// </summary>
        public MovementController(IDriveStrategy strat, AutoHeadingAdjuster headingAdjuster, float deadZone = 0.1f)
        {
            Deadzone = deadZone;
            DriveStrategy = strat;
            DriveEnabled = true;
            _autoHeadingAdjuster = headingAdjuster;
        }

        public event EventHandler<AimEventArgs> AimModeStarted;
        public event EventHandler<AimEventArgs> AimModeEnded;

        public event EventHandler<SwitchStateChangedEventArgs> SwitchStateChanged;

        public event EventHandler<EventArgs> DriveStarted;
        public event EventHandler<EventArgs> DriveEnded;

        /// <summary>
        /// Power curve applied to the normalized speed in GetSpeed; 0 or less leaves it linear.
        /// </summary>
        public float Exponent { get; set; }

        /// <summary>
        /// Stick magnitudes up to this value give zero speed, and the remaining span is stretched
        /// to 0..1.
        /// </summary>
        public float Deadzone { get; set; }

        /// <summary>
        /// Width of the outer band in which speed snaps to full, e.g. 0.05 makes any magnitude
        /// above 0.95 full speed.
        /// </summary>
        public float Padding { get; set; }

        public IDriveStrategy DriveStrategy { get; set; }

        private bool _switch;

        /// <summary>
        /// Reverse mode: speeds become negative and headings turn 180 degrees. Setting it raises
        /// SwitchStateChanged and then re-drives the stored vector, even when the value is
        /// unchanged.
        /// </summary>
        public bool Switch
        { 
            get
            {
                return _switch;
            }
            set
            {
                _switch = value;

                if(SwitchStateChanged != null)
                {
                    SwitchStateChanged(this, new SwitchStateChangedEventArgs { IsSwitched = value });
                }

                // Replays the last vector so the new direction applies without new joystick input;
                // through Drive this also ends an active aim.
                Drive(_lastDriveVector);
            }
        }

        /// <summary>
        /// Lower end of the speed scale. The slider's 0..1 maps linearly onto MinSpeedScale..1,
        /// e.g. MinSpeedScale 0.3 with slider 0.5 gives 0.7 × 0.5 + 0.3 = 0.65.
        /// </summary>
        public float MinSpeedScale { get; set; }

        /// <summary>
        /// When false, Drive returns at once; Stop, Aim and StartAim still work.
        /// </summary>
        public bool DriveEnabled { get; set; }
        /// <summary>
        /// Degrees added to every heading before wrapping, set through SetHeadingOffset.
        /// </summary>
        private int _headingOffset;
        private ISettings _settingsController;
        /// <summary>
        /// Last vector passed to Drive; zeroed by Stop and replayed when Switch is set.
        /// </summary>
        private Vector2 _lastDriveVector;
        /// <summary>
        /// True from the first Drive after a Stop until the next Stop, so DriveStarted fires once
        /// per drive session from Drive.
        /// </summary>
        private bool _driving = false;
        private AutoHeadingAdjuster _autoHeadingAdjuster;
        /// <summary>
        /// Set by StartAim and cleared by EndAim; a Drive while it is set ends the aim.
        /// </summary>
        private bool _aiming;

        /// <summary>
        /// Gets or sets the settings controller.
        /// The MovementController will respond to changes in acceleration and handling from the
        /// settings controller.
        /// </summary>
        /// <value>The settings controller.</value>
        public ISettings SettingsController
        {
            get { return _settingsController; }
            // Moves the acceleration and handling subscriptions from the previous controller to
            // the new one. The new value is subscribed without a check, so it must be non-null.
            set
            {
                //Unsubscribe if necessary
                if(_settingsController != null)
                {
                    _settingsController.AccelerationValueChanged -= HandleAccelerationValueChanged;
                    _settingsController.HandlingValueChanged -= HandleHandlingValueChanged;
                }

                _settingsController = value;

                _settingsController.AccelerationValueChanged += HandleAccelerationValueChanged;
                _settingsController.HandlingValueChanged += HandleHandlingValueChanged;
            }
        }

        /// <summary>
        /// Forwards a handling change from settings straight to the drive strategy.
        /// </summary>
        void HandleHandlingValueChanged (object sender, HandlingScaleEventArgs e)
        {
            DebugLogManager.Log("MovementController+Setting Handling");
            SetHandling(e.HandlingScale);
        }

        /// <summary>
        /// Forwards an acceleration change from settings straight to the drive strategy.
        /// </summary>
        private void HandleAccelerationValueChanged(object sender, AccelerationScaleEventArgs e)
        {
            DebugLogManager.Log("MovementController+Setting Acceleration");

            SetAcceleration(e.Acceleration);
        }

        #region IDrivable
        /// <summary>
        /// Ends the drive session, zeroes the stored vector, stops the strategy if one is set,
        /// raises DriveEnded and clears the adjuster's driving flag. DriveEnded is raised even if
        /// no drive was active.
        /// </summary>
        public void Stop()
        {
            _driving = false;
            _lastDriveVector.Set(0f, 0f);

            if(DriveStrategy != null)
            {
                DriveStrategy.Stop();
            }

            SendDriveEnded();

            _autoHeadingAdjuster.Driving = false;
        }

        public void SetHandling(float handlingScale)
        {
            DriveStrategy.SetHandlingScale(handlingScale);
        }

        public void SetAcceleration(float accelerationScale)
        {
            DriveStrategy.SetAccelerationScale(accelerationScale);
        }

        /// <summary>
        /// Stores the vector before converting it so a later Switch change can replay it. When
        /// called during aim, EndAim runs first, so the strategy leaves aim mode before it receives
        /// the drive.
        /// </summary>
        public void Drive(Vector2 driveVector)
        {
            if(DriveEnabled == false)
            {
                return;
            }

            if(WasPreviouslyDriving() == false)
            {
                _driving = true;
                SendDriveStarted();
            }

            if(_aiming == true)
            {
                EndAim();
            }

            _autoHeadingAdjuster.Driving = true;

            _lastDriveVector = driveVector;
            int heading = GetHeading(driveVector);
            float speed = GetSpeed(driveVector);
            DriveStrategy.Drive(heading, speed);
        }

        private bool WasPreviouslyDriving()
        {
            return _driving;
        }

        /// <summary>
        /// delta is a fraction of a full turn: 0.25 gives 90 degrees before the offset and adjuster
        /// are applied. It does not check or set the aiming state.
        /// </summary>
        public void Aim(float delta)
        {
            var heading = GetHeadingFromDelta(delta);
            DriveStrategy.Aim(heading);
        }

        public void PauseAim()
        {
            DriveStrategy.PauseAim();
        }

        /// <summary>
        /// Any integer is accepted, since GetCorrectedHeading wraps the sum with the heading.
        /// </summary>
        public void SetHeadingOffset(int degreesOffset)
        {
            _headingOffset = degreesOffset;
        }

        #endregion

        #region private methods
        private int GetHeadingFromDelta(float delta)
        {
            // The cast truncates toward zero, e.g. delta -0.1 gives -36, which the correction
            // wraps to 324 with no offset.
            int heading = (int)(delta * 360.0f);
            heading = GetCorrectedHeading(heading);
            return heading;
        }

        /// <summary>
        /// Adds the offset, wraps the result into 0..359 and truncates the adjuster's result to
        /// int. For example, 350 with offset 20 gives 370, which becomes 10; -30 becomes 330.
        /// </summary>
        private int GetCorrectedHeading(int headingDegrees)
        {
            headingDegrees += _headingOffset;

            // Adds one turn per pass, so a large negative sum takes several passes.
            while(headingDegrees < 0)
            {
                headingDegrees += 360;
            }

            // The modulo runs only above 360, so exactly 360 is left for the next line to map to
            // 0.
            headingDegrees = headingDegrees > 360 ? headingDegrees % 360 : headingDegrees;
            headingDegrees = headingDegrees == 360 ? 0 : headingDegrees;

            return (int)_autoHeadingAdjuster.GetAdjustedHeading(headingDegrees);
        }
            
        #endregion

        /// <summary>
        /// Acts only when not already aiming. It raises DriveStarted without starting a drive
        /// session, then puts the strategy into aim mode before raising AimModeStarted.
        /// </summary>
        public void StartAim()
        {
            if(_aiming == false)
            {
                //If we're in switch mode, switch back to forward
                //for aiming.  Otherwise, the drive strategy
                //will freak out since negative speeds aren't
                //supported for aiming.
                if(Switch == true)
                {
                    Switch = false;
                }

                // Set after the switch reset, whose drive would otherwise end this aim at once.
                _aiming = true;

                SendDriveStarted();

                DriveStrategy.StartAim();

                if(AimModeStarted != null)
                {
                    AimModeStarted(this, new AimEventArgs());
                }
            }
        }

        private void SendDriveStarted()
        {
            if(DriveStarted != null)
            {
                DriveStarted(this, EventArgs.Empty);
            }
        }

        private void SendDriveEnded()
        {
            if(DriveEnded != null)
            {
                DriveEnded(this, EventArgs.Empty);
            }
        }

        public void Calibrate()
        {
            DriveStrategy.Calibrate();
        }

        /// <summary>
        /// Leaves aim mode on the strategy and recalibrates the heading adjuster. It runs and
        /// raises AimModeEnded even when no aim is active.
        /// </summary>
        public void EndAim()
        {
            _aiming = false;
            DriveStrategy.EndAim();
            _autoHeadingAdjuster.Calibrate();

            if(AimModeEnded != null)
            {
                AimModeEnded(this, new AimEventArgs());
            }
        }

        #region Speed/Heading calculations

        /// <summary>
        /// In the outer band, the full scaled speed is returned, signed by Switch. Otherwise, with
        /// Deadzone 0.1 and magnitude 0.55, the speed is (0.55 - 0.1) / 0.9 = 0.5. Exponent 2 makes
        /// that 0.25, which is clamped to 0..1, negated in switch mode and then multiplied by the
        /// speed scale.
        /// </summary>
        private float GetSpeed(Vector2 driveVector)
        {
            double scale = 1 - Deadzone;
            float magnitude = driveVector.magnitude;

            if(magnitude > 1 - Padding)
            {
                return (Switch ? -1.0f : 1.0f) * GetSpeedScale();
            }

            double speed = driveVector.magnitude - Deadzone;

            speed = speed / scale;

            // Non-positive speeds skip the power and are then clamped to 0, so magnitudes inside
            // the dead zone give zero speed.
            if(Exponent > 0 && speed > 0)
            {
                speed = Math.Pow(speed, Exponent);
            }

            speed = Clamp(speed, 0, 1);
            float switchSpeed = (float)GetSwitchedSpeed(speed);

            float speedScale = GetSpeedScale();

            return switchSpeed * speedScale;
        }

        private double Clamp(double value, double min, double max)
        {
            value = value < min ? min : value;
            return  (value > max) ? max : value;
        }

        /// <summary>
        /// Without a settings controller, full scale 1 is used.
        /// </summary>
        private float GetSpeedScale()
        {
            if(SettingsController != null)
            {
                float sliderValue = SettingsController.SpeedScale;
                return GetCorrectedSpeedScale(sliderValue);
            }

            return 1.0f;
        }

        private float GetCorrectedSpeedScale(float sliderValue)
        {
            float invertedDifference = 1 - MinSpeedScale;
            float slide = invertedDifference * sliderValue;
            float value = slide + MinSpeedScale;
            return value;
        }

        /// <summary>
        /// Negates the clamped speed in switch mode.
        /// </summary>
        private double GetSwitchedSpeed(double speed)
        {
            speed = Switch ? speed * -1 : speed;
            return !Switch && speed < 0 ? 0 : speed;
        }

        /// <summary>
        /// Atan2(x, y) measures clockwise from +y, so up is 0 and right is 90, and negative angles
        /// gain a full turn before conversion to degrees. Switch mode subtracts 180, so up becomes
        /// -180, which GetCorrectedHeading wraps to 180.
        /// </summary>
        private int GetHeading(Vector2 driveVector)
        {
            double heading = Math.Atan2(driveVector.x, driveVector.y);
            heading = heading < 0 ? heading + 2 * Math.PI : heading;

            heading *= 180.0 / Math.PI;

            heading = Switch ? heading - 180.0 : heading;

            // The cast drops fractional degrees before correction.
            return GetCorrectedHeading((int) heading);
        }

        #endregion
    }
}
