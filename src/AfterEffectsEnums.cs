/*
 * Some enums to help make the component flexible, 
 * so that they can be used in different ways or environments
 */

public enum AEWrapMode
{
    /// <summary>
    /// Once plays a single time; Loop repeats.
    /// </summary>
    Once,
    Loop
}

public enum AELayerType
{
    COMPOSITION,
    FOOTAGE
};

public enum AELayerBlendingType
{
    NORMAL,
    ADD
};

public enum AESettingsMode
{
    Simple,
    Advanced
};
