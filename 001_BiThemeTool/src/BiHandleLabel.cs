/*
 * Shows one of eight small square handles around the control held by a BiBoundControl. It turns
 * mouse drags and arrow keys on that handle into resize calls on its owner. The handle number,
 * kept in TabIndex, picks both the cursor and the handle's relative place on the control's bounds,
 * so the two static arrays must stay in the same order. Each handle follows the control by
 * listening to its location and size changes. It also keeps focus on a hidden zero-size text box
 * so that arrow keys reach it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    internal class BiHandleLabel : Label
    {
        public static readonly int MIN_SIZE = 10;
        public static readonly int BOX_SIZE = 7;
        protected BiBoundControl _refBoundCtrl;
        private Rectangle _startRect;
        private Point _startPt;

        /// <summary>
        /// Indexed by handle number 0 to 7: top-left, top-middle, top-right, middle-left,
        /// middle-right, bottom-left, bottom-middle, bottom-right. This matches s_ptScales.
        /// </summary>
        public static readonly Cursor[] s_arrArrows = new Cursor[] { Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE, Cursors.SizeWE, Cursors.SizeNESW, Cursors.SizeNS, Cursors.SizeNWSE };
        private TextBox _textbox;
        /// <summary>
        /// Fraction of the control's width and height at which each handle's centre sits.
        /// </summary>
        public static readonly PointF[] s_ptScales = new PointF[] { new PointF(0.0f, 0.0f), new PointF(0.5f, 0.0f), new PointF(1.0f, 0.0f), new PointF(0.0f, 0.5f), new PointF(1.0f, 0.5f), new PointF(0.0f, 1.0f), new PointF(0.5f, 1.0f), new PointF(1.0f, 1.0f) };

        /// <summary>
        /// iIndex must be 0 to 7 or the array lookups throw. Parent must be set before
        /// CreateTextBox, which gives the text box that same parent.
        /// </summary>
        internal BiHandleLabel(int iIndex, BiBoundControl refBoundCtrl)
        {
            _refBoundCtrl = refBoundCtrl;
            TabIndex = iIndex;
            this.Text = TabIndex.ToString();

            FlatStyle = FlatStyle.Flat;
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.White;
            Cursor = s_arrArrows[iIndex];

            MouseDown += handle_MouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            // Moves focus to the hidden text box whenever the pointer enters or leaves, so arrow
            // keys go to textBox_KeyDown.
            this.MouseEnter += (s, e) => _textbox.Focus();
            this.MouseLeave += (s, e) => _textbox.Focus();
 

            refBoundCtrl.refCtrl.LocationChanged += refCtrl_LocationChanged;
            refBoundCtrl.refCtrl.SizeChanged += refCtrl_SizeChanged;
            Visible = false;
            Parent = _refBoundCtrl.refCtrl.Parent;
            this.CreateTextBox();
            ChangeBound();
        }

        void refCtrl_SizeChanged(object sender, EventArgs e)
        {
            ChangeBound();
        }

        void refCtrl_LocationChanged(object sender, EventArgs e)
        {
            ChangeBound();
        }

        /// <summary>
        /// Records the press point in handle coordinates, which OnMouseMove passes on as the drag
        /// origin. Handles are hidden until the button is released.
        /// </summary>
        private void handle_MouseDown(object sender, MouseEventArgs e)
        {
            _startRect = _refBoundCtrl.refCtrl.Bounds;
            _startPt = new Point(e.X, e.Y);
            _refBoundCtrl.ShowHandles(false);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Drags are ignored while the pointer, in screen coordinates, is outside the parent's
            // bounds. The check runs only when the parent has a parent of its own.
            if (this.Parent.Parent != null)
            {
                Rectangle parentRect = this.Parent.Parent.RectangleToScreen(this.Parent.Bounds);
                Point pointer = this.PointToScreen(new Point(e.X, e.Y));
                if (!parentRect.Contains(pointer))
                {
                    return;
                }
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _refBoundCtrl.ControlSizeChanged(this.TabIndex, _startPt, e.Location);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            _refBoundCtrl.ShowHandles(true);
        }

        /// <summary>
        /// Centres the 7x7 box on its scaled point. halfBox is 3. For bounds (10,20,100,40) and
        /// handle 4, the scale is (1,0.5), giving x 10+100-3=107 and y 20+20-3=37.
        /// </summary>
        private void ChangeBound()
        {
            int halfBox = BOX_SIZE / 2;
            Rectangle bound = _refBoundCtrl.refCtrl.Bounds;
            Point topLeft = new Point();
            topLeft.X = bound.X + (int)(s_ptScales[TabIndex].X * bound.Width) - halfBox;
            topLeft.Y = bound.Y + (int)(s_ptScales[TabIndex].Y * bound.Height) - halfBox;

            SetBounds(topLeft.X, topLeft.Y, BOX_SIZE, BOX_SIZE);
        }

        private void CreateTextBox()
        {
            _textbox = new TextBox();
            _textbox.Width = 0;
            _textbox.Height = 0;
            _textbox.TabStop = true;
            _textbox.KeyDown += textBox_KeyDown;
            _textbox.CreateControl();
            _textbox.Parent = this.Parent;
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Left to Keys.Down are consecutive values covering the four arrow keys, so all
            // other keys are dropped.
            if (e.KeyCode < Keys.Left || e.KeyCode > Keys.Down)
            {
                return;
            }
            _refBoundCtrl.ControlSizeChanged(this.TabIndex, e.KeyCode);
        }

    }
}
