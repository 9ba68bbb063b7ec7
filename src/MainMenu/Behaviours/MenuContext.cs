/*
 * Serializable set of per-menu-item settings: information text, its color and a highlight message;
 * background and press tweens; a runnable that loads a level; a press sound; button and icon
 * colors for active, inactive and pressed states; and flags for screen-flasher reversal and the
 * exit flash.
 */
using UnityEngine;
using System;
using SpheroUnityPlugin.Language;
using SpheroUnityPlugin;

namespace MainMenu.Behaviours
{
    [Serializable]
    public struct MenuContext
    {
        public String Information;
        public Color InformationColor;
        public String HighlightMessage;
        public UITweener BackgroundTween;
        public AbstractRunnableBehaviour LoadLevelRunnable;
        public UITweener PressedAnimation;
        public Color ActiveButtonPressedColor;
        public Color ActiveButtonColor;
        public Color InactiveButtonPressedColor;
        public Color InactiveButtonColor;
        public Color ActiveIconPressedColor;
        public Color ActiveIconColor;
        public Color InactiveIconPressedColor;
        public Color InactiveIconColor;
        public AudioClip PressSound;
        public Boolean ShouldReverseScreenFlasher;
        public Boolean DisableExitFlash;
    }
}
