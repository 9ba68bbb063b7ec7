/*
 * Recolors a scrolling slot item's button and icon sprites while it is pressed, taking the colors
 * from that item's own MenuContext. Awake subscribes three handlers to the slot control's press
 * and release events, and OnDestroy removes them. Pressing an active item applies the active
 * pressed colors, and releasing it restores the normal active colors. Pressing an inactive item
 * applies the inactive pressed colors.
 */
using UnityEngine;

namespace MainMenu.Behaviours
{
	public class ItemPressedStateBehaviour : MonoBehaviour
	{
		#region Unity inspector fields

		[SerializeField]
		private ScrollingSlotBehaviour _slotControl;

		[SerializeField]
		private float _buttonReleaseDelay = 0.25f;

		#endregion

		#region Unity methods

		private void Awake()
		{
			// _slotControl must be assigned in the inspector; otherwise Awake throws a
			// NullReferenceException and no handlers get attached.
			_slotControl.ActiveItemPressed += HandleActiveItemPressed;
			_slotControl.InactiveItemPressed += HandleInactiveItemPressed;
			_slotControl.ActiveItemReleased += HandleActiveItemReleased;
		}

		private void OnDestroy()
		{
			// During teardown the slot control may already be destroyed, and Unity's overloaded
			// null check then skips the unsubscribe.
			if (_slotControl != null)
			{
				_slotControl.ActiveItemPressed -= HandleActiveItemPressed;
				_slotControl.InactiveItemPressed -= HandleInactiveItemPressed;
				_slotControl.ActiveItemReleased -= HandleActiveItemReleased;
			}
		}

		#endregion

		#region Event handling

		private void HandleActiveItemPressed(object sender, ActiveItemSelectedEventArgs e)
		{
			// Each item carries its own context, so items with different contexts can show
			// different pressed palettes.
			e.Item.SetButtonColor(e.Item.Context.ActiveButtonPressedColor);
			e.Item.SetIconColor(e.Item.Context.ActiveIconPressedColor);
		}

		private void HandleActiveItemReleased(object sender, ActiveItemSelectedEventArgs e)
		{
			e.Item.SetButtonColor(e.Item.Context.ActiveButtonColor);
			e.Item.SetIconColor(e.Item.Context.ActiveIconColor);
		}

		private void HandleInactiveItemPressed(object sender, ActiveItemSelectedEventArgs e)
		{
			e.Item.SetButtonColor(e.Item.Context.InactiveButtonPressedColor);
			e.Item.SetIconColor(e.Item.Context.InactiveIconPressedColor);
		}

		#endregion
	}
}
