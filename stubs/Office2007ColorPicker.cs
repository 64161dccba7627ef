// Stand-in for the third-party colour swatch Owf.Controls.Office2007ColorPicker: a control
// that fills itself with its Color.
using System.Drawing;
using System.Windows.Forms;

namespace Owf.Controls
{
    public class Office2007ColorPicker : Control
    {
        private Color _color = Color.Black;

        public Color Color
        {
            get { return _color; }
            set { _color = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(_color))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
