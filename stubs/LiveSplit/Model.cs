// Stand-in for the timer program's model (LiveSplit.Model): a plain timer with real and game time,
// written from what the component and the host example call. It is not the timer program.
using System;
using System.Drawing;

namespace LiveSplit.Model
{
    /// <summary>
    /// Only two phases exist here, while LiveSplit also has Ended and Paused, so a run on this stub
    /// never ends or pauses.
    /// </summary>
    public enum TimerPhase { NotRunning, Running }

    public enum TimingMethod { RealTime, GameTime }

    public struct Time
    {
        public TimeSpan? RealTime { get; set; }
        public TimeSpan? GameTime { get; set; }

        public TimeSpan? this[TimingMethod method] => method == TimingMethod.RealTime ? RealTime : GameTime;
    }

    public class LayoutSettings
    {
        public Color TextColor { get; set; } = Color.White;
        public bool DropShadows { get; set; } = true;
    }

    public class LiveSplitState
    {
        private bool _isGameTimePaused;
        private DateTime _pauseStarted;

        public event EventHandler OnStart;

        public TimerPhase CurrentPhase { get; internal set; }
        public int CurrentSplitIndex { get; internal set; } = -1;
        public TimingMethod CurrentTimingMethod { get; set; }
        public LayoutSettings LayoutSettings { get; } = new LayoutSettings();
        internal DateTime AttemptStarted { get; set; }
        internal bool IsGameTimeInitialized { get; set; }
        public TimeSpan LoadingTimes { get; set; }

        /// <summary>A pause in progress counts as loading time once it ends.</summary>
        public bool IsGameTimePaused
        {
            get => _isGameTimePaused;
            set
            {
                if (value && !_isGameTimePaused)
                    _pauseStarted = DateTime.UtcNow;
                else if (!value && _isGameTimePaused)
                    LoadingTimes += PauseLength(DateTime.UtcNow);
                _isGameTimePaused = value;
            }
        }

        public Time CurrentTime
        {
            get
            {
                var now = DateTime.UtcNow;
                var real = CurrentPhase == TimerPhase.NotRunning ? TimeSpan.Zero : now - AttemptStarted;
                var pause = _isGameTimePaused && CurrentPhase != TimerPhase.NotRunning ? PauseLength(now) : TimeSpan.Zero;
                return new Time { RealTime = real, GameTime = IsGameTimeInitialized ? real - LoadingTimes - pause : (TimeSpan?)null };
            }
        }

        /// <summary>How long the pause in progress has lasted in this attempt.</summary>
        private TimeSpan PauseLength(DateTime now) => now - (_pauseStarted > AttemptStarted ? _pauseStarted : AttemptStarted);

        internal void RaiseOnStart() => OnStart?.Invoke(this, EventArgs.Empty);
    }

    public class TimerModel
    {
        public LiveSplitState CurrentState { get; set; }

        public void Start()
        {
            if (CurrentState.CurrentPhase != TimerPhase.NotRunning)
                return;
            CurrentState.CurrentPhase = TimerPhase.Running;
            CurrentState.CurrentSplitIndex = 0;
            CurrentState.AttemptStarted = DateTime.UtcNow;
            CurrentState.LoadingTimes = TimeSpan.Zero;
            CurrentState.RaiseOnStart();
        }

        /// <summary>
        /// This only moves the index. LiveSplit's Split also records the split time and ends the
        /// run after the last segment, which this stub never does.
        /// </summary>
        public void Split()
        {
            if (CurrentState.CurrentPhase == TimerPhase.Running)
                CurrentState.CurrentSplitIndex++;
        }

        public void Reset()
        {
            CurrentState.CurrentPhase = TimerPhase.NotRunning;
            CurrentState.CurrentSplitIndex = -1;
            CurrentState.IsGameTimeInitialized = false;
        }

        public void InitializeGameTime() => CurrentState.IsGameTimeInitialized = true;
    }
}
