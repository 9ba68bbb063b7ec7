/*
 * Switches a chosen sprite between two colors on each orientation change. Portrait and upside-down
 * portrait use the portrait color, while both landscape sides and any other value, such as face up
 * or unknown, use the landscape color. No color is set at startup, so the sprite keeps its
 * authored color until the first change event.
 */
using UnityEngine;

namespace Behaviours
{
    public class ColorizeSpriteOnOrientationBehaviour : MonoBehaviour
    {
        [SerializeField]
        private UISprite _spriteToColorize;
        [SerializeField]
        private Color _portraitColor;
        [SerializeField]
        private Color _landscapeColor;

        private DeviceOrientationBehaviour _deviceOrientation;

        #region Unity Callbacks

        private void Awake()
        {
            _deviceOrientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _deviceOrientation.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
        }

        private void OnDestroy()
        {
            if(_deviceOrientation != null)
            {
                // A new delegate over the same method and instance compares equal, so this removes
                // the handler added in Awake.
                _deviceOrientation.OrientationChanged -= new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
            }
        }
        #endregion

        #region Event Handlers

        private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            if(e.CurrentOrientation == DeviceOrientation.Portrait || e.CurrentOrientation == DeviceOrientation.PortraitUpsideDown)
            {
                _spriteToColorize.color = _portraitColor;
            }
            else
            {
                _spriteToColorize.color = _landscapeColor;
            }
        }
        #endregion

    }
}
