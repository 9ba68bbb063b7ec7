/*
 * Serializable pair of flags, IsFlashing and IsSpeedBased, for a theme mode.
 */
using System;
using UnityEngine;

[Serializable]
public struct ColorThemeMode
{
    public bool IsFlashing;
    public bool IsSpeedBased;
}
