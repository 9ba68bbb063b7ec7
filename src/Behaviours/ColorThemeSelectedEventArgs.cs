/*
 * Event data carrying a single selected colour theme.
 */
namespace Behaviours
{
    [System.Serializable]
    public sealed class ColorThemeSelectedEventArgs : System.EventArgs {
    public ColorTheme ColorLightTheme { get; set; }
}
}
