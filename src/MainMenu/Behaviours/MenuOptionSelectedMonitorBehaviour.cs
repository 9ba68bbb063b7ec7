using System;
using StagePresentation.Behaviours;
using UnityEngine;

namespace MainMenu.Behaviours
{
	/// <summary>
	/// Provides a way to listen for when a menu option is selected
	/// </summary>
	public class MenuOptionSelectedMonitorBehaviour : AbstractMonitorBehaviour
	{
		#region Unity inspector serialized members

		[SerializeField]
		private ScrollingSlotBehaviour _scrollingSlot;

		/// <summary>
		/// The list of scrolling slot items that satisfy the stop condition for the script
		/// </summary>
		[SerializeField]
		private ScrollingSlotItemBehaviour[] _satisfyingSlotItems;

		#endregion

		#region Unity Lifecycle Methods

		/// <summary>
		/// Sets up event handlers for the scrolling slot control
		/// </summary>
		private void Awake()
		{
			// Subscribed in Awake, so _scrollingSlot must be assigned in the inspector or this
			// line throws.
			_scrollingSlot.ActiveItemSelected += HandleActiveItemSelected;
		}

		/// <summary>
		/// Handles the ActiveItemSelected event for the scrolling slot control
		/// </summary>
		/// <param name="sender">The sending object</param>
		/// <param name="e">The ActiveItemSelectedEventArgs holding the selected item</param>
		private void HandleActiveItemSelected(object sender, ActiveItemSelectedEventArgs e)
		{
			// Reports at most once per selection, even if an item is listed twice; an empty list
			// never reports.
			for (int i = 0, max = _satisfyingSlotItems.Length; i < max; i++)
			{
				ScrollingSlotItemBehaviour itemBehaviour = _satisfyingSlotItems[i];
				// Matches by object identity, so the list must hold the same scene instances the
				// slot raises.
				if (e.Item == itemBehaviour)
				{
				   OnReported(EventArgs.Empty);
				   return;
				}
			}
		}

		/// <summary>
		/// Cleans up the scrolling slot item event handler
		/// </summary>
		private void OnDestroy()
		{
			if (_scrollingSlot != null)
			{
				_scrollingSlot.ActiveItemSelected -= HandleActiveItemSelected;
			}
		}

		#endregion
	}
}
