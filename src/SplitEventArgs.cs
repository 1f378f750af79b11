/*
 * Event data for a split, carrying a newRun flag set at construction.
 */
using System;

namespace LiveSplit.Darksiders2
{
	class SplitEventArgs : EventArgs
	{
		public bool newRun { get; private set; }
		
		public SplitEventArgs(bool newRun)
		{
			this.newRun = newRun;
		}
	}
}
