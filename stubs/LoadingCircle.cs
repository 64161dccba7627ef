// Stand-in for the third-party busy spinner CNPOPSOFT.Controls.LoadingCircle: a control that
// draws a ring of spokes and turns it on a timer while Active is set.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CNPOPSOFT.Controls
{
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX }

        private readonly Timer _timer = new Timer();
        private int _step;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            _timer.Tick += (s, e) => { _step = (_step + 1) % Math.Max(1, NumberSpoke); Invalidate(); };
        }

        public Color Color { get; set; } = Color.DarkGray;
        public int InnerCircleRadius { get; set; } = 5;
        public int OuterCircleRadius { get; set; } = 20;
        public int NumberSpoke { get; set; } = 12;
        public int SpokeThickness { get; set; } = 2;
        /// <summary>
        /// This stub only stores the preset; in the library LoadingCircle, setting a preset also
        /// sets the spoke count, spoke thickness and both radii.
        /// </summary>
        public StylePresets StylePreset { get; set; }

        public int RotationSpeed
        {
            get { return _timer.Interval; }
            set { _timer.Interval = Math.Max(1, value); }
        }

        public bool Active
        {
            get { return _timer.Enabled; }
            set { _timer.Enabled = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (NumberSpoke <= 0)
                return;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PointF c = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < NumberSpoke; i++)
            {
                double angle = 2 * Math.PI * ((i + _step) % NumberSpoke) / NumberSpoke;
                int alpha = 255 * (i + 1) / NumberSpoke;
                using (Pen pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness))
                {
                    e.Graphics.DrawLine(pen,
                        c.X + (float)(InnerCircleRadius * Math.Cos(angle)), c.Y + (float)(InnerCircleRadius * Math.Sin(angle)),
                        c.X + (float)(OuterCircleRadius * Math.Cos(angle)), c.Y + (float)(OuterCircleRadius * Math.Sin(angle)));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
