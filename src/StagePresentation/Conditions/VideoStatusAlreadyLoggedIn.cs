/*
 * Condition met when a video login authorization check reports the user as logged in; checks
 * reporting otherwise are ignored. It logs an info message through DebugLogManager before calling
 * Evaluate, and CleanupConditions unsubscribes from the listener.
 */
using StuntCam;
using StuntCam.Behaviours;

namespace StagePresentation.Conditions 
{
	public class VideoStatusAlreadyLoggedIn : AbstractCondition 
	{
		private IVideoLoginListener _loginListener;
		public VideoStatusAlreadyLoggedIn (IVideoLoginListener loginListener, int resolutionCode = 0) : base (resolutionCode)
		{
			_loginListener = loginListener;
			_loginListener.VideoLoginAuthorizationChecked += HandleVideoLoginAuthorizationChecked;
		}

		void HandleVideoLoginAuthorizationChecked (object sender, VideoLoginStatusEventArgs e)
		{
			if (e.IsLoggedIn)
			{
                DebugLogManager.Log("VideoStatusAlreadyLoggedIn+User Is Logged In", DebugLogManager.LogLevel.Info);
				Evaluate ();
			}
		}

		protected override void CleanupConditions ()
		{
			if (_loginListener != null)
			{
				_loginListener.VideoLoginAuthorizationChecked -= HandleVideoLoginAuthorizationChecked;
			}
		}
	}
}
