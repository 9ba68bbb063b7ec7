/*
 * Shows or hides its own GameObject on each orientation change, active exactly when the new
 * orientation is in the supported array. The subscription lasts from Awake to OnDestroy, so the
 * handler still runs while the object is inactive and can reactivate it. Before the first event,
 * the object keeps its scene state.
 */
using UnityEngine;

public class EnableObjectDuringOrientationBehaviour : MonoBehaviour
{
    
    [SerializeField]
    private DeviceOrientation[] _supportedOrientations;

    private DeviceOrientationBehaviour _orientationBehaviour;

    private void Awake()
    {
        _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
        _orientationBehaviour.OrientationChanged += HandleOrientationChanged;
    }

    private void OnDestroy()
    {
        _orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
    }
       
    private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
    {
        bool isSupported = false;
        foreach (DeviceOrientation orientation in _supportedOrientations)
        {
            if (orientation == e.CurrentOrientation)
            {
                isSupported = true;
                break;
            }
        }
        gameObject.SetActive(isSupported);
    }
}
