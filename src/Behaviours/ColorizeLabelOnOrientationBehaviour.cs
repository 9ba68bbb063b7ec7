/*
 * Colors a UILabel by device orientation, with one color shared by both landscape sides and
 * another for everything else. The subscription made in Awake stays live until OnDestroy, so
 * changes still arrive while the component is disabled. Start and OnEnable apply the last good
 * orientation directly, while the event path first checks the supported list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours
{
    public class ColorizeLabelOnOrientationBehaviour : MonoBehaviour
    {
        [SerializeField]
        private UILabel _label;
        [SerializeField]
        private List<DeviceOrientation> _supportedOrientations;
        [SerializeField]
        private Color _colorForPortrait;
        [SerializeField]
        private Color _colorForLandscape;

        private DeviceOrientationBehaviour _orientationBehaviour;

        #region Unity Callbacks

        private void Awake()
        {
            _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _orientationBehaviour.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
        }

        private void Start()
        {
            ColorizeByOrientation(_orientationBehaviour.LastGoodOrientation);
        }

        private void OnEnable()
        {
            // On first activation this runs after Awake and before Start, so the label is colored
            // from its first enabled frame. Later it reapplies each time the object is re-enabled.
            ColorizeByOrientation(_orientationBehaviour.LastGoodOrientation);
        }
        private void OnDestroy()
        {
            if (_orientationBehaviour != null) {
                _orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
            }
        }
        #endregion

        #region Event Handlers

        private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            if (_supportedOrientations.Contains(e.CurrentOrientation)) {
                ColorizeByOrientation(e.CurrentOrientation);
            }                 
        }
        #endregion


        #region Helper Functions

        private void ColorizeByOrientation(DeviceOrientation orientation)
        {
            switch (orientation) {
                case DeviceOrientation.Portrait:
                    _label.color = _colorForPortrait;
                    break;
                case DeviceOrientation.LandscapeLeft:
                    _label.color = _colorForLandscape;
                    break;
                case DeviceOrientation.LandscapeRight:
                    _label.color = _colorForLandscape;
                    break;
                // PortraitUpsideDown, FaceUp, FaceDown and Unknown all land here and get the
                // portrait color.
                default:
                    _label.color = _colorForPortrait;
                    break;
            }
        }

        #endregion
    }
}
