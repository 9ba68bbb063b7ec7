/*
 * Run sets the assigned drag touch behaviour to paused; nothing here unpauses it.
 */
using UnityEngine;

namespace Behaviours {

	
	public class PauseDragTouchRunnableBehaviour : AbstractRunnableBehaviour {

		[SerializeField]
		private DragTouchBehaviour _dragTouch;

		public override void Run () {
			_dragTouch.IsPaused = true;
		}
	}
}
