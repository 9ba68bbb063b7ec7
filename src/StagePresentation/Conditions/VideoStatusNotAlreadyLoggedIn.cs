/*
 * Counterpart of VideoStatusAlreadyLoggedIn on the same VideoLoginAuthorizationChecked event. It
 * calls Evaluate only when the check reports the user as not logged in, and it writes no log.
 */
using StuntCam;
using StuntCam.Behaviours;

namespace StagePresentation.Conditions 
{
	public class VideoStatusNotAlreadyLoggedIn : AbstractCondition 
	{
		private IVideoLoginListener _loginListener;

		public VideoStatusNotAlreadyLoggedIn (IVideoLoginListener loginListener, int resolutionCode = 0) : base (resolutionCode)
		{
			_loginListener = loginListener;
			_loginListener.VideoLoginAuthorizationChecked += HandleVideoLoginAuthorizationChecked;
		}

		void HandleVideoLoginAuthorizationChecked (object sender, VideoLoginStatusEventArgs e)
		{
			if (!e.IsLoggedIn)
			{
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
