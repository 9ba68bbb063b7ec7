namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to check the video login status.
	/// </summary>
	/// <remarks>
	/// This is currently written so the next page awakes after the current state of login in checked
	/// </remarks>
	public class CheckVideoLoginStatusRunnableBehaviour : AbstractRunnableBehaviour
	{
		public override void Run ()
		{
			// Triggers a login check; its result arrives through the
			// VideoLoginAuthorizationChecked event, not a return value.
			VideoLoginStatusRequestBehaviour videoLoginBehaviour = VideoLoginStatusRequestBehaviour.Instance;
			
			videoLoginBehaviour.CheckCurrentLoginStatus ();
		}
	}
}
