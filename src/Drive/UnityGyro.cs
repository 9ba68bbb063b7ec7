/*
 * Reports the device gyroscope attitude as Euler angles, corrected for landscape screen
 * orientation. The orientation singleton and Input.gyro are both looked up lazily on first use and
 * then cached.
 */
using UnityEngine;
namespace Drive
{
    public class UnityGyro : IGyro
    {
        Gyroscope _gyro;
        DeviceOrientationBehaviour _orientationBehaviour;
        DeviceOrientationBehaviour OrientationBehaviour
        {
            get
            {
                _orientationBehaviour = _orientationBehaviour ?? LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
                return _orientationBehaviour;
            }
        }

        public Vector3 EulerAngles
        {
            get
            {
                return GetEulerAnglesForOrientation();
            }
        }

        private Vector3 GetEulerAnglesForOrientation()
        {
            DeviceOrientation orientation = OrientationBehaviour.LastGoodOrientation;
            _gyro = _gyro ?? Input.gyro;
            Vector3 result = _gyro.attitude.eulerAngles;

            // Only z is shifted: LandscapeLeft subtracts 90 and LandscapeRight adds 90, so an
            // attitude z of 30 becomes -60 or 120; the result is not wrapped into 0 to 360.
            if (orientation == DeviceOrientation.LandscapeLeft)
            {
                result.z -= 90;
            }
            if (orientation == DeviceOrientation.LandscapeRight)
            {
                result.z += 90;
            }
            return result;
        }
    }
}
