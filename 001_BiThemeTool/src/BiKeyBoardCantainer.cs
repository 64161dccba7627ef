/*
 * Lays out a keyboard preview panel together with a candidate panel, a list panel and an optional
 * top bar, using sizes and positions read from a theme configuration item. InitKeyboard is the
 * entry point. It rebuilds the child controls and sizes the container from its BiKeyboardControl.
 * It then picks one of two layouts, depending on whether the theme has a bar image or a bar
 * background colour. With a bar, the candidate panel is placed in the bar panel. Without one, it
 * goes into the keyboard panel, and the keyboard area grows by one and a half candidate heights.
 * The position methods rerun on every size change and return early until InitKeyboard has set the
 * theme and the panel parents.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;


namespace BiThemeTool
{
    public class BiKeyBoardCantainer:Panel
    {
        ThemeLoader _themeLoader;
        protected BiIniOPProxy _refOpProxy;
        protected BiConfFileItem _refFileItem;

        private Size _panelRect;
        /// <summary>
        /// Width and height of the CAND VIEW_RECT. InitBar scales the bar to this height, and the
        /// no-bar layout offsets by 1.5 times it.
        /// </summary>
        private Size _candRect;
        public BiConfFileItem refFileItem
        {
            get { return _refFileItem; }
        }

        private BiBarPanel _barPan = new BiBarPanel();
        private BiKeyboardPanel _keyPan = new BiKeyboardPanel();
        private BiListPanel _listPan = new BiListPanel();
        private BiCandPanel _candPan = new BiCandPanel();
        private int _listType = 0;//0 = USER, 1 = INPUTBOX, 2 = SEL_LEFT, 3 = SEL_RIGHT;
        private int _candType = 0; //0 =UER, 1 = INPUTBOX, 2=SEL_LEFT, 3 = SEL_RIGHT, 4 = TOP_BAR

        private BiKeyboardControl _biKeyboardControl;

        private bool _noBar;
        public BiKeyboardPanel keyPan
        {
            get { return _keyPan; }
        }
        public BiBarPanel BarPan
        {
            get { return _barPan; }
            set { _barPan = value; }
        }
        public BiKeyboardPanel KeyPan
        {
            get { return _keyPan; }
            set { _keyPan = value; }
        }
        public BiListPanel ListPan
        {
            get { return _listPan; }
            set { _listPan = value; }
        }
        public BiCandPanel CandPan
        {
            get { return _candPan; }
            set { _candPan = value; }
        }

        /// <summary>
        /// Until InitKeyboard runs, the handler below only resizes the keyboard: the bar position
        /// returns because there is no theme, and the list and candidate positions return because
        /// those panels have no parent yet.
        /// </summary>
        public BiKeyBoardCantainer()
        {
            _keyPan.Location = new Point(0, 0);
            _keyPan.Size = this.Size;
            _keyPan.Show();
            this.Controls.Add(_keyPan);
            this.Controls.Add(_barPan);
            this.SizeChanged += (s, e) =>
                                    {
                                        _keyPan.SetKeyboardSize(_keyPan.Size);
                                        SetBarPosition();
                                        SetCandPosition();
                                        SetLisPosition();
                                    };
        }

        private void Test(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MessageBox.Show("XX: " + e.ToString());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws only the panels whose Parent is p, so each host control paints the sub-panel it
        /// owns. Call only after InitKeyboard, because it reads _refOpProxy.
        /// </summary>
        public void DrawCandAndList(Graphics g, Control p)
        {
            if(_listPan.Parent == p)
                _listPan.DrawList(g);
            if(_candPan.Parent == p)
                _candPan.DrawCand(g, _refOpProxy.ShowCandLabel);
        }

        public void DrawCand(Graphics g, Control p)
        {
            if (_candPan.Parent == p)
                _candPan.DrawCand(g, _refOpProxy.ShowCandLabel);
        }

        public void DrawList(Graphics g, Control p)
        {
            if (_listPan.Parent == p)
                _listPan.DrawList(g);
        }

        /// <summary>
        /// Needs _themeLoader. It removes every child, then re-adds the keyboard panel and, when
        /// the theme has a bar, the bar panel. InitList and InitCand give the list and candidate
        /// panels their parents afterwards.
        /// </summary>
        private void ClearGra()
        {
            Controls.Clear();

            _keyPan.Location = new Point(0, 0);
            _keyPan.Size = this.Size;
            _keyPan.Show();
            this.Controls.Add(_keyPan);

            BiBar bar = _themeLoader.BAR;
            if (bar.bar != null || bar.B_BACK_NM != Color.Empty)
            {
                this.Controls.Add(_barPan);
            }
        }


        public void InitKeyboard(BiIniOPProxy proxy, BiConfFileItem refFileItem, BiKeyboardControl biKeyboardControl)
        {
            // Must be set before ClearGra, which reads the bar from it.
            this._themeLoader = proxy.ThemeLoader;
            ClearGra();

            ResetSize(biKeyboardControl);

            _refFileItem = refFileItem;
            _biKeyboardControl = biKeyboardControl;
            _refOpProxy = proxy;
            
            //获取候选窗口的大小
            BiConfCategoryItem candCategory = _refFileItem.categoryList["CAND"];
            _candPan.Tag = candCategory;
            BiAttrRect bia = candCategory.attrList["VIEW_RECT"] as BiAttrRect;
            Rectangle candRect =  bia.ToRect();

            _candRect = new Size();
            _candRect.Width = candRect.Width;
            _candRect.Height = candRect.Height;

            //keyboard size
            Size panelSize = new Size();

            // PANEL SIZE is stored as a point whose X is the width and Y is the height.
            BiAttrPoint biapoint = (BiAttrPoint)this._refFileItem.categoryList["PANEL"].attrList["SIZE"];
            panelSize.Width = biapoint.ToPoint().X;
            panelSize.Height = biapoint.ToPoint().Y + _candRect.Height;

            BiBar bar = _themeLoader.BAR;
           
            // With a bar, the keyboard keeps the configured height, and the candidate panel will
            // sit inside the bar panel.
            if (bar.bar != null || bar.B_BACK_NM!= Color.Empty)
            {
                //有bar
                _noBar = false;
                panelSize.Height = biapoint.ToPoint().Y;
                _panelRect = panelSize;
                this.KeyPan.NoBar = false;
                this.ListPan.NoBar = false;
                this.CandPan.NoBar = false;
                keyPan.InitKeybord(_refOpProxy, panelSize, _refFileItem, _biKeyboardControl, _themeLoader);
                this.Tag = _refFileItem;

                SetBarPosition();
                InitBar();

                InitList(_refFileItem);
                InitCand(_refFileItem, _barPan);
            }
            else
            { 
                //without bar
                _noBar = true;
                // Leaves room for the candidate strip inside the keyboard area. With size
                // (400,300) and candidate height 40, the height becomes 300+60=360.
                panelSize.Height = biapoint.ToPoint().Y + (int)(_candRect.Height * 1.5);
                _panelRect = panelSize;
               
                // The no-bar branch calls SetCand here with the theme's file item, and InitCand
                // later calls it again with the keyboard control's candidate item.
                _candPan.SetCand(this._candRect, this._refFileItem);

                this.keyPan.Cand_size = _candRect;
                this.KeyPan.NoBar = true;
                this.ListPan.NoBar = true;
                this.CandPan.NoBar = true;
                this.ListPan.Cand_size = _candRect;
                keyPan.InitKeybord(_refOpProxy, panelSize, _refFileItem, _biKeyboardControl, _themeLoader);
                this.Tag = _refFileItem;

                InitList(_refFileItem);
                InitCand(_refFileItem, _keyPan);
            }  
        }

        #region BAR
        //初始化Bar Panel
        private void InitBar()
        {
            // Runs only when a bar image exists. Otherwise only _barPan.Init is called.
            if (_themeLoader.BAR.bar != null)
            {
                if (_themeLoader.BAR.B_PADDING == null)
                {
                    // Missing padding is treated as all zeros. Index 0 is left, 1 is top, 2 is
                    // right and 3 is bottom.
                    _themeLoader.BAR.B_PADDING = new int[4];
                }
                int imgW = _themeLoader.BAR.bar.Width;
                int imgH = _themeLoader.BAR.bar.Height;
                int l = _themeLoader.BAR.B_PADDING[0];
                int r = _themeLoader.BAR.B_PADDING[2];
                int b = _themeLoader.BAR.B_PADDING[3];
                // Takes a part sized width minus left and right padding by height minus bottom
                // padding, passing the left padding as the last-but-one argument.
                Image partImg1 = BiUtil.GetPart(_themeLoader.BAR.bar, 0, 0, imgW - l - r, imgH - b, l, 0);

                int top = _themeLoader.BAR.B_PADDING[1];
                int srcHWithoutTop = partImg1.Height - top;
                if (srcHWithoutTop > 0)
                {
                    // Scales so that the part without its top padding matches the candidate
                    // height, multiplying before dividing to keep integer precision. A 200x60 part
                    // with top 20 and candidate height 20 gives a factor of 20/40 and a size of
                    // 100x30.
                    int dstH = partImg1.Height * _candRect.Height / srcHWithoutTop;
                    int dstW = partImg1.Width * _candRect.Height / srcHWithoutTop;
                    // Sizes of zero or above 5000 are rejected with an error message, and the
                    // method returns before _barPan.Init runs.
                    if (dstH > 5000 || dstW > 5000 || dstH == 0 || dstW == 0)
                    {
                        partImg1.Dispose();
                        this.ShowPADDINGErr();
                        return;
                    }
                    _themeLoader.BAR.bar_n = BackEdit.ImgResize(partImg1, new Size(dstW, dstH));

                    //调整Bar No.1 的区域
                    Rectangle barInnerR = _themeLoader.BAR.B_INNER;
                    // Coordinates outside the part are reset to 0 before scaling.
                    if (barInnerR.X < 0 || barInnerR.X > partImg1.Width)
                    {
                        barInnerR.X = 0;
                    }
                    if (barInnerR.Y < 0 || barInnerR.Y > partImg1.Height)
                    {
                        barInnerR.Y = 0;
                    }
                    if (barInnerR.Width < 0)//-1:全部
                    {
                        barInnerR.Width = partImg1.Width - barInnerR.X;
                    }
                    if (barInnerR.Height < 0)//-1:全部
                    {
                        barInnerR.Height = partImg1.Height - barInnerR.Y;
                    }
                    // A width of 0 leaves B_INNER_n unchanged.
                    if (barInnerR.Width != 0)
                    {
                        int barInnerY = barInnerR.Y * _candRect.Height / srcHWithoutTop;
                        int barInnerH = barInnerR.Height * _candRect.Height / srcHWithoutTop;
                        // A positive source height that scales down to 0 is kept at 1 pixel, so a
                        // 1-pixel inner band with factor 20/40 stays visible.
                        if (barInnerH == 0 && barInnerR.Height > 0)
                        {
                            barInnerH = 1;
                        }
                        int barInnerX = barInnerR.X * _candRect.Height / srcHWithoutTop;
                        int barInnerW = barInnerR.Width * _candRect.Height / srcHWithoutTop;
                        if (barInnerW == 0 && barInnerR.Width > 0)
                        {
                            barInnerW = 1;
                        }
                        _themeLoader.BAR.B_INNER_n = new Rectangle(barInnerX, barInnerY, barInnerW, barInnerH);
                    }
                }
                else
                {
                    partImg1.Dispose();
                    this.ShowPADDINGErr();
                    return;
                }               
                partImg1.Dispose();
            }


            _barPan.Init(_themeLoader, this._candRect);
        }

        private void ShowPADDINGErr()
        {
            MessageBox.Show("PADDING值错误。");
        }
        #endregion

        private void ResetSize(BiKeyboardControl control)
        {
            // Leaves a 5-pixel margin inside the keyboard control's bounds.
            this.Width = control.Bounds.Width  - 5;
            this.Height = control.Bounds.Height - 5;
        }

        private void InitList(BiConfFileItem item)
        {
            this._listPan.Theme = this._themeLoader;
            // Without a LIST category, the list panel gets no parent, so SetLisPosition and the
            // draw calls skip it.
            if (!item.categoryList.ContainsKey("LIST"))
            {
                return;
            }
            BiConfCategoryItem listCategory = item.categoryList["LIST"];
            Size listSize = this._listPan.SetList(listCategory);
            // The list category is kept on the keyboard panel's Tag, and SetLisPosition reads the
            // POS value back from it.
            _keyPan.Tag = listCategory;

            this._listType = 0;
            BiAttrType typeValue = listCategory.attrList["TYPE"];//0 = USER, 1 = INPUTBOX, 2 = SEL_LEFT, 3 = SEL_RIGHT
            // A TYPE value holding the invalid marker counts as 0. Any other value must parse as
            // an integer or this throws.
            if (!typeValue.ToRawString().Contains(BiAttrType.s_strINVALID))
            {
                this._listType = int.Parse(typeValue.ToRawString());
            }
 
            this._listPan.Size = listSize;
            // Types 0 and 1 are placed inside the keyboard panel. Types 2 and 3 are placed on the
            // container, so they can sit outside the keyboard.
            if (this._listType < 2)
            {
                this._listPan.Parent = this._keyPan;
            }
            else
            {
                this._listPan.Parent = this;
            }
            SetLisPosition();
            _listPan.BackColor = Color.Transparent;
            _listPan.Refresh();
            
        }

        private void InitCand(BiConfFileItem item, Control parent)
        {
            // The container's Parent must be a BiKeyboardControl. When it has no candidate item,
            // the candidate panel is left as it is and not positioned.
            BiKeyboardControl bc = this.Parent as BiKeyboardControl;

            this._candPan.Theme = this._themeLoader;
            if (bc.candFileItem == null)
            {
                return;
            }
            
            BiConfCategoryItem candCategory = item.categoryList["CAND"];
            _candPan.Tag = candCategory;
            BiAttrRect bia = candCategory.attrList["VIEW_RECT"] as BiAttrRect;
            Rectangle candRect =  bia.ToRect();
            this._candRect = new Size();
            this._candRect.Width = candRect.Width;
            this._candRect.Height = candRect.Height;
            // Recomputes _candRect from the item passed in. The panel contents come from the
            // keyboard control's candidate item.
            this._candPan.SetCand(candRect.Size,bc.candFileItem);

            this._candType = 0;
            BiAttrType candSelValue = candCategory.attrList["TYPE"];//0 =UER, 1 = INPUTBOX, 2=SEL_LEFT, 3 = SEL_RIGHT, 4 = TOP_BAR
            if (!candSelValue.ToRawString().Contains(BiAttrType.s_strINVALID))
            {
                this._candType = int.Parse(candSelValue.ToRawString());
            }

            this._candPan.Parent = parent;
            
            _candPan.BackColor = Color.Transparent;
            SetCandPosition();
            _candPan.Refresh();
        }

        private void SetBarPosition()
        {
            if(_themeLoader == null)
            {
                return;
            }
            // The bar is 200 pixels high and candidate-wide, placed right above the keyboard
            // panel. With the keyboard top at 0, its top is -200.
            this._barPan.Bounds = new Rectangle(new Point(_keyPan.Left, _keyPan.Top - 200), new Size(this._candRect.Width, 200));
        }

        private void SetLisPosition()
        {
            if (this._listPan.Parent == null)
                return;
            BiConfCategoryItem listCategory = this._keyPan.Tag as BiConfCategoryItem;
            BiAttrPoint biaPoint = listCategory.attrList["POS"] as BiAttrPoint;

            Point lisPos = biaPoint.ToPoint();
            Size lisSize = _listPan.Size;

            // Types 2 and 3 stack the list above the keyboard, and also above the candidate panel
            // when the candidate type is 2 or 4. With the keyboard top at 0, a candidate panel 60
            // high and a list 30 high, y is -90.
            if (this._listType >= 2)
            {
                lisPos.X = _keyPan.Left;
                lisPos.Y = _keyPan.Top;
                if(this._candPan.Parent != null)
                {
                    if (_candType == 2 | _candType == 4)
                    {//左SEL, LB候选框在输入框上面
                        lisPos.Y -= _candPan.Height;
                    }
                }

                lisPos.Y -= lisSize.Height;//所以要放列表 
            }
            // Shifts the list down by the same 1.5 candidate heights that the no-bar layout adds
            // to the keyboard area. In the example above, with candidate height 40, -90 becomes
            // -30.
            if (_noBar)
            {
                lisPos.Y = lisPos.Y + (int)(_candRect.Height * 1.5);
            }
            this._listPan.Bounds = new Rectangle(lisPos, lisSize);
        }

        private void SetCandPosition()
        {
            if (this._candPan.Parent == null)
                return;
            BiConfCategoryItem candCategory = this._candPan.Tag as BiConfCategoryItem;
            BiAttrRect bia = candCategory.attrList["VIEW_RECT"] as BiAttrRect;
            Rectangle candRect = bia.ToRect();
            // The panel is made 1.5 times the configured height, matching the extra room the
            // layouts reserve. Other candidate types use VIEW_RECT's position unchanged.
            candRect.Height = (int)(candRect.Height * 1.5);
            if (this._candType == 2 || this._candType == 4)
            {
                candRect.X = _keyPan.Left - candRect.X;

                // Inside the bar, the panel is placed at its bottom edge. A 200-high bar with
                // candidate height 40 gives Y 140 and height 60.
                if (this._candPan.Parent == this._barPan)
                {
                    candRect.X = 0;
                    candRect.Y = _barPan.Height - (int)(_candRect.Height * 1.5);
                }
                else
                {
                    candRect.X = candRect.Y = 0;
                }
            }
            _candPan.BackColor = Color.Transparent;
            this._candPan.Bounds = candRect;
        }


        

    }
}
