/*
 * Event data for a trick: its score when raised, the trick itself, and a snapshot of the chain.
 */
using System;
using System.Collections.Generic;

namespace Tricks
{
	public class TrickEventArgs : EventArgs
	{
		public int CurrentScore
		{
			get;
			set;
		}

		public Trick Trick
		{
			get;
			set;
		}

		public List<Trick> TrickList
		{
			get;
			set;
		}
	}
}
