/*
 * Applies one inspector-chosen theme when its click source fires. The Oval program goes to
 * ColorThemeChanger if one is set, and the identifier is saved to settings immediately. A
 * ThemeSelected analytics event carrying the identifier is logged when analytics exists.
 */
using System.Collections.Generic;
using ColorThemes;
using UnityEngine;

namespace Behaviours
{
    public class SetThemeOnClickBehaviour : MonoBehaviour {

    [SerializeField]
    private SendEventOnClickBehaviour _clickBehaviour;
    [SerializeField]
    private ColorTheme _theme;

    private AnalyticsControl _analyticsControl;
    private SettingsController _settings;

    public string ThemeId { get { return _theme.ThemeIdentifier; } }
    public ColorThemeChanger ColorThemeChanger { get; set; }

    private void Awake() {
        _clickBehaviour.Clicked += HandleClicked;
        _settings = LazySingletonBehaviour<SettingsController>.Instance;
        _analyticsControl = LazySingletonBehaviour<AnalyticsControl>.Instance;
    }

    private void HandleClicked(object sender, System.EventArgs e) {
        if (ColorThemeChanger != null) {
            ColorThemeChanger.ChangeTheme(_theme.OvalProgram.text);
        }
        // Unlike the list click handler, the setting is written without waiting for ThemeChanged,
        // even when no changer is assigned or the changer ignores the request because it is busy.
        _settings.ColorTheme = _theme.ThemeIdentifier;
        if (_analyticsControl != null) {
            string eventName = "ThemePicker.ThemeSelected";
            var parameters = new Dictionary<string, string>();
            parameters.Add("Theme", _theme.ThemeIdentifier);
            _analyticsControl.Log(eventName, parameters, false);
        }
    }

    private void OnDestroy() {
        if (_clickBehaviour != null) {
            _clickBehaviour.Clicked -= HandleClicked;
        }
    }
}
}
