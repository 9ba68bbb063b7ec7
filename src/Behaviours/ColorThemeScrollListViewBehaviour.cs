/*
 * Scroll list of colour themes. Assigning Themes copies the array into a list and hands it to the
 * base list, which builds one row per theme. A coroutine then adds an NGUI collider around the
 * list's widgets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours
{
    public class ColorThemeScrollListViewBehaviour : ScrollingListBehavior<ColorTheme, ColorThemeListItemBehaviour> {
    private ColorTheme[] _themes;

    public ColorTheme[] Themes {
        private get { return _themes; }
        set {
            _themes = value;
            // Each assignment rebuilds the rows; the base class destroys earlier views first.
            ShowListItems();
        }
    }

    private void ShowListItems() {
        // A null assignment leaves the existing rows in place.
        if (Themes != null) {
            List<ColorTheme> themesList = new List<ColorTheme>(Themes);
            SetItems(themesList);
            StartCoroutine (SetupCollider());
        }
    }

    private IEnumerator SetupCollider() {
        // Waits one frame so the new rows exist before the collider is sized from them. The
        // collider centre is then shifted +10 on z, relative to the rows placed at local z -10.
        yield return null;
        NGUITools.AddWidgetCollider(gameObject);
        BoxCollider c = GetComponent<BoxCollider>();
        c.center += new Vector3(0, 0, 10);
    }

    protected override ColorThemeListItemBehaviour FillView(ColorThemeListItemBehaviour view, ColorTheme item) {
        view.Item = item;
        return view;
    }
}
}
