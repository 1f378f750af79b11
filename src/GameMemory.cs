using LiveSplit.Model;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace LiveSplit.Darksiders2
{
	/// <summary>
	/// Reads the game's memory on a background thread and raises an event for each change that the
	/// settings ask for.
	/// </summary>
	class GameMemory
	{
		// Fixed addresses in the game's 32-bit image.
		public const int LOADING_ADDRESS = 0x00401000;
		public const int FILE_SELECT_ADDRESS = 0x00401004;
		// One byte per split point, in SplitsManager.SplitList order; nonzero once it is reached.
		public const int SPLITS_ADDRESS = 0x00401010;

		private const string PROCESS_NAME = "Darksiders2";
		private const int READ_INTERVAL_MS = 15;
		private const int SEARCH_INTERVAL_MS = 250;

		public event EventHandler<LoadingChangedEventArgs> OnLoadingChanged;
		public event EventHandler OnFileSelectScreen;
		public event EventHandler<SplitEventArgs> OnSplit;

		private readonly Darksiders2Settings _settings;
		private readonly TimerModel _timer;
		private SynchronizationContext _uiThread;
		private Thread _thread;
		private volatile bool _stopping;

		public GameMemory(Darksiders2Settings settings, TimerModel timer)
		{
			_settings = settings;
			_timer = timer;
		}

		public void StartReading()
		{
			// Events are handed to the thread that started reading, where the timer is drawn.
			_uiThread = SynchronizationContext.Current;
			_stopping = false;
			_thread = new Thread(MemoryReadThread) { IsBackground = true };
			_thread.Start();
		}

		public void Stop()
		{
			_stopping = true;
			_thread?.Join();
		}

		private void MemoryReadThread()
		{
			while (!_stopping)
			{
				Process game = Process.GetProcessesByName(PROCESS_NAME).FirstOrDefault(p => !p.HasExited);
				if (game == null)
					Thread.Sleep(SEARCH_INTERVAL_MS);
				else
					using (game)
						ReadGame(game);
			}
		}

		private void ReadGame(Process game)
		{
			bool first = true, loading = false, fileSelect = false;
			byte[] splits = new byte[SplitsManager.SplitList.Count];

			while (!_stopping && !game.HasExited)
			{
				byte[] newSplits = new byte[splits.Length];
				if (game.ReadBool((IntPtr)LOADING_ADDRESS, out bool newLoading)
					&& game.ReadBool((IntPtr)FILE_SELECT_ADDRESS, out bool newFileSelect)
					&& game.ReadBytes((IntPtr)SPLITS_ADDRESS, newSplits))
				{
					// The first read of a process only records its values.
					if (!first)
						RaiseChanges(loading, newLoading, fileSelect, newFileSelect, splits, newSplits);
					first = false;
					loading = newLoading;
					fileSelect = newFileSelect;
					splits = newSplits;
				}
				Thread.Sleep(READ_INTERVAL_MS);
			}
		}

		private void RaiseChanges(bool loading, bool newLoading, bool fileSelect, bool newFileSelect, byte[] splits, byte[] newSplits)
		{
			if (loading != newLoading && _settings.No_LoadsEnabled)
				Raise(() => OnLoadingChanged?.Invoke(this, new LoadingChangedEventArgs(newLoading)));

			if (!fileSelect && newFileSelect && _settings.AutoResetEnabled)
				Raise(() => OnFileSelectScreen?.Invoke(this, EventArgs.Empty));

			// Leaving the file select screen starts the run.
			if (fileSelect && !newFileSelect && _settings.AutoSplitEnabled)
				Raise(() => OnSplit?.Invoke(this, new SplitEventArgs(true)));

			for (int i = 0; i < newSplits.Length; i++)
			{
				if (splits[i] != 0 || newSplits[i] == 0 || !_settings.AutoSplitEnabled || !SplitsManager.SplitList[i].Active)
					continue;
				// Training mode times each segment on its own: the timer starts again at each split.
				if (_settings.TrainingModeEnabled)
					Raise(() =>
					{
						_timer.Reset();
						OnSplit?.Invoke(this, new SplitEventArgs(true));
					});
				else
					Raise(() => OnSplit?.Invoke(this, new SplitEventArgs(false)));
			}
		}

		private void Raise(Action action)
		{
			if (_uiThread != null)
				_uiThread.Post(_ => action(), null);
			else
				action();
		}
	}
}
