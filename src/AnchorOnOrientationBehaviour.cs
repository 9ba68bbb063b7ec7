/*
 * Places an NGUI widget in a chosen corner of its parent's bounds, pushed inward by padding, and
 * moves it again when the device orientation changes. Awake hooks the shared
 * DeviceOrientationBehaviour, and Start measures the parent bounds once and places the widget for
 * the last good orientation. Later orientation events reuse those cached bounds. Portrait,
 * landscape-left and landscape-right each have their own corner setting and position method, and
 * orientations missing from the supported list leave the widget where it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnchorOnOrientationBehaviour : MonoBehaviour
{
    [SerializeField]
    private List<DeviceOrientation> _supportedOrientations;
    
    [SerializeField]
    private AnchorPosition _anchorPositionForPortrait;
    
    [SerializeField]
    private AnchorPosition _anchorForLandscapeLeft;
    
    [SerializeField]
    private AnchorPosition _anchorForLandscapeRight;
            
    [SerializeField]
    private UIWidget _objectToAnchor;
    
    [SerializeField]
    private Transform _parentTransform;

    [SerializeField]
    private float _paddingTop;
    
    [SerializeField]
    private float _paddingBottom;
    
    [SerializeField]
    private float _paddingLeft;

    [SerializeField]
    private float _paddingRight;

    private DeviceOrientationBehaviour _orientation;
    private DeviceOrientation _currentOrientation;
    
    private UIRect _rect;
    /// <summary>
    /// Set only in Start, so later repositions use the parent's size as it was measured then.
    /// </summary>
    private Bounds _bounds;
    
    private void Awake()
    {
		// Takes the DeviceOrientationBehaviour from LazySingletonBehaviour's Instance; OnDestroy
		// removes the handler added here.
		_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientation.OrientationChanged += HandleOrientationChanged;
    }

    private void OnDestroy()
    {
		if (_orientation != null)
		{
			_orientation.OrientationChanged -= HandleOrientationChanged;
		}
    }

	private void Start()
	{
		_bounds = NGUIMath.CalculateRelativeWidgetBounds (_parentTransform);
		_currentOrientation = _orientation.LastGoodOrientation;

		// An unsupported starting orientation leaves the widget at its scene position until a
		// supported orientation event arrives.
		if (!OrientationIsSupported ())
		{
			return;
		}

		Vector3 position;
		switch(_currentOrientation)
		{
		case DeviceOrientation.Portrait:
		{
			position = GetPositionForPortrait(_bounds);
			_objectToAnchor.transform.localPosition = position;
		}
			break;
		case DeviceOrientation.LandscapeLeft:
		{
			position = GetPositionForLandscapeLeft(_bounds);
			_objectToAnchor.transform.localPosition = position;
		}
			break;
		case DeviceOrientation.LandscapeRight:
		{
			position = GetPositionForLandscapeRight(_bounds);
			_objectToAnchor.transform.localPosition = position;
		}
			break;
		// Any other supported orientation, such as PortraitUpsideDown, falls back to the portrait
		// placement.
		default:
		{
			position = GetPositionForPortrait(_bounds);
			_objectToAnchor.transform.localPosition = position;
		}
			break;
		}
	}

    private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
    {   
		// A null widget reference, including a destroyed Unity object, skips the event without
		// updating _currentOrientation.
		if (_objectToAnchor != null) 
		{
			_currentOrientation = e.CurrentOrientation;
			if (!OrientationIsSupported ())
			{
				return;
			}			
			// Unlike Start, orientations other than the four named in these checks cause no move
			// even if they are listed as supported.
			if (_currentOrientation == DeviceOrientation.Portrait || e.CurrentOrientation == DeviceOrientation.PortraitUpsideDown)
			{   
				_objectToAnchor.transform.localPosition = GetPositionForPortrait(_bounds);
			}
			 
			if (_currentOrientation == DeviceOrientation.LandscapeLeft)
			{
				_objectToAnchor.transform.localPosition = GetPositionForLandscapeLeft(_bounds);
			} 
			 
			if (_currentOrientation == DeviceOrientation.LandscapeRight)
			{ 
				_objectToAnchor.transform.localPosition = GetPositionForLandscapeRight(_bounds);
			}
		}
    }

    /// <summary>
    /// Works from the parent's centre: half the bounds reaches an edge, half the widget size keeps
    /// the widget inside it, and padding pushes it further in. Example, TopLeft with bounds
    /// 400×800, widget 100×50, left padding 10 and top padding 20: x = -200 + 50 + 10 = -140, y =
    /// 400 - 25 - 20 = 355. An unmatched anchor keeps the current x and y, and z is never changed.
    /// </summary>
    private Vector3 GetPositionForPortrait(Bounds bounds)
    {
        var pos = _objectToAnchor.transform.localPosition;
        
		if (_anchorPositionForPortrait == AnchorPosition.TopLeft)
        {
            pos.x = -bounds.size.x / 2.0f + _objectToAnchor.width / 2 + _paddingLeft;        
            pos.y = bounds.size.y / 2.0f - _objectToAnchor.height / 2 - _paddingTop;    
        }
        else if (_anchorPositionForPortrait == AnchorPosition.TopRight)
        {
            pos.x = bounds.size.x / 2.0f - _objectToAnchor.width / 2 - _paddingRight;        
            pos.y = bounds.size.y / 2.0f - _objectToAnchor.height / 2 - _paddingTop;        
        }
        else if (_anchorPositionForPortrait == AnchorPosition.BottomLeft)
        {
            pos.x = -bounds.size.x / 2.0f + _objectToAnchor.width / 2 + _paddingLeft;        
            pos.y = -bounds.size.y / 2.0f + _objectToAnchor.height / 2 + _paddingBottom;    
        }
        else if (_anchorPositionForPortrait == AnchorPosition.BottomRight)
        {
            pos.x = bounds.size.x / 2.0f - _objectToAnchor.width / 2 - _paddingRight;        
            pos.y = -bounds.size.y / 2.0f + _objectToAnchor.height / 2 + _paddingBottom;        
        }
        
        return pos;
    }
    
    /// <summary>
    /// Offsets x by half the widget's height and y by half its width, with top and bottom padding
    /// on x and left and right padding on y. Example, TopLeft with bounds 800×400, widget 100×50,
    /// top padding 20 and left padding 10: x = -400 + 25 + 20 = -355, y = -200 + 50 + 10 = -140.
    /// </summary>
    private Vector3 GetPositionForLandscapeRight(Bounds bounds)
    {
		var pos = _objectToAnchor.transform.localPosition;
	
		if (_anchorForLandscapeRight == AnchorPosition.TopLeft)
		{
			pos.x = -bounds.size.x / 2.0f + _objectToAnchor.height / 2 + _paddingTop;
			pos.y = -bounds.size.y / 2.0f + _objectToAnchor.width / 2 + _paddingLeft;
		}
		else if (_anchorForLandscapeRight == AnchorPosition.TopRight)
		{
			pos.x = -bounds.size.x / 2.0f + _objectToAnchor.height / 2 + _paddingTop;
			pos.y = bounds.size.y / 2.0f - _objectToAnchor.width / 2 - _paddingRight;
		}
		else if (_anchorForLandscapeRight == AnchorPosition.BottomLeft)
		{
			pos.x = bounds.size.x / 2.0f - _objectToAnchor.height / 2 - _paddingBottom;
			pos.y = -bounds.size.y / 2.0f + _objectToAnchor.width / 2 + _paddingLeft;
		}
		else if (_anchorForLandscapeRight == AnchorPosition.BottomRight)
		{
			pos.x = bounds.size.x / 2.0f - _objectToAnchor.height / 2 - _paddingBottom;
			pos.y = bounds.size.y / 2.0f - _objectToAnchor.width / 2 - _paddingRight;
		}
		
		return pos;
	}
	
	/// <summary>
	/// Uses the same swapped half-sizes, but each corner takes the opposite signs from landscape
	/// right. Padding also pairs differently: left and right on x, top and bottom on y. As a result
	/// TopLeft lands at positive x and y.
	/// </summary>
	private Vector3 GetPositionForLandscapeLeft(Bounds bounds)
	{
		var pos = _objectToAnchor.transform.localPosition;

		if (_anchorForLandscapeLeft == AnchorPosition.TopLeft)
		{
			pos.x = bounds.size.x / 2.0f - _objectToAnchor.height / 2 - _paddingRight;
			pos.y = bounds.size.y / 2.0f - _objectToAnchor.width / 2 - _paddingTop;
		}
		else if (_anchorForLandscapeLeft == AnchorPosition.TopRight)
		{
			pos.x = bounds.size.x / 2.0f - _objectToAnchor.height / 2 - _paddingRight;
			pos.y = -bounds.size.y / 2.0f + _objectToAnchor.width / 2 + _paddingBottom;
		}
		else if (_anchorForLandscapeLeft == AnchorPosition.BottomLeft)
		{
			pos.x = -bounds.size.x / 2.0f + _objectToAnchor.height / 2 + _paddingLeft;
			pos.y = bounds.size.y / 2.0f - _objectToAnchor.width / 2 - _paddingTop;
		}
		else if (_anchorForLandscapeLeft == AnchorPosition.BottomRight)
		{
			pos.x = -bounds.size.x / 2.0f + _objectToAnchor.height / 2 + _paddingLeft;
			pos.y = -bounds.size.y / 2.0f + _objectToAnchor.width / 2 + _paddingBottom;
		}
		
		return pos;
	}
	
	/// <summary>
	/// An empty list supports no orientation, so the widget is never moved.
	/// </summary>
	private bool OrientationIsSupported()
	{
		return _supportedOrientations.Contains (_currentOrientation);
	}
}
