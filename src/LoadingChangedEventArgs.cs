/*
 * Event data carrying a single flag for whether loading is now in progress.
 */
using System;

namespace LiveSplit.Darksiders2
{
	class LoadingChangedEventArgs : EventArgs
	{
		public bool IsLoading { get; private set; }
		
		public LoadingChangedEventArgs(bool isLoading)
		{
			this.IsLoading = isLoading;
		}
	}
}
