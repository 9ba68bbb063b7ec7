/*
 * Sends the stored theme to the robot each time its connection reports Initialized. It sends the
 * theme's Oval program, then a launch string and a start-aim string. When the stored identifier is
 * custom, it also sends the saved custom colour and mode. _isInitialized is set after a send and
 * cleared on each RobotConnected, so repeated Initialized events for the same robot are skipped
 * while a newly connected robot gets the theme again.
 */
using Connection;
using UnityEngine;

namespace Behaviours
{
    public class LoadColorThemeWhenInitializedBehavior : MonoBehaviour {

    [SerializeField]
    private ConnectionControlBehaviour _connectionControl;
    [SerializeField]
    private ColorThemeListBehaviour _colorThemeList;

    private SettingsController _settings;
    private IConnectionStateMonitor _stateMonitor;
    private bool _isInitialized;

    private void Awake() {
        _connectionControl.Initialized += HandleInitialized;
        _stateMonitor = SingletonBehaviour<ConnectionControlSingleton>.Instance.ConnectionStateMonitor;
        _stateMonitor.RobotConnected += HandleRobotConnected;
        _settings = LazySingletonBehaviour<SettingsController>.Instance;
    }

    private void HandleRobotConnected(object sender, RobotConnectionEventArgs e) {
        _isInitialized = false;
    }

    private void HandleInitialized(object sender, ConnectionInitializedEventArgs e) {
        InitializeTheme(e.MessageQueue);
        _isInitialized = true;
    }

    private void InitializeTheme(Oval.IOvalSender ovalSender) {
        if (!_isInitialized) {
            var colorTheme = GetColorTheme();
            SetColorTheme(colorTheme, ovalSender);
            // The custom colour and mode strings follow program, launch and start-aim, all through
            // the queue taken from the Initialized event args.
            if (colorTheme.ThemeIdentifier == "custom") {
                SetCustomThemeAttributes(ovalSender);
            }
        }
    }

    private ColorTheme GetColorTheme() {
        var storedColorTheme = _settings.ColorTheme;
        // Resolution goes through ColorThemeListBehaviour, so a stored "custom" maps to its
        // separate custom theme.
        var theme = _colorThemeList.GetColorLightTheme(storedColorTheme);
        return theme;
    }

    private void SetColorTheme(ColorTheme theme, Oval.IOvalSender ovalSender) {
        var textAsset = theme.OvalProgram;
        var themeString = textAsset.text;
        ovalSender.SendOval(themeString);
        ovalSender.SendOval(Oval.OvalHelper.GetLaunchString());
        ovalSender.SendOval(Oval.OvalHelper.GetStartAimString());
    }

    private void SetCustomThemeAttributes(Oval.IOvalSender ovalSender) {
        var themeColor = _settings.CustomThemeColor;
        ovalSender.SendOval(Oval.OvalHelper.GetCustomThemeColorString(themeColor));
        var themeMode = _settings.CustomThemeMode;
        ovalSender.SendOval(Oval.OvalHelper.GetCustomThemeModeString(themeMode));
    }

    /// <summary>
    /// The null checks cover references Unity has already destroyed or that were never resolved.
    /// </summary>
    private void OnDestroy() {
        _isInitialized = false;
        if (_connectionControl != null) {
            _connectionControl.Initialized -= HandleInitialized;
        }
        if (_stateMonitor != null) {
            _stateMonitor.RobotConnected -= HandleRobotConnected;
        }
    }
}
}
