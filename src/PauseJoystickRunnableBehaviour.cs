/*
 * When run, pauses the assigned joystick touch input. The field must be assigned.
 */
using UnityEngine;

public class PauseJoystickRunnableBehaviour : AbstractRunnableBehaviour
{
    [SerializeField]
    private JoystickTouch _joystick;

    public override void Run ()
    {
        _joystick.IsPaused = true;
    }
}
