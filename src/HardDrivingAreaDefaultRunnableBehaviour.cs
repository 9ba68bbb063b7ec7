/*
 * A default-state provider that always starts its toggle off, whatever toggle is passed in.
 */
using UnityEngine;
using Behaviours;

public class HardDrivingAreaDefaultRunnableBehaviour : AbstractToggleDefaultRunnable
{
    public override bool GetDefaultState (ToggleClickBehaviour toggle)
    {
        return false;   
    }
}
