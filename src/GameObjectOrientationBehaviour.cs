/*
 * Rotates a target object around Z to match device orientation, with portrait and landscape
 * support switched on separately. Orientation changes are applied after a delay, and they are
 * dropped if the orientation behaviour reports a lock when the delay ends. Start and OnEnable
 * apply the last good orientation immediately. A lazy property whose first access also rotates the
 * target resolves the orientation behaviour.
 */
using System.Collections;
using UnityEngine;

///<summary>
/// Rotates the target game object in either portrait or landscape mode 
///</summary>
public class GameObjectOrientationBehaviour : MonoBehaviour
{
    private DeviceOrientationBehaviour _orientationBehaviour;
    [SerializeField]
    private GameObject _currentObject;
    [SerializeField]
    private bool _supportLandscape;
    [SerializeField]
    private bool _supportPortrait;
    [SerializeField]
    private float _delayBeforeOrientationSwitch = .7f;

    /// <summary>
    /// The first read fetches the shared instance and rotates the target to the last good
    /// orientation. Awake performs that first read, so the target is aligned from Awake onward.
    /// </summary>
    public DeviceOrientationBehaviour OrientationBehaviour
    {
        get
        {
            if (_orientationBehaviour == null)
            {
                _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
                if (_currentObject != null)
                {
                    RotateObject(_orientationBehaviour.LastGoodOrientation);
                }
            }
            return _orientationBehaviour;
        }
    }

    private void Awake()
    {
        OrientationBehaviour.OrientationChanged += HandleOrientationChanged;
    }

    private void OnDestroy()
    {
        if (_orientationBehaviour != null)
        {
            _orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
        }
    }

    void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
    {
        // A delayed rotation is scheduled only when both this object and the target are active by
        // their own flags.
        if (_currentObject != null && gameObject.activeSelf && _currentObject.activeSelf)
        {
            StartCoroutine(DelayBeforeRotation(e.CurrentOrientation));
        }
    }

    private void Start()
    {
        if (OrientationBehaviour != null && _currentObject != null)
        {
            RotateObject(OrientationBehaviour.LastGoodOrientation);
        }
    }

    private void OnEnable()
    {

        if (OrientationBehaviour != null && _currentObject != null)
        {
            RotateObject(OrientationBehaviour.LastGoodOrientation);
        }
    }

    IEnumerator DelayBeforeRotation(DeviceOrientation currentOrientation)
    {
        yield return new WaitForSeconds(_delayBeforeOrientationSwitch);
        // The lock is checked when the delay ends, but the orientation used is the one captured by
        // the event. With several quick changes, each coroutine applies its own value in the order
        // it was started.
        if (!OrientationBehaviour.ShouldLockOrientation)
        {
            RotateObject(currentOrientation);
        }
    }

    void RotateObject(DeviceOrientation orientation)
    {
        // Keeps the target's current X and Y world angles and replaces only Z.
        Vector3 eulerAngles = _currentObject.transform.rotation.eulerAngles;

        // Angles: Portrait 0, PortraitUpsideDown 180, LandscapeLeft 270, LandscapeRight 90. An
        // orientation whose mode is not supported, or face up, face down or unknown, leaves the
        // rotation unchanged.
        if (_supportPortrait)
        {
            if (orientation == DeviceOrientation.Portrait)
            {
                eulerAngles.z = 0;
                _currentObject.transform.rotation = Quaternion.Euler(eulerAngles);
            }

            if (orientation == DeviceOrientation.PortraitUpsideDown)
            {
                eulerAngles.z = 180;
                _currentObject.transform.rotation = Quaternion.Euler(eulerAngles);
            }
        }
        if (_supportLandscape)
        {
            if (orientation == DeviceOrientation.LandscapeLeft)
            {
                eulerAngles.z = 270;
                _currentObject.transform.rotation = Quaternion.Euler(eulerAngles);
            }

            if (orientation == DeviceOrientation.LandscapeRight)
            {
                eulerAngles.z = 90;
                _currentObject.transform.rotation = Quaternion.Euler(eulerAngles);
            }

        }
    }
}
