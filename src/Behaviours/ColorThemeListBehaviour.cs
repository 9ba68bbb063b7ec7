/*
 * Resolves a stored theme identifier: "custom" maps to the separate custom theme, otherwise the
 * first array entry with that identifier wins, and an unknown identifier yields
 * default(ColorTheme).
 */
using UnityEngine;

namespace Behaviours
{
    public class ColorThemeListBehaviour : MonoBehaviour {
    [SerializeField]
    private ColorTheme[] _colorThemes;
    [SerializeField]
    private ColorTheme _customTheme;

    public ColorTheme[] ColorThemes {
        get { return _colorThemes; }
    }
    public ColorTheme GetColorLightTheme(string identifier) {
        
        if (identifier == "custom") {
            return _customTheme;
        }
        foreach (ColorTheme theme in _colorThemes) {
            if (theme.ThemeIdentifier == identifier) {
                return theme;
            }
        }
        return default(ColorTheme);
    }
}
}
