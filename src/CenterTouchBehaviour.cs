/*
 * Raises CenterTouched when a drag touch begins close enough to the center of the drag area,
 * passing the original touch arguments through.
 */
using System;
using UnityEngine;

/// <summary>
/// Center touch behaviour.
/// </summary>
public class CenterTouchBehaviour : MonoBehaviour
{
	#region Contents

	[SerializeField]
	private DragTouchBehaviour _dragTouch;

	[SerializeField]
	[Tooltip("This is the area in the center of the drag touch that will send the event. 0f is no area, and 1 is the entire area.")]
	[Range(0.0F, 1.0F)]
	private float _centerRadius = 0.1f;

	#endregion

	#region Events

	public event EventHandler<PositionEventArgs> CenterTouched;

	#endregion

	#region Unity Methods

	private void Awake() {
		_dragTouch.TouchStarted += HandleTouchStarted;
	}

	private void OnDestroy() {
		if(_dragTouch != null) {
			_dragTouch.TouchStarted -= HandleTouchStarted;
		}
	}

	private void HandleTouchStarted (object sender, PositionEventArgs e) {
		// Checked only when the touch starts, in normalized coordinates; for example, (0.06, 0.08)
		// has magnitude 0.1 and fires with the default radius of 0.1.
		if(e.NormalizedTouchPosition.magnitude <= _centerRadius) {
			if(CenterTouched != null) {
				CenterTouched(this, e);
			}
		}
	}
	#endregion
}
