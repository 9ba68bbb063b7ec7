/*
 * Turns drive, stop, aim, calibrate, handling and acceleration requests into Oval command strings
 * sent through the assigned OvalMessageQueue. Drive updates and Aim use the unqueued send, while
 * configuration, aim-mode, stop and calibrate commands use the regular SendOval. Stop, PauseAim
 * and Calibrate call ClearUnqueuedOval first. The last heading and converted speed are kept so
 * DriveStarted and DriveEnded can report them, and OvalMessageQueue must be assigned before any
 * command is issued.
 */
using System;
using SpheroUnityPlugin;
using UnityEngine;
using Oval;
using Behaviours;

namespace Drive
{
    /// <summary>
    /// Speed holds the value produced by GetOvalSpeed, not the float passed to Drive.
    /// </summary>
    public class DriveUpdateEventArgs : EventArgs
    {
        public int Speed { get; set; }
        public int Heading { get; set; }
    }

    public class OvalDriveStrategy : IDriveStrategy
    {
        /// <summary>
        /// Ends of the handling range: a handling scale of 0 maps to 5000 and 1 maps to 1500.
        /// </summary>
        const int _maxPyd = 5000;
        const int _minPyd = 1500;
        public event EventHandler<DriveUpdateEventArgs> DriveStarted;
        public event EventHandler<DriveUpdateEventArgs> DriveEnded;

        /// <summary>
        /// Last heading and converted speed, reported in the drive events.
        /// </summary>
        private int _heading;
        private int _speed;

        #region IDriveStrategy

        public ILEDHandler LEDHandler {
            get;
            set;
        }

        public IDriveable Driveable {
            get;
            set;
        }

        /// <summary>
        /// Settable from outside but readable only here; every command path uses it without a null
        /// check.
        /// </summary>
        public OvalMessageQueue OvalMessageQueue { private get; set; }

        /// <summary>
        /// Sends the stored heading and speed unqueued and raises DriveStarted on every drive
        /// update, not just the first.
        /// </summary>
        private void SendDrive()
        {
            OvalMessageQueue.SendOvalUnqueued(OvalHelper.GetDriveOvalString(_heading, _speed));

            if(DriveStarted != null)
            {
                DriveStarted(this, new DriveUpdateEventArgs { Speed = _speed, Heading = _heading });
            }
        }

        /// <summary>
        /// Converts the 0..1 scale through GetHandlingScaleValue before queuing the command.
        /// </summary>
        public void SetHandlingScale(float handlingScale)
        {
            //For oval, we don't care what we're currently doing, just set the handling
            var value = GetHandlingScaleValue(handlingScale);
            OvalMessageQueue.SendOval(OvalHelper.GetSetHandlingString(value));

        }

        public void SetAccelerationScale(float accelerationScale)
        {
            var accel = GetAcceleration(accelerationScale);
            OvalMessageQueue.SendOval(OvalHelper.GetSetAccelerationString(accel));
        }

        /// <summary>
        /// Passes the scale through unchanged.
        /// </summary>
        private static float GetAcceleration(float accelerationScale)
        {
            return accelerationScale;
        }

        /// <summary>
        /// A speed whose magnitude is at most Mathf.Epsilon is treated as a stop, so the zero speed
        /// that MovementController produces inside the dead zone stops the robot here.
        /// </summary>
        public void Drive(int heading, float speed)
        {
            if(Math.Abs(speed) > Mathf.Epsilon)
            {
                StoreDriveValues(heading, speed);
                SendDrive();
            }
            else
            {
                Stop();
            }
        }

        private void StoreDriveValues(int heading, float speed)
        {
            _heading = heading;
            _speed = speed.GetOvalSpeed();
        }

        /// <summary>
        /// Zeroes the stored speed so DriveEnded reports 0 with the last heading.
        /// </summary>
        public void Stop()
        {
            _speed = 0;
            OvalMessageQueue.ClearUnqueuedOval();
            OvalMessageQueue.SendOval(OvalHelper.GetStopOvalString());

            if(DriveEnded != null)
            {
                DriveEnded(this, new DriveUpdateEventArgs { Speed = _speed, Heading = _heading });
            }
        }

        public void StartAim()
        {
            OvalMessageQueue.SendOval(OvalHelper.GetStartAimString());
        }

        public void PauseAim()
        {
            OvalMessageQueue.ClearUnqueuedOval();
        }

        public void EndAim()
        {
            OvalMessageQueue.SendOval(OvalHelper.GetEndAimString());
        }

        public void Calibrate()
        {
            OvalMessageQueue.ClearUnqueuedOval();
            OvalMessageQueue.SendOval(OvalHelper.GetCalibrateString());
        }

        /// <summary>
        /// Sends a zero-speed drive at the aim heading unqueued, leaving the stored drive values
        /// untouched.
        /// </summary>
        public void Aim(int heading)
        {
            OvalMessageQueue.SendOvalUnqueued(OvalHelper.GetDriveOvalString(heading, 0));
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Inverted linear map: scale 0.25 gives 5000 - 0.25 × 3500 = 4125. Scales outside 0..1 are
        /// not clamped.
        /// </summary>
        private int GetHandlingScaleValue(float scale)
        {
            var range = _maxPyd - _minPyd;

            var diff = scale * range;

            return _maxPyd - (int) diff;
        }
        #endregion
    }
}
