/*
 * Saves a colour chosen in the HSB touch picker as the custom theme colour. If an Oval sender is
 * available, it also sends that colour to the robot as a custom-theme colour string. Awake
 * defaults OvalSender to the connection singleton's message queue, and the setter can replace it
 * afterwards.
 */
using Connection;
using Oval;
using UnityEngine;

namespace Behaviours
{
    public class SetCustomThemeColorBehaviour : MonoBehaviour
    {
        [SerializeField]
        private GetColorFromTouchHSBBehaviour _colorPicker;
        
        private SettingsController _settingsControl;
        private ConnectionControlSingleton _connectionControl;
        private ColorThemeSelectShowRootBehaviour _showRootBehaviour;

        public IOvalSender OvalSender { private get; set; }

        private void Awake() {
            _colorPicker.Reported += HandleColorReported;
            _settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
            _connectionControl = SingletonBehaviour<ConnectionControlSingleton>.Instance;
            if (_connectionControl != null) {
                OvalSender = _connectionControl.MessageQueue;
            }
        }

        private void OnDestroy() {
            if (_colorPicker != null) {
                _colorPicker.Reported -= HandleColorReported;
            }
        }

        private void HandleColorReported(object sender, System.EventArgs eventArgs) {
            var colorString = OvalHelper.GetCustomThemeColorString(_colorPicker.Color);
            // Settings are updated even when no sender is set, so the theme loader can send the
            // colour on a later connection.
            _settingsControl.CustomThemeColor = _colorPicker.Color;
            if (OvalSender != null) {
                OvalSender.SendOval(colorString);
            }
        }
    }

}
