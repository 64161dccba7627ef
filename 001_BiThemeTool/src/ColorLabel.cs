/*
 * Label that paints a colour swatch with a border onto a Graphics supplied by the caller, at its
 * own Bounds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace BiThemeTool
{
    public class ColorLabel : Label
    {
        Color _color;
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }
        public ColorLabel()
            : base()
        {
        }
        public ColorLabel(int x, int y, int width, int height, Color color)
            : base()
        {
            this.Width = width;
            this.Height = height;
            this.Location = new Point(x, y);
            _color = color;
        }
        /// <summary>
        /// Bounds is in parent coordinates, so g should draw on the parent's surface. With Bounds
        /// (10,10,20,20), the fill covers (12,12,17,17) inside a gray outline. Color.Empty draws
        /// only the outline.
        /// </summary>
        public void DrawStyles(Graphics g)
        {
            Rectangle rect = Bounds;
            if (!_color.Equals(Color.Empty))
            {
                Rectangle rectChild = new Rectangle(rect.X + 2, Bounds.Y + 2, Width - 3, Height - 3);
                Brush brush = new SolidBrush(_color);
                g.FillRectangle(brush, rectChild);
                brush.Dispose();
            }
            g.DrawRectangle(Pens.Gray, rect);
        }
        /// <summary>
        /// Redraws only the outline, orange when highlighted and gray otherwise, leaving the fill
        /// untouched.
        /// </summary>
        public void RedrawBorder(Graphics g,bool isHightLight)
        {
            Rectangle rect = Bounds;
            g.DrawRectangle(isHightLight ? Pens.Orange : Pens.Gray, rect);
        }
    }
}
