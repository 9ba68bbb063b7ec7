/*
 * Serializable list of seven named sound effect kinds.
 */
using System;

[Serializable]
public enum SoundType
{
    Grab,
    Spin,
    Switch,
    UpsideDown,
    Jump,
    Brake,
    Crazy
}
