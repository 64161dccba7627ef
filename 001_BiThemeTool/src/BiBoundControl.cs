/*
 * Makes a WinForms control movable and resizable at design time by hooking its mouse events and
 * drawing eight handle labels around it. Clicking the control focuses a zero-size hidden text box,
 * so arrow keys and Delete reach this object through the text box's KeyDown. Mouse and keyboard
 * moves and resizes all go through the ControlMove and ControlSizeChanged overloads, which do
 * nothing unless the object is selected. The handles and text box are built once, the first time
 * the handles are shown, and both are placed in the control's parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    /// <summary>
    /// Binds one control to its editing handles and selection state; all handle and movement work
    /// goes through the control held in _refCtrl.
    /// </summary>
    public class BiBoundControl
    {
        //成员、函数
        private const int MIN_SIZE = 10;
        private const int BOX_SIZE = 7;

        /// <summary>
        /// Zero-size focus target added to the control's parent; it receives keystrokes once the
        /// control has been clicked.
        /// </summary>
        private TextBox _textbox;

        /// <summary>
        /// The control being edited; set by Initialize and replaced by the clicked control in
        /// Control_Click.
        /// </summary>
        private Control _refCtrl;

        /// <summary>
        /// Press position in the control's own coordinates, recorded on MouseDown.
        /// </summary>
        private Point _oPointClicked;

        /// <summary>
        /// Eight resize handles, created lazily by InitHandles; the index order matches the handle
        /// numbers used by ControlSizeChanged.
        /// </summary>
        private Label[] _arrHandles;

        /// <summary>
        /// Per-handle enable flags; a handle whose flag is false stays hidden whatever ShowHandles
        /// is asked.
        /// </summary>
        private bool[] _arrEnableFlag;

        /// <summary>
        /// Selection flag set by ShowHandlesAndSelect; every move and resize method returns early
        /// while it is false.
        /// </summary>
        private bool _bSelect;

        /// <summary>
        /// When true, a click moves keyboard focus to the hidden text box.
        /// </summary>
        private bool _bCanMoveByMouse = true;
        private BiIniOPProxy _proxy;
        public BiBoundControl(Control moveControl,BiIniOPProxy proxy)
        {
            // _proxy is still null on entry to the constructor, so the given proxy is always
            // stored.
            if (_proxy == null)
            {
                _proxy = proxy;
            }
            // All eight flags are set to true, so every handle of a control bound here can be
            // shown.
            bool[] enables = new bool[8];
            for (int i = 0; i < enables.Length; i++)
            {
                enables[i] = true;
            }
            Initialize(moveControl,enables);
        }
        public Control refCtrl
        {
            get
            {
                return _refCtrl;
            }
        }
        

        //初始化相关
        private void InitHandles()
        {
            // Creating handles and text box only once keeps repeated ShowHandles calls from adding
            // duplicates.
            if (_arrHandles != null)
            {
                return;
            }
            _arrHandles = new Label[8];

            for (int i = 0; i < 8; i++)
            {
                // Each handle is built with its index and this owner.
                _arrHandles[i] = new BiHandleLabel(i, this);
            }
            // Needs _refCtrl to already have a parent, because CreateTextBox attaches the text box
            // to it.
            CreateTextBox();
        }

        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Left through Keys.Down are the four consecutive arrow-key values; every other
            // key returns here.
            if (e.KeyCode < Keys.Left || e.KeyCode >Keys.Down)
            {
                return;
            }
            
            foreach (Control ctrl in _refCtrl.Parent.Controls)
            {
            }
        }
        private void Control_Click(object sender, EventArgs e)
        {
            if (_bCanMoveByMouse)
            {
                // Focusing the hidden text box routes later key presses to textBox_KeyDown.
                _textbox.Focus();
            }
            _refCtrl = sender as Control;
            // Holding Ctrl keeps the earlier selection; without Ctrl the earlier selection is to
            // be cancelled.
            bool bCancelPrevSelect = (Control.ModifierKeys & Keys.Control) != Keys.Control;
            if (bCancelPrevSelect)
            {
                foreach (Control ctrl in _refCtrl.Parent.Controls)
                {
                }
            }
            ShowHandlesAndSelect(true);
            RenderSelectedHandle();
        }

        private void RenderSelectedHandle()
        {
            List<BiConfCategoryItem> itemList = new List<BiConfCategoryItem>();
            foreach (Control ctrl in _refCtrl.Parent.Controls)
            {
            }
        }
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            // The handles are hidden while the button is held and shown again on MouseUp.
            _oPointClicked = e.Location;
            ShowHandles(false);
        }


        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            ShowHandles(true);
            // Makes the control visible again in case ControlLocality hid it while it was clamped.
            _refCtrl.Visible = true;
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            // Ctrl and Shift both held together with the left button marks a copy-drag.
            bool bCopyPaste = ((Control.ModifierKeys & Keys.Control) == Keys.Control) && ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            if (bCopyPaste && e.Button == MouseButtons.Left)
            {
                foreach (Control ctrl in _refCtrl.Parent.Controls)
                {
                }
            }
            
        }


        private void CreateTextBox()
        {
            _textbox = new TextBox();
            // Forcing handle creation lets the text box take focus even though it has zero size.
            _textbox.CreateControl();
            _textbox.Width = 0;
            _textbox.Height = 0;
            _textbox.TabStop = true;
            _textbox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            _textbox.Parent = _refCtrl.Parent;
        }

        /// <summary>
        /// Pulls the control back inside its parent and hides it whenever a clamp happens; callers
        /// set Visible back to true afterwards. Example: parent width 200, control width 50 at Left
        /// 170 gives 220 &gt; 200, so Left becomes 150.
        /// </summary>
        private void ControlLocality()
        {
            if (_refCtrl.Location.X < 0)
            {
                _refCtrl.Visible = false;
                _refCtrl.Left = 0;
            }
            if (_refCtrl.Location.Y < 0)
            {
                _refCtrl.Visible = false;
                _refCtrl.Top = 0;
            }
            if (_refCtrl.Location.X + _refCtrl.Width > _refCtrl.Parent.Width)
            {
                _refCtrl.Visible = false;
                _refCtrl.Left = _refCtrl.Parent.Width - _refCtrl.Width;
            }
            if (_refCtrl.Location.Y + _refCtrl.Height > _refCtrl.Parent.Height)
            {
                _refCtrl.Visible = false;
                _refCtrl.Top = _refCtrl.Parent.Height - _refCtrl.Height;
            }
        }

        internal void ShowHandles(bool bVisible)
        {
            InitHandles();
            for (int i = 0; i < 8; i++)
            {
                // A handle is visible only when its flag is enabled and bVisible is true.
                bool bHandleVisible = _arrEnableFlag[i] ? bVisible : false;
                _arrHandles[i].Visible = bHandleVisible;
                if (bHandleVisible)
                {
                    // Bringing the handle to the front keeps it drawn over the control it
                    // surrounds.
                    _arrHandles[i].BringToFront();
                }
            }
        }

        public void ShowHandlesAndSelect(bool bVisible)
        {
            ShowHandles(bVisible);
            _bSelect = bVisible;
        }

        private void Initialize(Control moveControl, bool[] arrEnableFlag)
        {
            _arrEnableFlag = arrEnableFlag;
            _refCtrl = moveControl;

            // Only mouse events are hooked here; keys arrive through the text box created later.
            _refCtrl.MouseDown += new MouseEventHandler(Control_MouseDown);
            _refCtrl.MouseUp += new MouseEventHandler(Control_MouseUp);
            _refCtrl.MouseMove += new MouseEventHandler(Control_MouseMove);
            _refCtrl.Click += new EventHandler(Control_Click);
        }

        private void ControlMove(Keys keyCode)
        {
            if (!_bSelect)
            {
                return;
            }
            switch (keyCode)
            {
                case Keys.Left:
                    // Each arrow key nudges the control by one pixel.
                    _refCtrl.Left -= 1;
                    break;
                case Keys.Up:
                    _refCtrl.Top -= 1;
                    break;
                case Keys.Right:
                    _refCtrl.Left += 1;
                    break;
                case Keys.Down:
                    _refCtrl.Top += 1;
                    break;
                case Keys.Delete:
                    for (int i = 0; i < 8;i++)
                    {
                        // The handles are removed through _refCtrl.Parent before the control
                        // itself, because the control's Parent is no longer available once it has
                        // been removed.
                        _refCtrl.Parent.Controls.Remove(_arrHandles[i]);
                    }
                    _refCtrl.Parent.Controls.Remove(_refCtrl);
                    _textbox.Parent.Controls.Remove(_textbox);
                    break;
            }
            // Delete is outside the arrow range, so only the arrow keys clamp and re-show the
            // control.
            if (keyCode >= Keys.Left && keyCode <= Keys.Down)
            {
                ControlLocality();
                _refCtrl.Visible = true;
            }
        }

        private void ControlMove(Point oldPt, Point newPt)
        {
            if (!_bSelect)
            {
                return;
            }
            // Moves by the pointer delta and then clamps to the parent's client area. Example:
            // Left 10 with a drag from x 5 to x -20 gives 10 - 25 = -15, which is clamped to 0.
            int startX = _refCtrl.Left + (newPt.X - oldPt.X);
            int startY = _refCtrl.Top + (newPt.Y - oldPt.Y);
            int width = _refCtrl.Width;
            int height = _refCtrl.Height;

            startX = startX < 0 ? 0 : (startX + width > _refCtrl.Parent.ClientRectangle.Width ? _refCtrl.Parent.ClientRectangle.Width - width : startX);
            startY = startY < 0 ? 0 : (startY + height > _refCtrl.Parent.ClientRectangle.Height ? _refCtrl.Parent.ClientRectangle.Height - height : startY);

            _refCtrl.Left = startX;
            _refCtrl.Top = startY;          

            ControlLocality();
        }

        /// <summary>
        /// Keyboard resize by one pixel. Index 3 acts on the left edge, 4 on the right, 1 on the
        /// top and 6 on the bottom; any other handle index is ignored.
        /// </summary>
        public void ControlSizeChanged(int handleIndex, Keys keyCode)
        {
            if (!_bSelect)
            {
                return;
            }

            switch (keyCode)
            {
                case Keys.Left:
                    if (handleIndex == 3)
                    {
                        // Moving the left edge outward needs both a Left shift and a Width change,
                        // so the right edge stays where it is.
                        refCtrl.Left -= 1;
                        refCtrl.Width += 1;
                    }
                    else if (handleIndex == 4)
                    {
                        refCtrl.Width -= 1;
                    }
                    break;
                case Keys.Up:
                    if (handleIndex == 1)
                    {
                        refCtrl.Top -= 1;
                        refCtrl.Height += 1;
                    }
                    else if (handleIndex == 6)
                    {
                        refCtrl.Height -= 1;
                    }
                    break;
                case Keys.Right:
                    if (handleIndex == 3)
                    {
                        refCtrl.Left += 1;
                        refCtrl.Width -= 1;
                    }
                    else if (handleIndex == 4)
                    {
                        refCtrl.Width += 1;
                    }
                    break;
                case Keys.Down:
                    if (handleIndex == 1)
                    {
                        refCtrl.Top += 1;
                        refCtrl.Height -= 1;
                    }
                    else if (handleIndex == 6)
                    {
                        refCtrl.Height += 1;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pointer resize. Handles 0, 1 and 2 run along the top, 3 and 4 are left and right, and 5,
        /// 6 and 7 run along the bottom. A dragged edge moves by the delta while the opposite edge
        /// stays fixed. Any size at or below MIN_SIZE becomes MIN_SIZE.
        /// </summary>
        public void ControlSizeChanged(int handleIndex, Point oldPt, Point newPt)
        {
            if (!_bSelect)
            {
                return;
            }
            Rectangle rect = refCtrl.Bounds;
            int leftCorner = rect.Left;
            int topCorner = rect.Top;
            int newWidth = rect.Width;
            int newHeight = rect.Height;

            switch (handleIndex)
            {
                case 0:
                    newWidth -= (newPt.X - oldPt.X);
                    newHeight -= (newPt.Y - oldPt.Y);
                    newWidth = newWidth > MIN_SIZE ? newWidth : MIN_SIZE;
                    newHeight = newHeight > MIN_SIZE ? newHeight : MIN_SIZE;
                    // The corner is recomputed from the fixed right and bottom edges. Example:
                    // bounds (20,30,100,80) dragged by (5,-10) give width 95 and height 90, so
                    // Left = 120 - 95 = 25 and Top = 110 - 90 = 20.
                    leftCorner = rect.Right - newWidth;
                    topCorner = rect.Bottom - newHeight;
                    break;
                case 1:
                    newHeight -= (newPt.Y - oldPt.Y);
                    newHeight = newHeight > MIN_SIZE ? newHeight : MIN_SIZE;
                    topCorner = rect.Bottom - newHeight;
                    break;
                case 2:
                    newWidth += (newPt.X - oldPt.X);
                    newHeight -= (newPt.Y - oldPt.Y);
                    newWidth = newWidth > MIN_SIZE ? newWidth : MIN_SIZE;
                    newHeight = newHeight > MIN_SIZE ? newHeight : MIN_SIZE;
                    topCorner = rect.Bottom - newHeight;
                    break;
                case 3:
                    newWidth -= (newPt.X - oldPt.X);
                    newWidth = newWidth > MIN_SIZE ? newWidth : MIN_SIZE;
                    leftCorner = rect.Right - newWidth;
                    break;
                case 4:
                    newWidth += (newPt.X - oldPt.X);
                    newWidth = newWidth > MIN_SIZE ? newWidth : MIN_SIZE;
                    break;
                case 5:
                    newWidth -= (newPt.X - oldPt.X);
                    newHeight += (newPt.Y - oldPt.Y);
                    newWidth = newWidth > MIN_SIZE ? newWidth : MIN_SIZE;
                    newHeight = newHeight > MIN_SIZE ? newHeight : MIN_SIZE;
                    leftCorner = rect.Right - newWidth;
                    break;
                case 6:
                    newHeight = newHeight + (newPt.Y - oldPt.Y);
                    newHeight = newHeight > MIN_SIZE ? newHeight : MIN_SIZE;
                    break;
                case 7:
                    newWidth += (newPt.X - oldPt.X);
                    newHeight += (newPt.Y - oldPt.Y);
                    newWidth = newWidth > MIN_SIZE ? newWidth : MIN_SIZE;
                    newHeight = newHeight > MIN_SIZE ? newHeight : MIN_SIZE;
                    break;
            }
            // The position is clamped at zero, and the size loses what was cut off, so the
            // opposite edge stays where it was.
            newWidth += leftCorner < 0 ? leftCorner : 0;
            newHeight += topCorner < 0 ? topCorner : 0;
            leftCorner = leftCorner < 0 ? 0 : leftCorner;
            topCorner = topCorner < 0 ? 0 : topCorner;
            refCtrl.SetBounds(leftCorner, topCorner, newWidth, newHeight);
        }
    }
}
