/*
 * Event data carrying the trick whose landing values were just added.
 */
using System;

namespace Tricks
{
	[Serializable]
	public sealed class ArialTrickEventArgs : EventArgs
	{
		public Trick Trick
		{
			get;
			set;
		}
	}
}
