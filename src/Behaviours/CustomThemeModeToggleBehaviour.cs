/*
 * Turns the custom-theme mode toggles into robot commands. When any toggle changes, each toggle
 * that is on sends its mode as an Oval string, stores that mode in settings and logs an analytics
 * event. If the ColorThemeChanger is mid-change, the work waits for ThemeChanged and then
 * rechecks. OvalSender and ThemeChanger are assigned from outside, and with no ThemeChanger set,
 * toggle changes do nothing.
 */
using System;
using System.Collections.Generic;
using ColorThemes;
using Oval;
using UnityEngine;

namespace Behaviours
{
    public class CustomThemeModeToggleBehaviour : MonoBehaviour {

    [SerializeField]
    private ColorThemeModeToggle[] _toggles;

    private SettingsController _settings;
    private AnalyticsControl _analytics;

    public IOvalSender OvalSender { private get; set; }
    public ColorThemeChanger ThemeChanger { private get; set; }

    void Awake() {
        _settings = LazySingletonBehaviour<SettingsController>.Instance;
        _analytics = LazySingletonBehaviour<AnalyticsControl>.Instance;
    }

    void Start () {
        foreach (var toggle in _toggles) {
            EventDelegate.Add(toggle.Toggle.onChange, OnToggleChanged);
        }
    }

    public void OnToggleChanged() {
        if (ThemeChanger != null) {
            if (ThemeChanger.IsChanging) {
                // Each call made during a change adds one subscription. HandleThemeChanged removes
                // one and reruns this check, so a change started in between defers the work again.
                ThemeChanger.ThemeChanged += HandleThemeChanged;
            }
            else {
                ChangeToSelectedMode();
            }
        }
    }

    private void HandleThemeChanged(object sender, EventArgs e) {
        ThemeChanger.ThemeChanged -= HandleThemeChanged;
        OnToggleChanged();
    }

    private void ChangeToSelectedMode() {
        foreach (var toggle in _toggles) {
            // Only toggles whose value is true send and get logged.
            if (toggle.Toggle.value) {
                SendModeChange(toggle);
                if (_analytics != null) {
                    // The label defaults to Solid; when both flags are set, Flashing takes
                    // precedence over SpeedBased.
                    string mode = "Solid";
                    if (toggle.Mode.IsFlashing) {
                        mode = "Flashing";
                    } else if (toggle.Mode.IsSpeedBased) {
                        mode = "SpeedBased";
                    }
                    var parameters = new Dictionary<string, string>();
                    parameters.Add("Mode", mode);
                    _analytics.Log("ThemePicker.ThemeCustomized.Mode", parameters, false);
                }
            }
        }
    }
    
    private void SendModeChange(ColorThemeModeToggle toggle) {
        var modeOvalString = OvalHelper.GetCustomThemeModeString(toggle.Mode);
        OvalSender.SendOval(modeOvalString);
        // The mode is stored after sending, so the next connection's loader can resend it.
        _settings.CustomThemeMode = toggle.Mode;
    }
}
}
