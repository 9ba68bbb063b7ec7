/*
 * Debug aid that logs the clicked theme's display name at Info level through DebugLogManager for
 * every ItemClicked from the assigned list. It subscribes once, in Awake.
 */
using UnityEngine;

namespace Behaviours
{
    /// <summary>
    /// Just for debugging.
    /// </summary>
    public class LogWhenItemClickedBehaviour : MonoBehaviour {
    [SerializeField]
    private ColorThemeScrollListViewBehaviour _listBehaviour;

    private void Awake() {
        _listBehaviour.ItemClicked += HandleItemClicked;
    }

    private void HandleItemClicked(ColorTheme item, ScrollingListItemView<ColorTheme> view) {
        DebugLogManager.Log("LogWhenItemClickedBehaviour+HandleItemClicked: " + view.Item.DisplayName, DebugLogManager.LogLevel.Info, 1u);
    }
}
}
