/*
 * Serializable pairing of a UI toggle with a color theme mode.
 */
using System;
using UnityEngine;
namespace Behaviours
{
    [Serializable]
    public struct ColorThemeModeToggle
    {
        public UIToggle Toggle;
        public ColorThemeMode Mode;
    }
}
