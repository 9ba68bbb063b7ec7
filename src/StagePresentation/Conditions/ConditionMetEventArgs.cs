/*
 * Event data carrying the resolution code of the condition that was met.
 */
using System;

namespace StagePresentation.Conditions {
	[Serializable]
	public sealed class ConditionMetEventArgs : EventArgs{
		public int ResolutionCode { get; set; }
	}
}
