using UnityEngine;
using Behaviours;

/// <summary>
/// This class ensures that the main joystick object is always present in the scene
/// </summary>
public class MainJoystick : SingletonBehaviour<MainJoystick>
{
    [SerializeField]
    private JoystickTouch m_joystick;
    /// <summary>
    /// Gets the main joystick
    /// </summary>
    /// <value>The joystick.</value>
    public JoystickTouch Joystick
    {
        get
        {
            return m_joystick;
        }
    }

    /// <summary>
    /// Count of outstanding requests; the joystick is shown only while this is above zero.
    /// </summary>
    private int m_joystickRequested;

    void Start()
    {
        // Hides the joystick on startup unless something requested it before Start ran.
        UpdateVisibility();
    }

    /// <summary>
    /// Updates the visibility.
    /// </summary>
    private void UpdateVisibility()
    {
        gameObject.SetActive(m_joystickRequested > 0);
    }

    /// <summary>
    /// Requests the joystick.  Must be accompanied by a call to RelinquishJoystick.
    /// The Joystick will remain available until RelinquishJoystick is methods are called
    /// the same number of times as RequestJoystick.
    /// </summary>
    public void RequestJoystick()
    {
        // Calls are counted rather than toggled, so two requesters both need to relinquish before
        // the joystick hides.
        m_joystickRequested++;

        UpdateVisibility();
    }

    /// <summary>
    /// Relinquishes the joystick.
    /// </summary>
    public void RelinquishJoystick()
    {
        // Not clamped: an extra relinquish drives the count negative, and later requests are then
        // needed just to reach zero again.
        m_joystickRequested--;

        UpdateVisibility();
    }
}
