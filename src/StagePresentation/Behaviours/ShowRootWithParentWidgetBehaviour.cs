/*
 * Root view that can be attached to a parent NGUI widget; a UIWidget on the same object is
 * required.
 */
using UnityEngine;

namespace StagePresentation.Behaviours {
	[RequireComponent(typeof(UIWidget))]
	public class ShowRootWithParentWidgetBehaviour : AbstractShowRootBehaviour<ShowRootWithParentWidgetBehaviour> {
		public UIWidget ParentWidget {
			// Each assignment reparents this object under the given widget and anchors its
			// UIWidget to it with zero offsets.
			set {
				gameObject.transform.parent = value.transform;
				UIWidget thisWidget = GetComponent<UIWidget>();
				thisWidget.SetAnchor(value.gameObject, 0, 0, 0, 0);
			}
		}
	}
}
