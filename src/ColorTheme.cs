/*
 * Serializable theme entry: display name, identifier and a text asset.
 */
using System;
using UnityEngine;

[Serializable]
public struct ColorTheme
{
    public string DisplayName;
    public string ThemeIdentifier;
    public TextAsset OvalProgram;
}
