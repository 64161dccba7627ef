/*
 * Shows a grid of named colour swatches plus a custom colour button and an alpha slider, and
 * writes the chosen colour into the theme's bar or panel background. The constructor builds the
 * colour list, places the button, slider and label to the right of the grid, and creates one
 * ColorLabel per swatch. Clicks on a swatch, a dialog pick, and a slider release all go through
 * the same steps: combine the colour with the slider's alpha, store it on the BAR or PANEL of the
 * proxy's ThemeLoader, clear that part's image field, and refresh the keyboard. proxy and
 * OwnerType must be set for anything to be applied, and Update syncs the slider with the current
 * theme.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    public partial class BiColorBoxControl : UserControl
    {
        /// <summary>
        /// One swatch per entry of cAL, in the same order, so a swatch's index matches its colour's
        /// index.
        /// </summary>
        private ColorLabel[] _arrKeys;
        /// <summary>
        /// Swatch colours: the non-system MyColors entries, then six Color.Empty slots that are
        /// drawn but cannot be picked.
        /// </summary>
        private ArrayList cAL;
        /// <summary>
        /// Names of the non-empty colours only, so this list is six entries shorter than cAL.
        /// </summary>
        private ArrayList cNAL;
        /// <summary>
        /// Holds the last chosen colour without the slider's alpha.
        /// </summary>
        private Color curColor;
        private BiIniOPProxy _proxy;
        /// <summary>
        /// BarPics sends changes to the theme's BAR; any other type sends them to PANEL.
        /// </summary>
        private Type _ownerType;

        public BiColorBoxControl()
        {
            this.InitializeComponent();
            //构建ArrayList存储颜色.颜色全名
            this.cAL = new ArrayList();
            this.cNAL = new ArrayList();
            this.NonSystemColors(cAL, cNAL);
            int wi = 21;
            int hi = 21;
            int rectNb = 6;
            int cALNb = cAL.Count;
            //调整
            Rectangle rect0 = this.colorPicker.Bounds;
            // Swatches are 21 wide, so the button starts at 23 * 6 + 10 = 148, to the right of the
            // six columns.
            rect0.X = (wi + 2) * rectNb + 10;
            rect0.Y = 5;
            this.colorPicker.Bounds = rect0;
            Rectangle rect1 = this.trackBar1.Bounds;
            rect1.X = rect0.X;
            rect1.Y = rect0.Bottom + 20;
            this.trackBar1.Bounds = rect1;
            Rectangle rect2 = this.label1.Bounds;
            rect2.X = rect0.X + 5;
            rect2.Y = rect1.Bottom;
            this.label1.Bounds = rect2;
            //设置背景大小
            this.Width = this.colorPicker.Right + 5;
            // Integer division drops a partial last row, so its height is not counted when one
            // exists.
            int nbRow = cALNb / rectNb;
            this.Height = nbRow * (2 + hi) + 60;
            this.DisplayKnownColors(cALNb, wi, hi, rectNb);
            this.MouseClick += new MouseEventHandler(this.OnMouseClick);
            this.MouseMove += new MouseEventHandler(this.OnMouseMove);
        }

        #region Tools
        /// <summary>
        /// Redraws every swatch border on each move: the swatch under the cursor gets the
        /// highlighted border and all others get the normal one.
        /// </summary>
        void OnMouseMove(object sender, MouseEventArgs arg)
        {
            if (_arrKeys == null)
                return;
            foreach (ColorLabel item in _arrKeys)
            {
                Graphics g = this.CreateGraphics();
                if (item.Bounds.Contains(arg.Location))
                    item.RedrawBorder(g, true);
                else
                    item.RedrawBorder(g, false);
                g.Dispose();
            }
        }

        /// <summary>
        /// Uses the swatch under the click. Empty slots and a missing proxy make the click do
        /// nothing.
        /// </summary>
        void OnMouseClick(object sender, MouseEventArgs arg)
        {
            if (_arrKeys == null)
                return;
            foreach (ColorLabel item in _arrKeys)
            {
                if (item.Bounds.Contains(arg.Location))
                {
                    //摆脱空白
                    if (!item.Color.Equals(Color.Empty) && this._proxy != null)
                    {
                        if (_proxy == null)
                            break;
                        int alpa = this.trackBar1.Value;
                        int alpaValue = AlphaTrackBar.GetAlphaValue(alpa);
                        // FromArgb keeps the swatch's RGB and replaces only its alpha.
                        Color bc = Color.FromArgb(alpaValue, item.Color);
                        this.curColor = item.Color;
                        //更新颜色
                        if (this._ownerType == typeof(BarPics))
                        {
                            BiBar bb = this._proxy.ThemeLoader.BAR;
                            bb.B_BACK_NM = bc;
                            // The bar image is cleared so the plain colour is shown in its place.
                            bb.bar = null;
                        }
                        else
                        {
                            BiPanel pa = this._proxy.ThemeLoader.PANEL;
                            pa.P_BACK_NM = bc;
                            pa.back = null;
                        }
                        // The slider is enabled because the target now has a colour and no image.
                        trackBar1.Enabled = true;
                        this._proxy.Main.RefreshKeyboard();
                    }
                }
            }
        }

        /// <summary>
        /// Null when the parent is not a BiCustomBoxControl.
        /// </summary>
        private BiCustomBoxControl biCustomBoxControl
        {
            get { return this.Parent as BiCustomBoxControl; }
        }

        /// <summary>
        /// Draws every swatch in its current colour on each repaint.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pea)
        {
            base.OnPaint(pea);
            Graphics g = pea.Graphics;
            foreach(ColorLabel item in this._arrKeys)
            {
                item.DrawStyles(g);
            }
        }

        /// <summary>
        /// Looks up each MyColors name as a known colour and keeps it only if it is not a Windows
        /// system colour.
        /// </summary>
        private void NonSystemColors(ArrayList cAL, ArrayList cNAL)
        {
            Array cArray = Enum.GetValues(typeof(MyColors));
            foreach (MyColors item in cArray)
            {
                Color color = Color.FromName(item.ToString());
                if (!color.IsSystemColor)
                {
                    cAL.Add(color);
                    cNAL.Add(color.Name);
                }
            }
            // Six empty slots are added to hold colours placed by UpdateColorBox.
            for (int i = 0; i < 6; i++)
            {
                cAL.Add(Color.Empty);
            }
        }

        /// <summary>
        /// Lays out swatches row by row, six per row, with a 24-pixel pitch. For example, i = 7
        /// gives column 1 and row 1, so its corner is at (25, 25).
        /// </summary>
        private void DisplayKnownColors(int cALNb, int wi, int hi, int rectNb)
        {
            _arrKeys = new ColorLabel[cALNb];
            int arrc = 0;
            int x = 0, y = 0;
            for (int i = 0; i < cALNb; i++)
            {
                x = i % rectNb;
                y = i / rectNb;
                _arrKeys[arrc] = new ColorLabel(1 + x * (3 + wi), 1 + y * (3 + hi),
                    wi, hi, (Color)cAL[i]);
                arrc++;
            }
        }
        #endregion

        #region Properties
        public ColorLabel[] arrKeys
        {
            set { this._arrKeys = value; }
            get { return this._arrKeys; }
        }
        /// <summary>
        /// Opens a colour dialog and, on OK, applies the picked colour in the same way as a swatch
        /// click.
        /// </summary>
        private void colorPicker_Click(object sender, EventArgs e)
        {
            if (_proxy == null)
                return;
            using (Cyotek.Windows.Forms.ColorPickerDialog cd
                = new Cyotek.Windows.Forms.ColorPickerDialog())
            {
                // The dialog starts on the current background colour only when that part shows a
                // colour rather than an image.
                if (this._ownerType == typeof(BarPics) && _proxy.ThemeLoader.BAR.bar == null)
                {
                    cd.Color = _proxy.ThemeLoader.BAR.B_BACK_NM;
                }
                else if (this._ownerType == typeof(PanelPics) && _proxy.ThemeLoader.PANEL.back == null)
                {
                    cd.Color = _proxy.ThemeLoader.PANEL.P_BACK_NM;
                }
                if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Color cc = cd.Color;
                    int alpa = this.trackBar1.Value;
                    int alpaValue = AlphaTrackBar.GetAlphaValue(alpa);
                    Color bc = Color.FromArgb(alpaValue, cc);
                    this.curColor = cc;
                    if (this._ownerType == typeof(BarPics))
                    {
                        BiBar bb = this._proxy.ThemeLoader.BAR;
                        bb.B_BACK_NM = bc;
                        bb.bar = null;
                    }
                    else
                    {
                        BiPanel pa = this._proxy.ThemeLoader.PANEL;
                        pa.P_BACK_NM = bc;
                        pa.back = null;
                    }
                    trackBar1.Enabled = true;
                    this._proxy.Main.RefreshKeyboard();
                }
            }
        }

        /// <summary>
        /// 更新彩色条
        /// </summary>
        /// <param name="color"></param>
        private void UpdateColorBox(Color color)
        {
            // Treats slots 24 to 29 as a queue of recent colours: the first empty slot gets the
            // colour; if none is empty, entries move one place left and slot 29 gets the new
            // colour. For example, with slots holding A to F, adding G leaves B, C, D, E, F, G.
            bool pass = true;
            Graphics g = this.CreateGraphics();
            // Each changed slot is redrawn at once on a new Graphics, without waiting for a
            // repaint.
            for (int i = 24; i < 30; i++)
            {
                if (arrKeys[i].Color.Equals(Color.Empty))
                {
                    arrKeys[i].Color = color;
                    arrKeys[i].DrawStyles(g);
                    pass = false;
                    break;
                }
            }
            if (pass)
            {
                for (int i = 24; i < 29; i++)
                {
                    arrKeys[i].Color = arrKeys[i + 1].Color;
                    arrKeys[i].DrawStyles(g);
                }
                arrKeys[29].Color = color;
                arrKeys[29].DrawStyles(g);
            }
            g.Dispose();
        }

        /// <summary>
        /// Must be set before clicks, dialog picks or slider changes have any effect.
        /// </summary>
        public BiIniOPProxy proxy
        {
            get { return this._proxy; }
            set { this._proxy = value; }
        }

        public Color CurColor
        {
            set { this.curColor = value; }
            get { return this.curColor; }
        }
        public Type OwnerType
        {
            set { this._ownerType = value; }
            get { return this._ownerType; }
        }
        #endregion

        /// <summary>
        /// When the slider is released, applies the new alpha to the current background colour.
        /// Nothing changes while that part shows an image.
        /// </summary>
        private void trackBar1_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._ownerType == typeof(BarPics) && _proxy.ThemeLoader.BAR.bar == null)
            {
                int alpa = trackBar1.Value;
                int alpaValue = AlphaTrackBar.GetAlphaValue(alpa);
                // Only the alpha changes; the stored colour keeps its RGB.
                Color bc = Color.FromArgb(alpaValue, _proxy.ThemeLoader.BAR.B_BACK_NM);
                BiBar bb = this._proxy.ThemeLoader.BAR;
                bb.B_BACK_NM = bc;
                bb.bar = null;
                this._proxy.Main.RefreshKeyboard();
            }
            else if (this._ownerType != typeof(BarPics) && _proxy.ThemeLoader.PANEL.back == null)
            {
                int alpa = trackBar1.Value;
                int alpaValue = AlphaTrackBar.GetAlphaValue(alpa);
                Color bc = Color.FromArgb(alpaValue, _proxy.ThemeLoader.PANEL.P_BACK_NM);
                BiPanel pa = this._proxy.ThemeLoader.PANEL;
                pa.P_BACK_NM = bc;
                pa.back = null;
                this._proxy.Main.RefreshKeyboard();
            }
        }

        private void trackBar1_Enter(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Disables the slider when there is no proxy, theme or owner type. It also disables the
        /// slider and sets it to 10 when the target shows an image. Otherwise it turns the stored
        /// alpha back into a slider position.
        /// </summary>
        public void Update()
        {
            if (proxy == null || proxy.ThemeLoader == null || this.OwnerType == null)
            {
                trackBar1.Enabled = false;
                return;
            }
            if (this.OwnerType == typeof(BarPics))
            {
                if (proxy.ThemeLoader.BAR.bar != null)
                {
                    trackBar1.Enabled = false;
                    trackBar1.Value = 10;
                    return;
                }
                else
                {
                    trackBar1.Enabled = true;
                    // Reads the alpha byte of the stored bar colour so the slider matches the
                    // current transparency.
                    trackBar1.Value = AlphaTrackBar.GetTrackBarValue(proxy.ThemeLoader.BAR.B_BACK_NM.A);
                }
            }
            else
            {
                if (proxy.ThemeLoader.PANEL.back != null)
                {
                    trackBar1.Enabled = false;
                    trackBar1.Value = 10;
                    return;
                }
                else
                {
                    trackBar1.Enabled = true;
                    trackBar1.Value = AlphaTrackBar.GetTrackBarValue(proxy.ThemeLoader.PANEL.P_BACK_NM.A);
                }
            }
        }
    }
}
