/*
 * Stage view that, on each show, parents the shown root under the serialized widget and anchors it
 * there.
 */
using UnityEngine;

namespace StagePresentation.Behaviours {
	public class ChildWidgetStageViewBehaviour : AbstractStageViewBehaviour<ShowRootWithParentWidgetBehaviour> {
		[SerializeField] private UIWidget _parentWidget;

		protected override void OnShow(ShowRootWithParentWidgetBehaviour viewInstance) {
			viewInstance.ParentWidget = _parentWidget;
		}
	}
}
