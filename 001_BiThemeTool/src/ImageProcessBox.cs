using System;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// Shows BaseImage at its natural size from the top-left corner, with a selection rectangle
    /// that the user moves by dragging its inside and resizes by dragging an edge or a corner.
    /// The selection stays inside the image. UpdateStretchEvent is raised when a drag ends with a
    /// changed selection; SetSelectRect does not raise it.
    /// </summary>
    public class ImageProcessBox : Control
    {
        private const int GRIP = 4;
        // Smallest selection side, so that a selection never maps to an empty picture.
        private const int MIN = 10;
        private Image _baseImage;
        private Rectangle _selectRect;
        // Sides being dragged: left, top, right, bottom. All four means moving the whole box.
        private bool _dragL, _dragT, _dragR, _dragB;
        private bool _dragging;
        private Point _dragStart;
        private Rectangle _rectAtStart;

        public event Action UpdateStretchEvent;

        public ImageProcessBox()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Image BaseImage
        {
            get { return _baseImage; }
            set { _baseImage = value; Invalidate(); }
        }

        /// <summary>
        /// Lets a drag that starts outside the selection draw a new one from that point.
        /// </summary>
        public bool CanReset { get; set; }

        /// <summary>
        /// Draws the eight resize grips on the selection.
        /// </summary>
        public bool IsDrawOperationDot { get; set; }

        public Rectangle SelectedRectangle
        {
            get { return _selectRect; }
        }

        public void SetSelectRect(int x, int y, int width, int height)
        {
            SetSelectRect(new Rectangle(x, y, width, height));
        }

        public void SetSelectRect(Rectangle r)
        {
            _selectRect = r;
            Invalidate();
        }

        public void SetBaseImg(Bitmap img)
        {
            BaseImage = img;
        }

        private Rectangle ImageBounds
        {
            get
            {
                return _baseImage == null ? ClientRectangle : new Rectangle(Point.Empty, _baseImage.Size);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (_baseImage == null)
            {
                return;
            }
            g.DrawImage(_baseImage, new Rectangle(Point.Empty, _baseImage.Size));
            // The part outside the selection is dimmed.
            using (Region outside = new Region(new Rectangle(Point.Empty, _baseImage.Size)))
            using (Brush dim = new SolidBrush(Color.FromArgb(90, Color.Black)))
            {
                outside.Exclude(_selectRect);
                g.FillRegion(dim, outside);
            }
            using (Pen pen = new Pen(ForeColor))
            {
                g.DrawRectangle(pen, _selectRect.X, _selectRect.Y, _selectRect.Width - 1, _selectRect.Height - 1);
            }
            if (IsDrawOperationDot)
            {
                using (Brush brush = new SolidBrush(ForeColor))
                {
                    foreach (Point p in GripPoints(_selectRect))
                    {
                        g.FillRectangle(brush, p.X - GRIP / 2, p.Y - GRIP / 2, GRIP, GRIP);
                    }
                }
            }
        }

        private static Point[] GripPoints(Rectangle r)
        {
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
            return new Point[] {
                new Point(r.Left, r.Top), new Point(cx, r.Top), new Point(r.Right, r.Top),
                new Point(r.Left, cy), new Point(r.Right, cy),
                new Point(r.Left, r.Bottom), new Point(cx, r.Bottom), new Point(r.Right, r.Bottom) };
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !ImageBounds.Contains(e.Location))
            {
                return;
            }
            Rectangle outer = Rectangle.Inflate(_selectRect, GRIP, GRIP);
            _dragL = _dragT = _dragR = _dragB = false;
            if (outer.Contains(e.Location))
            {
                _dragL = Math.Abs(e.X - _selectRect.Left) <= GRIP;
                _dragR = !_dragL && Math.Abs(e.X - _selectRect.Right) <= GRIP;
                _dragT = Math.Abs(e.Y - _selectRect.Top) <= GRIP;
                _dragB = !_dragT && Math.Abs(e.Y - _selectRect.Bottom) <= GRIP;
                if (!(_dragL || _dragR || _dragT || _dragB))
                {
                    _dragL = _dragT = _dragR = _dragB = true;
                }
            }
            else if (CanReset)
            {
                // A new selection grows from the pressed point by its right and bottom sides.
                Rectangle b = ImageBounds;
                _selectRect = new Rectangle(Math.Min(e.X, b.Right - MIN), Math.Min(e.Y, b.Bottom - MIN), MIN, MIN);
                _dragR = _dragB = true;
            }
            else
            {
                return;
            }
            _dragging = true;
            _dragStart = e.Location;
            _rectAtStart = _selectRect;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_dragging)
            {
                Cursor = CursorAt(e.Location);
                return;
            }
            _selectRect = Dragged(_rectAtStart, e.X - _dragStart.X, e.Y - _dragStart.Y);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_dragging)
            {
                return;
            }
            _dragging = false;
            if (_selectRect != _rectAtStart && UpdateStretchEvent != null)
            {
                UpdateStretchEvent();
            }
        }

        /// <summary>
        /// The start rectangle with the dragged sides moved by (dx, dy), kept inside the image and
        /// at least MIN pixels wide and high.
        /// </summary>
        private Rectangle Dragged(Rectangle r, int dx, int dy)
        {
            Rectangle b = ImageBounds;
            if (_dragL && _dragT && _dragR && _dragB)
            {
                r.X = Math.Max(b.Left, Math.Min(r.X + dx, b.Right - r.Width));
                r.Y = Math.Max(b.Top, Math.Min(r.Y + dy, b.Bottom - r.Height));
                return r;
            }
            int left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
            if (_dragL) left = Math.Max(b.Left, Math.Min(left + dx, right - MIN));
            if (_dragR) right = Math.Min(b.Right, Math.Max(right + dx, left + MIN));
            if (_dragT) top = Math.Max(b.Top, Math.Min(top + dy, bottom - MIN));
            if (_dragB) bottom = Math.Min(b.Bottom, Math.Max(bottom + dy, top + MIN));
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        private Cursor CursorAt(Point p)
        {
            Rectangle r = _selectRect;
            if (!Rectangle.Inflate(r, GRIP, GRIP).Contains(p))
            {
                return Cursors.Default;
            }
            bool l = Math.Abs(p.X - r.Left) <= GRIP, rt = Math.Abs(p.X - r.Right) <= GRIP;
            bool t = Math.Abs(p.Y - r.Top) <= GRIP, bm = Math.Abs(p.Y - r.Bottom) <= GRIP;
            if ((l && t) || (rt && bm)) return Cursors.SizeNWSE;
            if ((rt && t) || (l && bm)) return Cursors.SizeNESW;
            if (l || rt) return Cursors.SizeWE;
            if (t || bm) return Cursors.SizeNS;
            return Cursors.SizeAll;
        }
    }
}
