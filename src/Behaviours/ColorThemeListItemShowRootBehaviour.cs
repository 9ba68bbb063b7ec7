/*
 * Show root for one theme row; SetTheme passes the theme to the row view.
 */
using UnityEngine;

namespace Behaviours
{
    public class ColorThemeListItemShowRootBehaviour : AbstractShowRootBehaviour<ColorThemeListItemShowRootBehaviour> {

    [SerializeField]
    private ColorThemeListItemBehaviour _listItemBehaviour;

    public void SetTheme(ColorTheme theme) {
        _listItemBehaviour.Item = theme;
    }
}
}
