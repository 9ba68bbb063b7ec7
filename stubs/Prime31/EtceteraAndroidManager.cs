// Stand-in for Prime31 Etcetera's Android event manager: the host or a test raises the alert button taps.
using System;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		/// <summary>
		/// The user tapped the alert button with this label.
		/// </summary>
		public static void ClickAlertButton(string button)
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(button);
		}
	}
}
