/*
 * Builds the Oval source lines the game sends to the robot. Each Get…String method returns one
 * program call, made by the private Call: the program name, its arguments in parentheses, and a
 * closing semicolon. Call writes every argument with the invariant culture. GetOvalSpeed scales a
 * 0-to-1 speed to the robot's integer range, colour channels are scaled to 0–255, and flags become
 * 1 or 0. No state is shared, so the methods can be called in any order.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Oval
{
    /// <summary>
    /// Builds the Oval strings the game sends; each is a call of a robot program with its
    /// arguments.
    /// </summary>
    public static class OvalHelper
    {
        /// <summary>
        /// The robot's speed range; a speed of 1 maps to this.
        /// </summary>
        private const int MaxOvalSpeed = 255;

        public static int GetOvalSpeed(this float speed)
        {
            // The cast truncates toward zero, so 0.5 gives 127.5 and then 127, and 1 gives 255.
            // Nothing is clamped, so 2 gives 510 and -1 gives -255.
            return (int)(speed * MaxOvalSpeed);
        }

        public static string GetDriveOvalString(int heading, int speed)
        {
            // For example, heading 90 and speed 127 give "drive(90, 127);".
            return Call("drive", heading, speed);
        }

        public static string GetStopOvalString()
        {
            return Call("stop");
        }

        public static string GetSetHandlingString(int handling)
        {
            return Call("setHandling", handling);
        }

        public static string GetSetAccelerationString(float acceleration)
        {
            // The float goes through Call's invariant conversion, so 1.5 becomes
            // "setAcceleration(1.5);" even where the phone's culture writes a decimal comma.
            return Call("setAcceleration", acceleration);
        }

        public static string GetStartAimString()
        {
            return Call("startAim");
        }

        public static string GetEndAimString()
        {
            return Call("endAim");
        }

        public static string GetCalibrateString()
        {
            return Call("calibrate");
        }

        public static string GetStartSpinString()
        {
            return Call("startSpin");
        }

        public static string GetSpinRightTrickString()
        {
            return Call("spinRightTrick");
        }

        public static string GetSpinLeftTrickString()
        {
            return Call("spinLeftTrick");
        }

        public static string GetSpinTrickString(float leftPwm, float rightPwm)
        {
            return Call("spinTrick", leftPwm, rightPwm);
        }

        public static string GetEndSpinString()
        {
            return Call("endSpin");
        }

        public static string GetStartCrazyString(float pwm)
        {
            return Call("startCrazy", pwm);
        }

        public static string GetRawSpinTrickString(float leftPwm, float rightPwm)
        {
            return Call("rawSpinTrick", leftPwm, rightPwm);
        }

        public static string GetEndCrazyString()
        {
            return Call("endCrazy");
        }

        public static string GetStartBrakeString()
        {
            return Call("startBrake");
        }

        public static string GetStopBrakeString()
        {
            return Call("stopBrake");
        }

        public static string GetRightWheelGrabString()
        {
            return Call("rightWheelGrab");
        }

        public static string GetLeftWheelGrabString()
        {
            return Call("leftWheelGrab");
        }

        public static string GetStartGrabTrickString()
        {
            return Call("startGrabTrick");
        }

        public static string GetEndGrabTrickString()
        {
            return Call("endGrabTrick");
        }

        public static string GetUpsideDownTrickString(bool isUpsideDown)
        {
            // The flag is passed as an int, because a bool would be written as "True" or "False".
            return Call("upsideDownTrick", isUpsideDown ? 1 : 0);
        }

        public static string GetLaunchString()
        {
            return Call("launch");
        }

        /// <summary>
        /// The colour goes out as red, green and blue from 0 to 255.
        /// </summary>
        public static string GetCustomThemeColorString(Color color)
        {
            // Each channel is truncated, not rounded: a red of 0.5 gives 127. The channels are not
            // clamped to the 0–1 range.
            return Call("setCustomThemeColor", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
        }

        public static string GetCustomThemeModeString(ColorThemeMode mode)
        {
            // Two flags are sent, each 1 or 0, with flashing first and speed-based second.
            return Call("setCustomThemeMode", mode.IsFlashing ? 1 : 0, mode.IsSpeedBased ? 1 : 0);
        }

        public static string GetAimNeededNotificationString()
        {
            return Call("aimNeededNotification");
        }

        /// <summary>
        /// Numbers are written with a dot whatever the phone's culture, e.g. "spinTrick(0.5, -1);".
        /// </summary>
        private static string Call(string name, params object[] arguments)
        {
            // An empty arguments array leaves values empty, and Join then gives "", so
            // GetStopOvalString returns "stop();".
            var values = new string[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
            {
                values[i] = Convert.ToString(arguments[i], CultureInfo.InvariantCulture);
            }
            // Arguments are separated by a comma and a space, so left 0.5 and right -1 give
            // "spinTrick(0.5, -1);".
            return name + "(" + string.Join(", ", values) + ");";
        }
    }
}
