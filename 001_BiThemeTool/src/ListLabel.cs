/*
 * Label that paints one list entry itself, using the theme's list background and font colours. It
 * switches to the highlight pair while the mouse rests over it and back again on leave. The text
 * starts at a third of the width and a quarter of the height, for example at (30, 7) in a 90x30
 * label. When drawBorder is set, a 3-pixel line in the list border colour runs along the bottom
 * edge, inset 5 pixels at each end.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    public class ListLabel : Label
    {
        private string _fore;
        private ThemeLoader _theme;
        private bool _drawBorder;
        private bool isHover = false;
        public ListLabel(string fore, ThemeLoader theme, bool drawBorder)
        {
            _fore = fore;
            _theme = theme;
            _drawBorder = drawBorder;

            this.MouseHover += new EventHandler(OnMouseHover);
            this.MouseLeave += new EventHandler(OnMouseLeave);
        }

        protected override void  OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = this.Bounds;
            r.X = r.Y = 0;

            Color backColor = isHover ? _theme.L_BACK_HL : _theme.L_BACK_NM;
            Color foreColor = isHover ? _theme.L_FONT_HL : _theme.L_FONT_NM;

            //列表的前景是空色时会绘制颜色，所以强制把前景色设置为黑色
            if (foreColor.Equals(Color.Empty))
            {
                foreColor = Color.Black;
            }

            BiKeyLable.DrawColor(r, e.Graphics, backColor);
            using (Brush brush = new SolidBrush(foreColor))
            {
                e.Graphics.DrawString(_fore, BiFonts.ListFont, brush, new PointF(r.X+r.Width/3, r.Y+r.Height/4));
            }

            if (_drawBorder)
            {
                Color borderColor = _theme.L_BORD_NM;

                if (borderColor.Equals(Color.Empty))
                {
                    borderColor = Color.Black;
                }

                Pen borderPen = new Pen(borderColor, 3.0f);
                float x1 = r.Left+5;
                float y1 = r.Bottom;
                float x2 = r.Right - 5;
                float y2 = r.Bottom;
                e.Graphics.DrawLine(borderPen, x1, y1, x2, y2);
                borderPen.Dispose();
                
            }
        }

        /// <summary>
        /// MouseHover fires only after the pointer rests on the label, and Refresh repaints at once
        /// so the highlight shows immediately.
        /// </summary>
        void OnMouseHover(object sender, EventArgs e)
        {
            isHover = true;
            this.Refresh();
        }

        void OnMouseLeave(object sender, EventArgs e)
        {
            isHover = false;
            this.Refresh();
        }
    }
}
