/*
 * Event arguments holding an auto-heading-adjust flag in a private property that only this class
 * can reach.
 */
using UnityEngine;
using System;

namespace Settings {
	[System.Serializable]
	public sealed class AutoHeadingAdjustSettingChangedEventArgs : EventArgs {
	
		private bool IsAutoHeadingAdjustEnabled {get;set;}
	}
}
