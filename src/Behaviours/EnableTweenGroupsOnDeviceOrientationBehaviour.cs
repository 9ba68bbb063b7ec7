/*
 * Enables one group of UIPlayTween components and disables the other according to device
 * orientation. Landscape left or right enables the landscape group, and anything else enables the
 * portrait group. Start applies the last good orientation, and the change handler reapplies for
 * listed orientations and for Unknown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours
{
    public class EnableTweenGroupsOnDeviceOrientationBehaviour : MonoBehaviour
    {
        [SerializeField]
        private List<DeviceOrientation> _supportedOrientations;
        [SerializeField]
        private List<UIPlayTween> _portraitPlayTweens;
        [SerializeField]
        private List<UIPlayTween> _landscapePlayTweens;

        private DeviceOrientationBehaviour _orientationBehaviour;

        #region Unity Callbacks

        private void Awake()
        {
            _orientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
            _orientationBehaviour.OrientationChanged += new System.EventHandler<OrientationChangedEventArgs>(HandleOrientationChanged);
        }

        private void Start()
        {
            // The starting orientation is applied without the supported-list filter.
            EnablePlayTweensByOrientation(_orientationBehaviour.LastGoodOrientation);
        }
        #endregion

        #region Event Handlers

        private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            // Unknown passes even when it is not listed, and because it is not landscape it
            // switches to the portrait group.
            if (_supportedOrientations.Contains(e.CurrentOrientation) || e.CurrentOrientation == DeviceOrientation.Unknown)
            {
                EnablePlayTweensByOrientation(e.CurrentOrientation);
            }
        }
        #endregion

        #region Helper Functions

         void EnablePlayTweensByOrientation(DeviceOrientation currentOrientation)
        {
            // Each branch disables the other group before enabling its own, so a tween placed in
            // both lists ends up enabled.
            if(currentOrientation == DeviceOrientation.LandscapeLeft || currentOrientation == DeviceOrientation.LandscapeRight)
            {
                // Example: on LandscapeRight, every portrait tween is disabled and then every
                // landscape tween is enabled. An empty list simply skips its loop.
                foreach(UIPlayTween playTween in _portraitPlayTweens)
                {
                    playTween.enabled = false;
                }
                foreach (UIPlayTween playTween in _landscapePlayTweens)
                {
                    playTween.enabled = true;
                }
            }
            else
            {
                foreach(UIPlayTween playTween in _landscapePlayTweens)
                {
                    playTween.enabled = false;
                }
                foreach(UIPlayTween playTween in _portraitPlayTweens)
                {
                    playTween.enabled = true;
                }
            }

        }

        #endregion

        private void OnDestroy()
        {
            if(_orientationBehaviour != null)
            {
                _orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
            }
        }
    }
}
