/*
 * Run tells the assigned gesture area to end its gestures; nothing else happens.
 */
using UnityEngine;

namespace Behaviours {

	public class EndGesturesRunnableBehaviour : AbstractRunnableBehaviour {

		[SerializeField]
		private GestureAreaBehaviour _gestureArea;

		public override void Run () {
			_gestureArea.EndGestures ();
		}
	}
}
