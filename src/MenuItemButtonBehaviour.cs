/*
 * Acts as a one-way selectable menu button: a click activates it, recolors its widget and raises
 * Activated, and only an outside call to Deactivate turns it back off. Start sets the first look
 * from the default flag without raising the event.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MenuItemButtonBehaviour : MonoBehaviour
{
    public bool IsActivated { get; private set; }

    [SerializeField, Tooltip("The widget showing what the button looks like")]
    private ColorizableWidget _spriteWidget            = null;

    [SerializeField, Tooltip("Whether this option should be activated by default")]
    private bool              _activatedByDefault      = false;

    [SerializeField, Tooltip("The 'inactive' color of the button")]
    private Color             _deactivatedColor        = new Color(255.0f, 255.0f, 255.0f, 255.0f);

    [SerializeField, Tooltip("The 'active' color of the button")]
    private Color             _activatedColor          = default(Color);

    public event EventHandler<EventArgs> Activated;

    private void Start()
    {
        if (_activatedByDefault)
        {
            IsActivated = true;
            ShowActivatedColor();
        }
        else
        {
            Deactivate();
        }
    }

    // Fired from Sendmessage from widget's On Press. See Widget.cs in 3rd-party libraries
    private void OnClick()
    {
        // Clicks on a button that is already active are ignored, so Activated fires once per
        // activation.
        if (!IsActivated)
        {
            Activate();
        }
    }

    private void Activate()
    {
        IsActivated = true;
        ShowActivatedColor();

        if (Activated != null)
        {
            Activated(this, EventArgs.Empty);
        }
    }

    private void ShowActivatedColor()
    {
        _spriteWidget.SetColor(_activatedColor, true);
    }

    /// <summary>
    /// Resets the flag and the color without raising any event, after which another click can
    /// activate the button again.
    /// </summary>
    public void Deactivate()
    {
        IsActivated = false;
        _spriteWidget.SetColor(_deactivatedColor, true);
    }
}
