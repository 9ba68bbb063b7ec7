/*
 * Writes a theme's display name to the row's label whenever its Item is set.
 */
using UnityEngine;

namespace Behaviours
{
    public class ColorThemeListItemBehaviour : ScrollingListItemView<ColorTheme> {
    [SerializeField]
    private UILabel _label;
    protected override void Fill(ColorTheme item) {
        _label.text = item.DisplayName;
    }
}
}
