using UnityEngine;

namespace StuntCam.Behaviours
{
	/// <summary>
	/// A behaviour to access user login on an on-click event.
	/// </summary>
	[RequireComponent (typeof(BoxCollider))]
	public class VideoLoginOnClickBehaviour : MonoBehaviour
	{
		private VideoLoginStatusRequestBehaviour _loginRequest;
		
		private void Awake ()
		{
			_loginRequest = VideoLoginStatusRequestBehaviour.Instance;
		}
		
		/// <summary>
		/// The BoxCollider is required so the UI click reaches this OnClick.
		/// </summary>
		private void OnClick ()
		{
			// Logs in or shows the login view, depending on current status.
			_loginRequest.RequestLogin ();
		}
	}
}
