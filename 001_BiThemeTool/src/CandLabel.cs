/*
 * Paints a label showing a candidate string in theme colours, switching to highlight colours while
 * the mouse rests over it. The hover and leave handlers only set a flag and force a repaint, and
 * OnPaint reads that flag to pick the colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    public class CandLabel:Label
    {
        ThemeLoader _theme = null;
        string _fore = "";
        bool isHover;

        public CandLabel(ThemeLoader theme, string fore)
        {
            _theme = theme;
            _fore = fore;
            this.MouseHover += new EventHandler(OnMouseHover);
            this.MouseLeave += new EventHandler(OnMouseLeave);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rn = this.Bounds;
            // Bounds is in the parent's coordinates, so the origin is reset to draw within the
            // label's own client area.
            rn.X = rn.Y = 0;
            Color backColor;
            // With empty text the background stays normal even on hover, though the font colour
            // still follows the hover flag.
            if (_fore == "")
            {
                backColor = _theme.C_BACK_NM;
            }
            else
                backColor = isHover ? _theme.C_BACK_HL : _theme.C_BACK_NM;
            Color foreColor = isHover ? _theme.C_FONT_HL : _theme.C_FONT_NM;
            BiKeyLable.DrawColor(rn, e.Graphics, backColor);
            using (Brush brush = new SolidBrush(foreColor))
            {
                // Text starts a sixth across and a quarter down, e.g. a 60x40 label draws at
                // (10,10).
                e.Graphics.DrawString(_fore, BiFonts.CandFont, brush,new PointF(rn.X + rn.Width / 6, rn.Y + rn.Height / 4));
            }

            
        }

        void OnMouseHover(object sender, EventArgs e)
        {
            isHover = true;
            // Refresh repaints at once so the new flag shows immediately.
            this.Refresh();
        }
        void OnMouseLeave(object sender, EventArgs e)
        {
            isHover = false;
            this.Refresh();
        }
    }
}
