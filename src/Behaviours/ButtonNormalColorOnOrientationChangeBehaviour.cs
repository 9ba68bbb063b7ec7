/*
 * Tints a button's default color by device orientation. Awake subscribes to the shared orientation
 * behaviour, Start applies the last good orientation, and every later change reapplies until
 * OnDestroy unsubscribes. Both landscape sides pick the landscape color, and every other value,
 * including face up or unknown, picks the portrait color.
 */
using UnityEngine;

namespace Behaviours
{
    public class ButtonNormalColorOnOrientationChangeBehaviour : MonoBehaviour
    {

        [SerializeField]
        private UIButtonColor _button;
        [SerializeField]
        private Color _portraitColor;
        [SerializeField]
        private Color _landscapeColor;

        private DeviceOrientationBehaviour _orientation;

        #region Unity Callbacks

        private void Awake()
        {
            _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _orientation.OrientationChanged += HandleOrientationChanged;
        }

        private void Start()
        {
            // Start covers the orientation already in effect, because the change event fires only
            // on later changes.
            SetNormalColorByOrientation(_orientation.LastGoodOrientation);
        }

        #endregion

        #region Event Handlers

        private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            SetNormalColorByOrientation(e.CurrentOrientation);
        }

        #endregion

        #region Helper Functions

        private void SetNormalColorByOrientation(DeviceOrientation orientation)
        {
            if(orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
            {
                _button.defaultColor = _landscapeColor;
            }
            else
            {
                _button.defaultColor = _portraitColor;
            }
        }
        #endregion

        private void OnDestroy()
        {
            // The null check skips unsubscribing when Awake never stored the reference.
            if(_orientation != null)
            {
                _orientation.OrientationChanged -= HandleOrientationChanged;
            }
        }
    }
}
