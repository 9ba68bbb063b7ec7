/*
 * Run ends the touches of the assigned drag touch behaviour.
 */
using UnityEngine;

namespace Behaviours {

	public class EndTouchesRunnableBehaviour : AbstractRunnableBehaviour {

		[SerializeField]
		private DragTouchBehaviour _dragTouch;

		public override void Run () {
			_dragTouch.EndTouches ();
		}
	}

}
