// Example host: plays the timer program's part for the component, on the stand-in in stubs/LiveSplit.
// Usage: Host.exe [layout-settings.xml]
using LiveSplit.Darksiders2;
using LiveSplit.Model;
using LiveSplit.TimeFormatters;
using LiveSplit.UI;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Host
{
    /// <summary>
    /// Turns the component's float repaint rectangles into Invalidate calls on the layout panel, so
    /// only that area is repainted at the panel's next Paint.
    /// </summary>
    class PanelInvalidator : IInvalidator
    {
        private readonly Control _panel;

        public PanelInvalidator(Control panel) => _panel = panel;

        /// <summary>
        /// The origin is truncated and the size rounded up. For example, x 2.5 and width 10.2 give
        /// a rectangle from 2 with width 11, which covers everything up to 12.7.
        /// </summary>
        public void Invalidate(float x, float y, float width, float height) =>
            _panel.Invalidate(new Rectangle((int)x, (int)y, (int)Math.Ceiling(width), (int)Math.Ceiling(height)));
    }

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // This is a relative path, so the same file in the working directory is read at start
            // and written on close.
            string settingsFile = args.Length > 0 ? args[0] : "layout-settings.xml";
            var form = new Form { Text = "Darksiders 2 No Loads - example host", Size = new Size(800, 520) };
            var state = new LiveSplitState();
            var component = new Darksiders2Factory().Create(state);
            if (File.Exists(settingsFile))
            {
                var document = new XmlDocument();
                document.Load(settingsFile);
                component.SetSettings(document.DocumentElement);
            }

            var settingsPage = component.GetSettingsControl(LayoutMode.Vertical);
            settingsPage.Dock = DockStyle.Left;
            var layout = new Panel { Dock = DockStyle.Fill, BackColor = Color.Black };
            var status = new Label { Dock = DockStyle.Bottom, Height = 40 };
            // WinForms docks the last-added control first: the settings page takes the left edge,
            // the status line takes the bottom of what is left, and the Fill panel gets the rest.
            form.Controls.AddRange(new Control[] { layout, status, settingsPage });
            layout.Paint += (s, e) => component.DrawVertical(e.Graphics, state, layout.Width, new Region(layout.ClientRectangle));

            var invalidator = new PanelInvalidator(layout);
            var formatter = new RegularTimeFormatter(TimeAccuracy.Hundredths);
            // A Windows Forms timer ticks on the UI thread, so Update and the reads of state run
            // on the same thread that paints.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                component.Update(invalidator, state, layout.Width, layout.Height, LayoutMode.Vertical);
                var time = state.CurrentTime;
                status.Text = $"Phase: {state.CurrentPhase}  Split index: {state.CurrentSplitIndex}  Real time: {formatter.Format(time.RealTime)}  Game time: {formatter.Format(time.GameTime)}";
            };
            timer.Start();

            form.FormClosing += (s, e) =>
            {
                // The timer is stopped first so that no tick can update the component after
                // Dispose, and settings are taken before disposing.
                timer.Stop();
                var document = new XmlDocument();
                document.AppendChild(component.GetSettings(document));
                document.Save(settingsFile);
                component.Dispose();
            };
            Application.Run(form);
        }
    }
}
