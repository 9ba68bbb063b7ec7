/*
 * Exposes a gyro orientation as Euler angles in a Vector3.
 */
using UnityEngine;
namespace Drive
{
    public interface IGyro
    {
        Vector3 EulerAngles { get; }
    }
}
