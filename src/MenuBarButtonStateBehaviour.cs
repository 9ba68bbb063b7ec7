/*
 * Makes the menu-bar buttons behave like a radio group and turns each button's activation into a
 * named event. When a button activates, every other button is deactivated first, and then the
 * matching Clicked event is raised. The theme-select button is optional and raises
 * MovesListClicked. Buttons are subscribed to in Awake but only added to the radio list in Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class MenuBarButtonStateBehaviour : MonoBehaviour {
	
	[SerializeField]
	private MenuItemButtonBehaviour _customizeButton;
	[SerializeField]
	private MenuItemButtonBehaviour _settingsButton;
	[SerializeField]
	private MenuItemButtonBehaviour _themeSelectButton;
	[SerializeField]
	private MenuItemButtonBehaviour _helpButton;
	
	public event EventHandler<EventArgs> SettingsClicked;
	public event EventHandler<EventArgs> CustomizeClicked;
	public event EventHandler<EventArgs> MovesListClicked;
    public event EventHandler<EventArgs> HelpClicked;

    /// <summary>
    /// Filled in Start, so an activation before Start deactivates nothing.
    /// </summary>
    private List<MenuItemButtonBehaviour> _menuItems = new List<MenuItemButtonBehaviour>();

    void Awake()
    {
         _customizeButton.Activated += HandleCustomizeActivated;
        if( _themeSelectButton != null )
        {
            // The theme-select button feeds the moves-list event.
            _themeSelectButton.Activated += HandleMovesListActivated;
        }
        _settingsButton.Activated += HandleSettingsActivated;
        _helpButton.Activated += HandleHelpActivated;
    }

    void Start()
    {
		_menuItems.Add(_customizeButton);
		_menuItems.Add(_settingsButton);
        if( _themeSelectButton != null )
        {
            _menuItems.Add(_themeSelectButton);
        }
        _menuItems.Add(_helpButton);
    }
	
	private void OnDestroy()
	{
		if (_customizeButton != null)
		{
			_customizeButton.Activated -= HandleCustomizeActivated;
		}
		
        if( _themeSelectButton != null )
        {
            _themeSelectButton.Activated -= HandleMovesListActivated;
        }
		
		if (_settingsButton != null)
		{
			_settingsButton.Activated -= HandleSettingsActivated;
		}
		
		if (_helpButton != null)
		{
			_helpButton.Activated -= HandleHelpActivated;
		}
	}

    private void HandleSettingsActivated(object sender, EventArgs e)
    {
        // The as cast gives null for a sender that is not a MenuItemButtonBehaviour. Every item
        // then counts as "other" and all of them are deactivated.
        HandleActivation(sender as MenuItemButtonBehaviour, SettingsClicked);
    }

    private void HandleMovesListActivated(object sender, EventArgs e)
    {
        HandleActivation(sender as MenuItemButtonBehaviour, MovesListClicked);
    }
	
	private void HandleCustomizeActivated(object sender, EventArgs e)
	{
		HandleActivation(sender as MenuItemButtonBehaviour, CustomizeClicked);
	}
	
	private void HandleHelpActivated(object sender, EventArgs e)
	{
		HandleActivation(sender as MenuItemButtonBehaviour, HelpClicked);
	}
	
	private void HandleActivation(MenuItemButtonBehaviour sender, EventHandler<EventArgs> handler)
	{
		// Other items are deactivated before the event is raised, so subscribers already see the
		// final button states.
		DeactivateOtherItems(sender);
		SendActivatedEvent(handler);
	}
	
	private void SendActivatedEvent(EventHandler<EventArgs> handler)
	{	
		if( handler != null )
		{
			handler( this, EventArgs.Empty );
		}
	}
	
	private void DeactivateOtherItems(MenuItemButtonBehaviour menuItem)
	{
		foreach (var item in GetOtherItems(menuItem))
		{
			item.Deactivate();
		}
	}

    private IEnumerable<MenuItemButtonBehaviour> GetOtherItems(MenuItemButtonBehaviour menuItem)
    {
		// The filter uses reference comparison and is lazy, so _menuItems is read while
		// DeactivateOtherItems is looping over it.
		return _menuItems.Where(i => i != menuItem);
	}
}
