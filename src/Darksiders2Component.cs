/*
 * Hosts a LiveSplit layout component that shows the timing method not currently selected and
 * drives the timer from game memory events. The constructor wires a GameMemory reader, which
 * shares the Settings object and a TimerModel built on the same LiveSplitState, to three handlers.
 * Loading changes pause or resume game time, the file select screen resets an active run, and
 * split events start the run or split. Update caches the shown text and timing method so the
 * layout is redrawn only when either changes. The size and padding properties collapse to zero
 * when the layout bar is hidden, and Dispose unhooks the start handler, clears pause and load
 * state and stops the reader.
 */
using LiveSplit.Model;
using LiveSplit.TimeFormatters;
using LiveSplit.UI;
using LiveSplit.UI.Components;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace LiveSplit.Darksiders2
{
    class Darksiders2Component : IComponent
    {
        public string ComponentName => "Darksiders 2 No Loads";
        public Darksiders2Settings Settings { get; set; }
        private GraphicsCache _cache;
        public IDictionary<string, Action> ContextMenuControls { get; protected set; }

        protected InfoTimeComponent InternalComponent { get; set; }

        public bool Disposed { get; private set; }
        public bool IsLayoutComponent { get; private set; }
        /*INSTANCING CLASSES HERE*/
        private LiveSplit.Model.TimerModel _timer;
        private LiveSplit.Model.LiveSplitState _state;

        private GameMemory _gameMemory;

        /*INSTANCING CLASSES HERE*/
        public Darksiders2Component(LiveSplitState state, bool isLayoutComponent)
        {
            _state = state;
            this.IsLayoutComponent = isLayoutComponent;
            Settings = new Darksiders2Settings();

            // Shows hundredths of a second; its name and value are overwritten on every Update.
            InternalComponent = new InfoTimeComponent("Without Loads", null, new RegularTimeFormatter(TimeAccuracy.Hundredths));

            // Subscribed before the reader starts, so any run started after construction,
            // including one started by a split event, gets its game time initialized.
            _state.OnStart += this.state_OnStart;
            _cache = new GraphicsCache();
            // The TimerModel wraps the same state the layout renders, so Start, Split and Reset
            // issued here act on the visible run.
            _timer = new TimerModel { CurrentState = state };

            _gameMemory = new GameMemory(Settings, _timer);
            _gameMemory.OnLoadingChanged += this.gameMemory_OnLoadingChanged;
            _gameMemory.OnFileSelectScreen += this.gameMemory_OnFileSelectScreen;
            _gameMemory.OnSplit += this.gameMemory_OnSplit;

            // Started last so that all three handlers are attached before the reader runs.
            _gameMemory.StartReading();
        }


        /*ALL EVENT HANLDERS IN THIS SECTION*/
        private void state_OnStart(object sender, EventArgs e)
        {
            // Runs on every run start, whether from the split handler or the user, so the run
            // carries a game time that the loading pauses below can hold back.
            _timer.InitializeGameTime();
        }

        /// <summary>
        /// Game time is paused for as long as the reader reports loading, which keeps loads out of
        /// game time.
        /// </summary>
        private void gameMemory_OnLoadingChanged(object sender, LoadingChangedEventArgs e)
        {
            if (!e.IsLoading)
                _state.IsGameTimePaused = false;
            if (e.IsLoading)
                _state.IsGameTimePaused = true;
        }

        private void gameMemory_OnFileSelectScreen(object sender, EventArgs e)
        {
            // Any phase other than NotRunning, including Paused and Ended, is reset; with no run
            // active the event is ignored.
            if (!(_timer.CurrentState.CurrentPhase == TimerPhase.NotRunning))
                _timer.Reset();
        }

        private void gameMemory_OnSplit(object sender, SplitEventArgs e)
        {
            // A split event flagged as a new run starts the timer; every other one advances to the
            // next split.
            if (e.newRun)
               _timer.Start();
            else
                _timer.Split();
        }
        /***************************************/
        /*INTERFACE MENBERS AND UTILITIES HERE*/

        public void Dispose()
        {
            this.Disposed = true;
            _state.OnStart -= this.state_OnStart;
            // Unpausing and zeroing loading times keeps a removed component from leaving game time
            // frozen.
            _state.IsGameTimePaused = false;
            _state.LoadingTimes = TimeSpan.Zero;

            // if component is disposed, so is GameMemory
            if (_gameMemory != null)
                _gameMemory.Stop();
        }

        public void Update(IInvalidator invalidator, LiveSplitState state, float width, float height, LayoutMode mode)
        {

            // Shows the method that is not selected: with RealTime selected the game time is
            // shown, otherwise the real time.
            InternalComponent.TimeValue = state.CurrentTime[state.CurrentTimingMethod == TimingMethod.RealTime ? TimingMethod.GameTime : TimingMethod.RealTime];
            InternalComponent.InformationName = state.CurrentTimingMethod == TimingMethod.GameTime ? "Real Time" : "Game Time";

            // Restart and HasChanged compare this frame's cached values with the previous frame's,
            // so the area is invalidated only when the shown text or the timing method changes.
            _cache.Restart();
            _cache["TimeValue"] = InternalComponent.ValueLabel.Text;
            _cache["TimingMethod"] = state.CurrentTimingMethod;

            if (invalidator != null && _cache.HasChanged)
                invalidator.Invalidate(0, 0, width, height);
        }
        /***************************************/

        public void DrawVertical(Graphics g, LiveSplitState state, float width, Region region)
        {
            PrepareDraw(state);

            InternalComponent.DrawVertical(g, state, width, region);
        }

        public void DrawHorizontal(Graphics g, LiveSplitState state, float height, Region region)
        {
            PrepareDraw(state);
            InternalComponent.DrawHorizontal(g, state, height, region);
        }
        /// <summary>
        /// Called before each draw so the labels follow the layout's current text color and shadow
        /// setting.
        /// </summary>
        private void PrepareDraw(LiveSplitState state)
        {
            InternalComponent.NameLabel.ForeColor = state.LayoutSettings.TextColor;
            InternalComponent.ValueLabel.ForeColor = state.LayoutSettings.TextColor;

            InternalComponent.NameLabel.HasShadow
                    = InternalComponent.ValueLabel.HasShadow
                    = state.LayoutSettings.DropShadows;
        }

        public XmlNode GetSettings(XmlDocument document)
        {
            return this.Settings.GetSettings(document);
        }

        public System.Windows.Forms.Control GetSettingsControl(LayoutMode mode)
        {
            // The settings object is itself the UserControl shown in the layout editor.
            return Settings;
        }

        public void SetSettings(System.Xml.XmlNode settings)
        {
            this.Settings.SetSettings(settings);
        }

        public void RenameComparison(string oldName, string newName)
        {
            //Not relevant to our interests
        }

        public float MinimumWidth => InternalComponent.MinimumWidth;
        public float MinimumHeight => InternalComponent.MinimumHeight;

        /// <summary>
        /// With the layout bar hidden these sizes and paddings are zero, so the component takes no
        /// room while its timing logic keeps running; the minimum sizes are not gated.
        /// </summary>
        public float VerticalHeight => Settings.LayoutBarVisible ? InternalComponent.VerticalHeight : 0;
        public float HorizontalWidth => Settings.LayoutBarVisible ? InternalComponent.HorizontalWidth : 0;

        public float PaddingLeft => Settings.LayoutBarVisible ? InternalComponent.PaddingLeft : 0;
        public float PaddingRight => Settings.LayoutBarVisible ? InternalComponent.PaddingRight : 0;
        public float PaddingTop => Settings.LayoutBarVisible ? InternalComponent.PaddingTop : 0;
        public float PaddingBottom => Settings.LayoutBarVisible ? InternalComponent.PaddingBottom : 0;

    }
}
