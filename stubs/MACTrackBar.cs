// Stand-in for the third-party slider XComponent.SliderBar.MACTrackBar: a Windows Forms
// TrackBar with the members that BiThemeTool calls. The look properties are kept but not drawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XComponent.SliderBar
{
    public delegate void ValueChangedHandler(object sender, decimal value);

    public class MACTrackBar : TrackBar
    {
        public MACTrackBar()
        {
            AutoSize = false;
            // The designer gives it a transparent background.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.ValueChanged += (s, e) => ValueChanged?.Invoke(this, Value);
        }

        public new event ValueChangedHandler ValueChanged;

        public Color BorderColor { get; set; }
        public int IndentHeight { get; set; }
        public int IndentWidth { get; set; }
        public TickStyle TextTickStyle { get; set; }
        public Color TickColor { get; set; }
        public int TickHeight { get; set; }
        public Color TrackerColor { get; set; }
        public Size TrackerSize { get; set; }
        public Color TrackLineColor { get; set; }
        public int TrackLineHeight { get; set; }
    }
}
