/*
 * Offers a static portrait-orientation entry point; calling it changes nothing.
 */
using UnityEngine;

public class iOSDeviceOrientationReporter : MonoBehaviour
{
    public static void SetPortraitOrientation()
    {
    }
}
