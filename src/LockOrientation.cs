/*
 * Screen orientation lock choices: free, portrait, or either landscape side.
 */
using UnityEngine;
using System;

[Serializable]
public enum LockOrientation
{
    Free,
    Portrait,
    LandscapeLeft,
    LandscapeRight
}
