/*
 * Concrete stage view that adds nothing to its abstract base.
 */
namespace StagePresentation.Behaviours {
	public class StageViewBehaviour : AbstractStageViewBehaviour {
	}
}
