/*
 * Places a UIAnchor-driven widget per device orientation using an inspector table; each entry sets
 * the anchor side, pixel offset and mirroring on X or Y. Start applies the last good orientation
 * and each change event reapplies. The first entry matching the orientation wins, and orientations
 * with no entry leave the widget untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIAnchor))]
public class FlipAnchorByOrientationBehavior : MonoBehaviour
{
    private DeviceOrientationBehaviour _orientation;
    private DeviceOrientation _currentOrientation;
    private UIAnchor _anchor;
    /// <summary>
    /// Side read from the anchor in Awake, before any mapping entry has changed it.
    /// </summary>
    private UIAnchor.Side _anchorSideStart;

    [SerializeField]
    private List<OrientationMappingData> _mappingDataList;

    private void Awake()
    {
        _anchor = GetComponent<UIAnchor>();
        _anchorSideStart = _anchor.side;

        _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
        _orientation.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
    }

    private void Start ()
    {
        _currentOrientation = _orientation.LastGoodOrientation;
        SetAnchor(_currentOrientation);
    }

    private void OnDestroy(){
        _orientation.OrientationChanged -= new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
    }

    private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e){
        _currentOrientation = e.CurrentOrientation;
        SetAnchor(_currentOrientation);
    }

    void SetAnchor(DeviceOrientation orientation)
    {
        for (int i = 0; i < _mappingDataList.Count; i++)
        {
            if (orientation == _mappingDataList[i].Orientation){
                // Scale starts at one on each axis, so any earlier scale is replaced rather than
                // combined with the flips.
                Vector3 newScale = Vector3.one;
                Vector3 savedPosition = transform.position;
                _anchor.side = _mappingDataList[i].AnchorSide;
                if (_mappingDataList[i].FlipX){
                    newScale.x = -1;
                }

                if (_mappingDataList[i].FlipY) {
                    newScale.y = -1;
                }
                // Example: a LandscapeLeft entry with side Right, FlipX set and offsets 10 and -5
                // gives side Right, local scale (-1, 1, 1) and pixel offset (10, -5).
                _anchor.pixelOffset.x = _mappingDataList[i].OffsetX;
                _anchor.pixelOffset.y = _mappingDataList[i].OffsetY;

                transform.localPosition = savedPosition;
                transform.localScale = newScale;

                this._anchor.enabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// One inspector row mapping an orientation to anchor side, mirroring and offset; it is
    /// Serializable so the private list can be edited.
    /// </summary>
    [Serializable]
    private class OrientationMappingData
    {
        public DeviceOrientation Orientation;
        public UIAnchor.Side AnchorSide;
        public bool FlipX;
        public bool FlipY;
        public int OffsetX;
        public int OffsetY;
    }
}
