/*
 * When run, clears the joystick's pause flag. It does nothing if no joystick is assigned.
 */
using UnityEngine;

public class UnPauseJoystickRunnableBehaviour : AbstractRunnableBehaviour
{

    [SerializeField]
    private JoystickTouch _joystick;

    public override void Run()
    {
        if (this._joystick != null)
        {
            this._joystick.IsPaused = false;
        }
    }
}
