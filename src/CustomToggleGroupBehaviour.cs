/*
 * Makes the serialized toggles mutually exclusive. When one reports being switched on, every other
 * toggle in the array is switched off.
 */
using UnityEngine;
using Behaviours;

public class CustomToggleGroupBehaviour : MonoBehaviour
{
	[SerializeField]
	private ToggleClickBehaviour [] _toggles;
	#region Initialization
	void Awake ()
	{
		foreach(ToggleClickBehaviour toggle in _toggles)
		{
			toggle.Toggled += HandleToggled;
		}
	}
	
	private void HandleToggled(object sender, ToggleClickBehaviour.ToggleEventArgs e)
	{
		ToggleClickBehaviour sentToggle = sender as ToggleClickBehaviour;
		
		// Switching a toggle off changes no other toggle, so every toggle in the group can end up
		// off.
		if(sentToggle != null && e.IsToggled)
		{
			foreach(ToggleClickBehaviour toggle in _toggles)
			{
				if(sentToggle != toggle)
				{
					// The sender is skipped so the toggle just turned on stays on.
					toggle.SetToggled(false);
				}
			}
		}
	}
	#endregion
	void OnDestroy()
	{
		if(_toggles != null)
		{
			foreach(ToggleClickBehaviour toggle in _toggles)
			{
				toggle.Toggled -= HandleToggled;
			}
		}
	}
}
