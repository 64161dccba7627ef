/*
 * Paints a label with fixed text in the theme's input colours over a filled background, then
 * outlines it with a 2-pixel border. Mouse state never changes the colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    public class InputLabel:Label
    {
        ThemeLoader _theme = null;
        string _fore = null;

        public InputLabel(ThemeLoader theme, string fore)
        {
            _theme = theme;
            _fore = fore;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rn = this.Bounds;
            // Bounds is parent-relative, so the origin is moved to the label's own top-left.
            rn.X = rn.Y = 0;
            Color backColor = _theme.I_BACK_NM;
            Color foreColor = _theme.I_FONT_NM;
            BiKeyLable.DrawColor(rn, e.Graphics, backColor);
            using (Font font = new Font("", 14))
            using (Brush brush = new SolidBrush(foreColor))
            {
                e.Graphics.DrawString(_fore, font, brush, new PointF(rn.X + 2, rn.Y + 2));
            }
            // The border is drawn after the fill and text, so it sits on top of them.
            Pen pen = new Pen(_theme.I_BORD_NM, 2);
            e.Graphics.DrawRectangle(pen, rn);
            pen.Dispose();
        }
    }
}
