/*
 * Checks the component from the timer program's side: it is created through the factory or the
 * Host helpers, updated and drawn onto a bitmap, its settings page is driven through named
 * controls, and its settings are written to XML and read back. xUnit builds the class anew for
 * each test, so every test starts from a fresh LiveSplitState. Ticks on the page's split list are
 * checked against the shared SplitsManager.SplitList.
 */
using LiveSplit.Darksiders2;
using LiveSplit.Model;
using LiveSplit.UI;
using LiveSplit.UI.Components;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Tests
{
    public class ComponentTests
    {
        private readonly LiveSplitState _state = new LiveSplitState();

        private class Invalidator : IInvalidator
        {
            public int Count;
            public void Invalidate(float x, float y, float width, float height) => Count++;
        }

        /// <summary>
        /// GetProperty gives null when no non-public instance property has this name, so a renamed
        /// property makes every caller throw a NullReferenceException; the cast also throws unless
        /// the value is an InfoTimeComponent.
        /// </summary>
        private static InfoTimeComponent Line(IComponent component) =>
            (InfoTimeComponent)component.GetType().GetProperty("InternalComponent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component);

        [Fact]
        public void HostFindsTheFactoryAndDrawsTheComponent()
        {
            var factory = Host.FindFactory();
            Assert.Equal("Darksiders 2 No Loads", factory.ComponentName);
            using (var component = factory.Create(_state))
            using (var bitmap = new Bitmap(300, 30))
            using (var g = Graphics.FromImage(bitmap))
            {
                Assert.Equal(factory.ComponentName, component.ComponentName);
                Assert.IsType<Darksiders2Settings>(component.GetSettingsControl(LayoutMode.Vertical));
                g.Clear(Color.Black);
                component.Update(null, _state, 300, 30, LayoutMode.Vertical);
                component.DrawVertical(g, _state, 300, new Region());
                // Scans all 9000 pixels for one with red above 128; since the bitmap was cleared
                // to black, this finds any light text that was drawn.
                Assert.Contains(Enumerable.Range(0, 300).SelectMany(x => Enumerable.Range(0, 30).Select(y => bitmap.GetPixel(x, y))), c => c.R > 128);
            }
        }

        [Fact]
        public void LayoutLineShowsTheOtherTimingMethod()
        {
            using (var component = Host.Create(_state))
            using (var bitmap = new Bitmap(300, 30))
            using (var g = Graphics.FromImage(bitmap))
            {
                var invalidator = new Invalidator();
                var line = Line(component);
                new TimerModel { CurrentState = _state }.Start();
                component.Update(invalidator, _state, 300, 30, LayoutMode.Vertical);
                // With the default RealTime method, the line shows game time, which is the method
                // not being timed.
                Assert.Equal("Game Time", line.NameLabel.Text);
                // This is game time just after Start, shown to hundredths; the pattern fails if a
                // second or more has passed since Start.
                Assert.Matches(@"^0:00\.\d\d$", line.ValueLabel.Text);

                _state.CurrentTimingMethod = TimingMethod.GameTime;
                new TimerModel { CurrentState = _state }.Reset();
                component.Update(invalidator, _state, 300, 30, LayoutMode.Vertical);
                component.Update(invalidator, _state, 300, 30, LayoutMode.Vertical);
                Assert.Equal("Real Time", line.NameLabel.Text);
                // After Reset the phase is NotRunning, so the state gives a real time of zero,
                // which formats as 0:00.00.
                Assert.Equal("0:00.00", line.ValueLabel.Text);
                // Three Updates have run and two repaint requests are expected; the call repeated
                // with nothing changed in between is the one that asks for none.
                Assert.Equal(2, invalidator.Count);

                _state.LayoutSettings.TextColor = Color.Red;
                _state.LayoutSettings.DropShadows = false;
                // Text colour and drop shadows change after the last Update, so these asserts need
                // drawing itself to copy the values onto the labels.
                component.DrawHorizontal(g, _state, 30, new Region());
                Assert.Equal(Color.Red, line.ValueLabel.ForeColor);
                Assert.False(line.NameLabel.HasShadow);

                Host.Settings(component).LayoutBarVisible = false;
                Assert.Equal(0, component.VerticalHeight);
                Assert.Equal(0, component.HorizontalWidth);
                Host.Settings(component).LayoutBarVisible = true;
                Assert.True(component.VerticalHeight > 0 && component.HorizontalWidth > 0);
            }
        }

        [Fact]
        public void SettingsPageSetsTheSettings()
        {
            using (var component = Host.Create(_state))
            using (var form = new Form())
            {
                var settings = Host.Settings(component);
                form.Controls.Add(settings);
                form.Show();
                foreach (var (box, read) in new (string, System.Func<bool>)[] {
                    ("autosplitCbx", () => settings.AutoSplitEnabled), ("no_loadsCbx", () => settings.No_LoadsEnabled),
                    ("showBarCbx", () => settings.LayoutBarVisible), ("autoresetCbx", () => settings.AutoResetEnabled),
                    ("trainEnabled", () => settings.TrainingModeEnabled) })
                {
                    // Find with true also searches nested controls; Single fails the test if the
                    // name is missing or used twice.
                    var checkBox = (CheckBox)settings.Controls.Find(box, true).Single();
                    // Each box is flipped from whatever state it starts in, and the matching
                    // property must follow at once, with no apply step.
                    checkBox.Checked = !checkBox.Checked;
                    Assert.Equal(checkBox.Checked, read());
                }

                // Unticking list item 2 must clear only that split point's Active flag, leaving
                // item 3 ticked.
                settings.SplitList.SetItemChecked(2, false);
                Assert.False(SplitsManager.SplitList[2].Active);
                Assert.True(SplitsManager.SplitList[3].Active);
                ((Button)settings.Controls.Find("splitsClearBtn", true).Single()).PerformClick();
                Assert.All(SplitsManager.SplitList, split => Assert.False(split.Active));
                ((Button)settings.Controls.Find("selectSplitsBtn", true).Single()).PerformClick();
                Assert.All(SplitsManager.SplitList, split => Assert.True(split.Active));
            }
        }

        [Fact]
        public void SettingsRoundTrip()
        {
            using (var saved = Host.Create(_state))
            using (var loaded = Host.Create(_state))
            {
                var settings = Host.Settings(saved);
                settings.AutoSplitEnabled = false;
                settings.LayoutBarVisible = true;
                settings.AutoResetEnabled = false;
                settings.SplitList.SetItemChecked(4, false);
                var xml = saved.GetSettings(new XmlDocument());
                Assert.Equal(typeof(Darksiders2Factory).Assembly.GetName().Version.ToString(3), xml["Version"].InnerText);
                // Split points are saved as Split0 to Split6, one per SplitList entry, written as
                // bool text; no element exists for a seventh index.
                Assert.Equal("False", xml["Split4"].InnerText);
                Assert.Equal("True", xml["Split6"].InnerText);
                Assert.Null(xml["Split7"]);

                loaded.SetSettings(xml);
                var read = Host.Settings(loaded);
                Assert.Equal((false, true, true, false), (read.AutoSplitEnabled, read.No_LoadsEnabled, read.LayoutBarVisible, read.AutoResetEnabled));
                Assert.False(read.SplitList.GetItemChecked(4));
                Assert.False(SplitsManager.SplitList[4].Active);
                Assert.True(read.SplitList.GetItemChecked(5));
            }
        }

        /// <summary>
        /// Both rows first set the bar visible and auto reset off, and neither keeps those values.
        /// With no elements, AutoSplit and No_Loads turn off, the bar hides, AutoReset turns on and
        /// Split1 is ticked. With an unreadable x in each element, AutoSplit and No_Loads turn on,
        /// the bar hides, AutoReset turns on and Split1 is unticked.
        /// </summary>
        [Theory]
        [InlineData("<Settings/>", false, false, false, true, true)]
        [InlineData("<Settings><AutoSplitEnabled>x</AutoSplitEnabled><No_LoadsEnabled>x</No_LoadsEnabled><LayoutBarVisible>x</LayoutBarVisible>" +
            "<AutoResetEnabled>x</AutoResetEnabled><Split1>x</Split1></Settings>", true, true, false, true, false)]
        public void SetSettingsRulesForMissingAndUnreadableValues(string xml, bool autoSplit, bool noLoads, bool layoutBar, bool autoReset, bool split1)
        {
            using (var component = Host.Create(_state))
            {
                var settings = Host.Settings(component);
                settings.LayoutBarVisible = true;
                settings.AutoResetEnabled = false;
                var document = new XmlDocument();
                document.LoadXml(xml);
                component.SetSettings(document.DocumentElement);
                Assert.Equal((autoSplit, noLoads, layoutBar, autoReset), (settings.AutoSplitEnabled, settings.No_LoadsEnabled, settings.LayoutBarVisible, settings.AutoResetEnabled));
                Assert.Equal(split1, settings.SplitList.GetItemChecked(1));
                Assert.Equal(split1, SplitsManager.SplitList[1].Active);
            }
        }
    }
}
