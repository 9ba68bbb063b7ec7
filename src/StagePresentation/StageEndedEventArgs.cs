/*
 * Carries the resolution code a Stage ended with to its Ended subscribers.
 */
using System;

namespace StagePresentation 
{
	[Serializable]
	public sealed class StageEndedEventArgs : EventArgs 
	{ 
		public int ResolutionCode { get; set; }
	}
}
