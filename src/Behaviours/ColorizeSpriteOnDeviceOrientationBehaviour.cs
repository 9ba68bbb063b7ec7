/*
 * Colors the UISprite on the same GameObject by device orientation. Awake subscribes to changes
 * and fetches the sprite, Start applies the last good orientation, and the handler recolors only
 * for orientations in the supported list. Left and right landscape share one color, and all other
 * orientations use the portrait color.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours
{
    public class ColorizeSpriteOnDeviceOrientationBehaviour : MonoBehaviour
    {
        [SerializeField]
        private List<DeviceOrientation> _supportedOrientations;
        [SerializeField]
        private Color _colorForPortrait;
        [SerializeField]
        private Color _colorForLandscape;

        private DeviceOrientationBehaviour _orientationBehaviour;
        private UISprite _sprite;

        #region Unity Callbacks

        private void Awake()
        {
            _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _orientationBehaviour.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
            // The sprite must sit on this same GameObject; it is looked up once and cached.
            _sprite = GetComponent<UISprite>();
        }

        private void Start()
        {
            // Applied without the list filter, so an unlisted starting orientation still gets a
            // color: portrait for anything not landscape.
            ColorizeByOrientation(_orientationBehaviour.LastGoodOrientation);
        }
        #endregion

        #region Event Handlers

        private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            if (_supportedOrientations.Contains(e.CurrentOrientation))
            {
                ColorizeByOrientation(e.CurrentOrientation);
            }
        }
        #endregion

        #region Helper Functions

        void ColorizeByOrientation(DeviceOrientation orientation)
        {
            if(orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight) {
                _sprite.color = _colorForLandscape;
            }
            else {
                _sprite.color = _colorForPortrait;
            }
        }

        #endregion

        private void OnDestroy()
        {
            if (_orientationBehaviour != null) {
                _orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
            }
        }
    }
}
