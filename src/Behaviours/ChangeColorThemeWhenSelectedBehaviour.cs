/*
 * Applies a colour theme when its row in the theme scroll list is clicked. The theme's Oval
 * program goes to the assigned ColorThemeChanger, and the theme identifier is saved to settings
 * only after that changer raises ThemeChanged. ColorThemeChanger must be set before a click
 * arrives.
 */
using ColorThemes;
using UnityEngine;

namespace Behaviours
{
    public class ChangeColorThemeWhenSelectedBehaviour : MonoBehaviour {
    [SerializeField]
    private ColorThemeScrollListViewBehaviour _colorThemeList;
    private SettingsController _settingsController;

    private ColorTheme _theme;
    private bool _changingTheme;

    public ColorThemeChanger ColorThemeChanger { get; set; }

    private void Awake() {
        _colorThemeList.ItemClicked += HandleItemClicked;
        _settingsController = LazySingletonBehaviour<SettingsController>.Instance;
        _changingTheme = false;
    }

    private void OnDestroy() {
        if (_colorThemeList != null) {
            _colorThemeList.ItemClicked -= HandleItemClicked;
        }
    }

    private void HandleItemClicked(ColorTheme item, ScrollingListItemView<ColorTheme> view) {
        // _changingTheme stays set until ThemeChanged, so clicks during a pending change are
        // dropped rather than queued.
        if (!_changingTheme) {
            _changingTheme = true;
            _theme = view.Item;
            if (string.IsNullOrEmpty(_theme.ThemeIdentifier)) {
                throw new InvalidThemeException();
            }
            // Subscribing before ChangeTheme keeps the handler attached even if the change
            // completes within that call; the handler detaches itself.
            ColorThemeChanger.ThemeChanged += HandleThemeChanged;
            ColorThemeChanger.ChangeTheme(item.OvalProgram.text);
        }
    }

    private void HandleThemeChanged(object sender, System.EventArgs e) {
        _changingTheme = false;
        ColorThemeChanger.ThemeChanged -= HandleThemeChanged;
        // The stored identifier changes only after the robot side has reported the change.
        _settingsController.ColorTheme = _theme.ThemeIdentifier;
    }

    private class InvalidThemeException : System.Exception { }
    
}
}
