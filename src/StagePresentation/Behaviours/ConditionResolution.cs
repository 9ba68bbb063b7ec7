/*
 * Resolution outcomes for stage conditions, such as clicks, animations, timers or a firmware
 * update; None is the zero default.
 */
namespace StagePresentation.Behaviours
{
	public enum ConditionResolution
	{
		None,
		HelpClicked,
		EndHelpClicked,
		AnimationEnded,
		TimerExpired,
		Clicked,
		ClickedOption1,
		ClickedOption2,
		FirmwareUpdated,
		BackClicked
    }
}
