/*
 * Rotates this object around Z and mirrors it according to device orientation, but only for
 * orientations in the supported list. Awake checks whether an anchor-flipping component sits on
 * this object or a parent, which changes the landscape-left angle. Portrait resets the angle to
 * zero and clears mirroring, while each landscape side mirrors on X only when its flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlipByOrientationBehaviour : MonoBehaviour
{
    [SerializeField]
    private List<DeviceOrientation> _supportedOrientations;
    [SerializeField]
    private bool _shouldFlipInLandscapeRight;
    [SerializeField]
    private bool _shouldFlipInLandscapeLeft;

    private DeviceOrientationBehaviour _orientationBehaviour;
    private DeviceOrientation _currentOrientation;
    private bool _isFlippingAnchor;

    private void Awake()
    {
        // Only whether the component exists matters; the result is used in the landscape-left
        // case.
        FlipAnchorByOrientationBehavior flipAnchorBehavior = NGUITools.FindInParents<FlipAnchorByOrientationBehavior>(gameObject);
        _isFlippingAnchor = flipAnchorBehavior != null;

        _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
        _orientationBehaviour.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
        _currentOrientation = _orientationBehaviour.LastGoodOrientation;
    }

    private void Start()
    {
        SetRotation(_orientationBehaviour.LastGoodOrientation);
    }

    private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
    {
        _currentOrientation = e.CurrentOrientation;
        SetRotation(_currentOrientation);
    }

    private void OnDestroy()
    {
        if(_orientationBehaviour != null)
        {
            _orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
        }
    }

    private void SetRotation(DeviceOrientation value)
    {
        if (_supportedOrientations.Contains(value))
        {
            // Listed orientations other than these three, such as PortraitUpsideDown, fall through
            // with no change.
            switch (value)
            {
                case DeviceOrientation.LandscapeLeft:
                    if (_isFlippingAnchor)
                    {
                        // Example: LandscapeLeft gives 90 degrees when an anchor flipper is
                        // present and 270 without one; LandscapeRight always gives 90.
                        SetRotation(90);
                    }
                    else
                    {
                        SetRotation(270);
                    }
                    if (_shouldFlipInLandscapeLeft)
                    {
                        FlipXScale();
                    }
                    else
                    {
                        EnsureNotFlipped();
                    }
                    break;

                case DeviceOrientation.LandscapeRight:
                    SetRotation(90);
                    if (_shouldFlipInLandscapeRight)
                    {
                        FlipXScale();
                    }
                    else
                    {
                        EnsureNotFlipped();
                    }
                    break;

                case DeviceOrientation.Portrait:
                    // The float literal selects the angle overload; a bare 0 also converts
                    // implicitly to the enum parameter.
                    SetRotation(0f);
                    EnsureNotFlipped();
                    break;
            }
        }
    }

    /// <summary>
    /// Makes the local X scale non-negative while keeping its size: -2 becomes 2, and 2 stays 2.
    /// </summary>
    private void EnsureNotFlipped()
    {
        Vector3 scale = gameObject.transform.localScale;

        if (scale.x < 0){
           scale.x = -scale.x;
        }
        gameObject.transform.localScale = scale; 
    }

    /// <summary>
    /// Makes a positive X scale negative, so repeated calls stay flipped: 2 becomes -2, -2 stays
    /// -2, and zero is left as is.
    /// </summary>
    private void FlipXScale()
    {
        Vector3 scale = gameObject.transform.localScale;
        if(scale.x > 0)
        {
            scale.x = -scale.x;
        }
        gameObject.transform.localScale = scale;
    }

    /// <summary>
    /// Replaces only the local Z Euler angle and keeps X and Y.
    /// </summary>
    private void SetRotation(float angle)
    {
        var eulerAngles = gameObject.transform.localEulerAngles;
        eulerAngles.z = angle;
        gameObject.transform.localEulerAngles = eulerAngles;
    }
}
