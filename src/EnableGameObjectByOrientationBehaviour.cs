/*
 * Keeps a target object active only while the device orientation is in the supported array, and
 * inactive otherwise. It evaluates the last good orientation in Start and each orientation change
 * after that. When no target is assigned, it controls its own GameObject.
 */
using UnityEngine;

public class EnableGameObjectByOrientationBehaviour : MonoBehaviour
{

    private DeviceOrientationBehaviour _orientation;
    [SerializeField]
    private DeviceOrientation[] _supportedOrientations;
    [SerializeField]
    private GameObject _gameObject;


    void Awake()
    {
        _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
        _orientation.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
        if (_gameObject == null)
        {
            _gameObject = gameObject;
        }
    }

    void OnDestroy()
    {
        if (_orientation != null)
        {
            _orientation.OrientationChanged -= HandleOrientationChanged;
        }
    }

    private void Start()
    {
        DoOrientationEvaluation(LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance.LastGoodOrientation);
    }

    void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
    {
        DoOrientationEvaluation(e.CurrentOrientation);
    }

    void DoOrientationEvaluation(DeviceOrientation currentOrientation)
    {
        // Linear scan: the first match activates the target and returns. Leaving the loop means
        // there was no match, so an empty array always deactivates.
        foreach (DeviceOrientation orientation in _supportedOrientations)
        {
            if (orientation == currentOrientation)
            {
                // Guards against a target destroyed after Awake, which compares equal to null in
                // Unity.
                if (_gameObject != null)
                {
                    _gameObject.SetActive(true);
                }
                return;
            }
        }

        if (_gameObject != null)
        {
            _gameObject.SetActive(false);
        }
        return;
    }
}
