// Stand-in for Prime31 Etcetera (Android native dialogs): prints what the phone would show.
using System;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void enableImmersiveMode(bool enabled)
		{
			Console.WriteLine("[Android] immersive mode " + (enabled ? "on" : "off"));
		}

		/// <summary>
		/// Only prints. No tap follows, unlike the plugin, where a tapped button raises
		/// alertButtonClickedEvent.
		/// </summary>
		public static void showAlert(string title, string message, string positiveButton)
		{
			Console.WriteLine("[Android alert] " + title + ": " + message + " [" + positiveButton + "]");
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Console.WriteLine("[Android alert] " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			Console.WriteLine("[Android email] to " + toAddress + ", subject: " + subject + "\n" + text);
		}
	}
}
