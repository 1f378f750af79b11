// Stand-in for the timer program's layout classes (LiveSplit.TimeFormatters, LiveSplit.UI,
// LiveSplit.UI.Components): a plain text line drawn with Graphics.DrawString, written from what the
// component and the host example call. It is not the timer program.
using LiveSplit.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LiveSplit.TimeFormatters
{
    public enum TimeAccuracy { Seconds, Tenths, Hundredths }

    public interface ITimeFormatter
    {
        string Format(TimeSpan? time);
    }

    public class RegularTimeFormatter : ITimeFormatter
    {
        private readonly TimeAccuracy _accuracy;

        public RegularTimeFormatter(TimeAccuracy accuracy) => _accuracy = accuracy;

        /// <summary>"-" for no time, else [h:]m:ss with as many decimals as the accuracy asks.</summary>
        public string Format(TimeSpan? time)
        {
            if (time == null)
                return "-";
            var t = time.Value;
            var text = t.TotalHours >= 1 ? $"{(int)t.TotalHours}:{t:mm\\:ss}" : $"{t.Minutes}:{t:ss}";
            if (_accuracy == TimeAccuracy.Tenths)
                text += $".{t:%f}";
            else if (_accuracy == TimeAccuracy.Hundredths)
                text += $".{t:ff}";
            return text;
        }
    }
}

namespace LiveSplit.UI
{
    public enum LayoutMode { Vertical, Horizontal }

    public interface IInvalidator
    {
        void Invalidate(float x, float y, float width, float height);
    }

    /// <summary>Tells whether any value set since Restart differs from the one set under its name before.</summary>
    public class GraphicsCache
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public bool HasChanged { get; private set; }

        public void Restart() => HasChanged = false;

        public object this[string name]
        {
            set
            {
                if (!_values.TryGetValue(name, out var old) || !Equals(old, value))
                    HasChanged = true;
                _values[name] = value;
            }
        }
    }

    public class SimpleLabel
    {
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.White;
        public bool HasShadow { get; set; }

        public void Draw(Graphics g, Font font, RectangleF area, StringAlignment alignment)
        {
            var format = new StringFormat { Alignment = alignment, LineAlignment = StringAlignment.Center };
            if (HasShadow)
                using (var shadow = new SolidBrush(Color.FromArgb(128, Color.Black)))
                    g.DrawString(Text, font, shadow, new RectangleF(area.X + 1, area.Y + 1, area.Width, area.Height), format);
            using (var brush = new SolidBrush(ForeColor))
                g.DrawString(Text, font, brush, area, format);
        }
    }
}

namespace LiveSplit.UI.Components
{
    using LiveSplit.TimeFormatters;

    /// <summary>
    /// This is far shorter than LiveSplit's IComponent, which also declares paddings, minimum
    /// sizes, context menu controls and a settings hash code.
    /// </summary>
    public interface IComponent : IDisposable
    {
        string ComponentName { get; }
        float VerticalHeight { get; }
        float HorizontalWidth { get; }
        void Update(IInvalidator invalidator, LiveSplitState state, float width, float height, LayoutMode mode);
        void DrawVertical(Graphics g, LiveSplitState state, float width, Region clipRegion);
        void DrawHorizontal(Graphics g, LiveSplitState state, float height, Region clipRegion);
        XmlNode GetSettings(XmlDocument document);
        System.Windows.Forms.Control GetSettingsControl(LayoutMode mode);
        void SetSettings(XmlNode settings);
    }

    /// <summary>
    /// LiveSplit's factory interface also carries a category, a version and update information;
    /// this stub has only the name, the description and Create.
    /// </summary>
    public interface IComponentFactory
    {
        string ComponentName { get; }
        string Description { get; }
        IComponent Create(LiveSplitState state);
    }

    /// <summary>One line: a name on the left, a time on the right.</summary>
    public class InfoTimeComponent
    {
        /// <summary>
        /// The font is fixed, and DrawVertical and DrawHorizontal ignore state and clipRegion,
        /// whereas LiveSplit's info components take their fonts and text colour from the layout
        /// settings in the state.
        /// </summary>
        private static readonly Font TextFont = new Font(FontFamily.GenericSansSerif, 12f);
        private readonly ITimeFormatter _formatter;
        private TimeSpan? _timeValue;
        private string _informationName;

        public SimpleLabel NameLabel { get; } = new SimpleLabel();
        public SimpleLabel ValueLabel { get; } = new SimpleLabel();

        public InfoTimeComponent(string informationName, TimeSpan? timeValue, ITimeFormatter formatter)
        {
            _formatter = formatter;
            InformationName = informationName;
            TimeValue = timeValue;
        }

        public TimeSpan? TimeValue
        {
            get => _timeValue;
            set { _timeValue = value; ValueLabel.Text = _formatter.Format(value); }
        }

        public string InformationName
        {
            get => _informationName;
            set { _informationName = value; NameLabel.Text = value; }
        }

        public float MinimumWidth => 100f;
        public float MinimumHeight => 25f;
        public float VerticalHeight => 25f;
        public float HorizontalWidth => 200f;
        public float PaddingLeft => 7f;
        public float PaddingRight => 7f;
        public float PaddingTop => 0f;
        public float PaddingBottom => 0f;

        public void DrawVertical(Graphics g, LiveSplitState state, float width, Region clipRegion)
            => Draw(g, new RectangleF(PaddingLeft, 0, width - PaddingLeft - PaddingRight, VerticalHeight));

        public void DrawHorizontal(Graphics g, LiveSplitState state, float height, Region clipRegion)
            => Draw(g, new RectangleF(PaddingLeft, 0, HorizontalWidth - PaddingLeft - PaddingRight, height));

        private void Draw(Graphics g, RectangleF area)
        {
            NameLabel.Draw(g, TextFont, area, StringAlignment.Near);
            ValueLabel.Draw(g, TextFont, area, StringAlignment.Far);
        }
    }
}
