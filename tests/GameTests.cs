/*
 * Drives the component through the bytes at GameMemory's fixed addresses, set with game.Set, and
 * watches LiveSplitState respond. Each test either waits on a condition with Host.WaitFor or lets
 * a fixed time pass with Host.Pump. The tests cover load removal, starting and splitting,
 * resetting at file select, training mode, the switches that turn each feature off, disposal, and
 * the memory read and write extensions.
 */
using LiveSplit.Darksiders2;
using LiveSplit.Model;
using System;
using Xunit;

namespace Tests
{
    public class GameTests
    {
        private const int Loading = GameMemory.LOADING_ADDRESS;
        private const int FileSelect = GameMemory.FILE_SELECT_ADDRESS;
        private const int Splits = GameMemory.SPLITS_ADDRESS;

        private readonly LiveSplitState _state = new LiveSplitState();

        [Fact]
        public void LoadsPauseGameTime()
        {
            using (var component = Host.Create(_state))
            using (var game = new Game())
            {
                var timer = new TimerModel { CurrentState = _state };
                // Game time is null until a run starts and has a value afterwards, so starting the
                // timer must turn game time on.
                Assert.Null(_state.CurrentTime.GameTime);
                timer.Start();
                Assert.NotNull(_state.CurrentTime.GameTime);

                game.Set(Loading, 1);
                Host.WaitFor(() => _state.IsGameTimePaused);
                Host.Pump(200);
                game.Set(Loading, 0);
                Host.WaitFor(() => !_state.IsGameTimePaused);
                // The pause lasted at least the 200 ms pumped between setting and clearing the
                // loading byte.
                Assert.True(_state.LoadingTimes >= TimeSpan.FromMilliseconds(200));
                var time = _state.CurrentTime;
                // CurrentTime takes real and game time from a single reading of the clock, and
                // with no pause in progress game time is real time minus LoadingTimes, so the
                // difference is exact.
                Assert.Equal(_state.LoadingTimes, time.RealTime - time.GameTime);
            }
        }

        [Fact]
        public void LeavingFileSelectStartsAndTickedSplitPointsSplit()
        {
            using (var component = Host.Create(_state))
            using (var game = new Game())
            {
                // Split point 1 is unticked, so of the bytes set below, only points 0 and 2 should
                // split.
                Host.Settings(component).SplitList.SetItemChecked(1, false);
                game.Set(FileSelect, 1);
                game.Set(FileSelect, 0);
                Host.WaitFor(() => _state.CurrentPhase == TimerPhase.Running);

                game.Set(Splits + 0, 1);
                Host.WaitFor(() => _state.CurrentSplitIndex == 1);
                game.Set(Splits + 1, 1);
                game.Set(Splits + 2, 1);
                Host.WaitFor(() => _state.CurrentSplitIndex == 2);
                Host.Pump(200);
                // The extra 200 ms checks that the unticked point 1 does not split late, so the
                // index stays at 2.
                Assert.Equal(2, _state.CurrentSplitIndex);
            }
        }

        [Fact]
        public void FileSelectResetsOnlyARunningTimer()
        {
            using (var component = Host.Create(_state))
            using (var game = new Game())
            {
                game.Set(FileSelect, 1);
                Host.Pump(200);
                Assert.Equal(TimerPhase.NotRunning, _state.CurrentPhase);

                game.Set(FileSelect, 0);
                Host.WaitFor(() => _state.CurrentPhase == TimerPhase.Running);
                game.Set(Splits, 1);
                Host.WaitFor(() => _state.CurrentSplitIndex == 1);
                game.Set(FileSelect, 1);
                Host.WaitFor(() => _state.CurrentPhase == TimerPhase.NotRunning);
            }
        }

        [Fact]
        public void TrainingModeRestartsTheTimerAtEachSplitPoint()
        {
            using (var component = Host.Create(_state))
            using (var game = new Game())
            {
                Host.Settings(component).TrainingModeEnabled = true;
                game.Set(FileSelect, 1);
                game.Set(FileSelect, 0);
                Host.WaitFor(() => _state.CurrentPhase == TimerPhase.Running);
                Host.Pump(500);

                game.Set(Splits + 3, 1);
                // A real time under 300 ms after 500 ms of running shows that the timer started
                // again at the split point.
                Host.WaitFor(() => _state.CurrentTime.RealTime < TimeSpan.FromMilliseconds(300));
                Assert.Equal(TimerPhase.Running, _state.CurrentPhase);
                // Index 0 and a non-null game time show that the reset was followed by a fresh
                // start, with game time turned on again.
                Assert.Equal(0, _state.CurrentSplitIndex);
                Assert.NotNull(_state.CurrentTime.GameTime);
            }
        }

        [Fact]
        public void UntickedSwitchesLeaveTheTimerAlone()
        {
            using (var component = Host.Create(_state))
            using (var game = new Game())
            {
                var settings = Host.Settings(component);
                settings.No_LoadsEnabled = false;
                settings.AutoSplitEnabled = false;
                settings.AutoResetEnabled = false;
                game.Set(FileSelect, 1);
                game.Set(FileSelect, 0);
                Host.Pump(200);
                Assert.Equal(TimerPhase.NotRunning, _state.CurrentPhase);

                new TimerModel { CurrentState = _state }.Start();
                game.Set(Loading, 1);
                game.Set(Splits, 1);
                game.Set(FileSelect, 1);
                Host.Pump(200);
                Assert.False(_state.IsGameTimePaused);
                Assert.Equal(TimerPhase.Running, _state.CurrentPhase);
                // Loading, the first split byte and file select all changed, yet the timer is
                // neither paused, split nor reset.
                Assert.Equal(0, _state.CurrentSplitIndex);
            }
        }

        [Fact]
        public void DisposeStopsReadingAndUnpausesGameTime()
        {
            var component = Host.Create(_state);
            using (var game = new Game())
            {
                new TimerModel { CurrentState = _state }.Start();
                game.Set(Loading, 1);
                Host.WaitFor(() => _state.IsGameTimePaused);

                component.Dispose();
                // Unpausing through the state's setter adds the pause to LoadingTimes, so a zero
                // here shows the test expects disposal to drop the time of that pause.
                Assert.False(_state.IsGameTimePaused);
                Assert.Equal(TimeSpan.Zero, _state.LoadingTimes);
                game.Set(Loading, 0);
                game.Set(Loading, 1);
                Host.Pump(200);
                // Toggling the loading byte after disposal no longer pauses, so reading has
                // stopped.
                Assert.False(_state.IsGameTimePaused);
            }
        }

        [Fact]
        public void ExtensionsMoveWholeRangesOnly()
        {
            using (var game = new Game())
            {
                var process = game.Process;
                var bytes = new byte[2];
                Assert.True(process.WriteBytes((IntPtr)Splits, 0, 7));
                Assert.True(process.ReadBytes((IntPtr)Splits, bytes));
                // Two bytes written from Splits read back as written, and reading the second byte,
                // 7, as a bool gives true.
                Assert.Equal(new byte[] { 0, 7 }, bytes);
                Assert.True(process.ReadBool((IntPtr)Splits + 1, out bool b) && b);

                // The last mapped byte and the first unmapped one.
                Assert.False(process.ReadBytes((IntPtr)(Game.ImageEnd - 1), bytes));
                // A two-byte read or write that starts on the last mapped byte runs one byte past
                // the end and must report failure.
                Assert.False(process.WriteBytes((IntPtr)(Game.ImageEnd - 1), 1, 1));
                Assert.False(process.ReadBool((IntPtr)Game.ImageEnd, out b) || b);
            }
        }
    }
}
