/*
 * Forwards clicks on the settings panel's back, replay-tutorials and advanced-settings buttons as
 * public events, with this object as sender. The button handlers are attached in Awake and
 * detached in OnDestroy, so a destroyed panel stops reacting to its buttons. A click with no
 * listener on the matching event is dropped.
 */
using System;
using UnityEngine;

public class ShowRootWithSettingsEventsBehaviour : AbstractShowRootBehaviour<ShowRootWithSettingsEventsBehaviour>
{
	[SerializeField]
	private SendEventOnClickBehaviour _backButton;
	
	[SerializeField]
	private SendEventOnClickBehaviour _replayTutorialsButton;
	
	[SerializeField]
	private SendEventOnClickBehaviour _advancedSettingsButton;

	public event EventHandler<System.EventArgs> BackButtonPressed;

	public event EventHandler<System.EventArgs> ReplayTutorialsPressed;

	public event EventHandler<System.EventArgs> AdvancedSettingsPressed;

	private void Awake()
	{
		_backButton.Clicked += HandleBackButtonClicked;
		_replayTutorialsButton.Clicked += HandleReplayTutorialsClicked;
		_advancedSettingsButton.Clicked += HandleAdvancedSettingsClicked;
	}
	
	private void OnDestroy()
	{
		_backButton.Clicked -= HandleBackButtonClicked;
		_replayTutorialsButton.Clicked -= HandleReplayTutorialsClicked;
		_advancedSettingsButton.Clicked -= HandleAdvancedSettingsClicked;
	}

	/// <summary>
	/// Each handler ignores the button's sender and arguments and passes on empty EventArgs.
	/// </summary>
	private void HandleAdvancedSettingsClicked (object sender, EventArgs e)
	{
		if( AdvancedSettingsPressed != null )
		{
			AdvancedSettingsPressed( this, EventArgs.Empty );
		}
	}

	private void HandleReplayTutorialsClicked (object sender, EventArgs e)
	{
		if( ReplayTutorialsPressed != null )
		{
			ReplayTutorialsPressed( this, EventArgs.Empty );
		}
	}

	private void HandleBackButtonClicked( object sender, EventArgs e )
	{
		if( BackButtonPressed != null )
		{
			BackButtonPressed( this, EventArgs.Empty );
		}
	}
}
