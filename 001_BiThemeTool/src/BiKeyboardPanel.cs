/*
 * Lays out and paints the keyboard's keys and maps transparency to a slider. InitKeybord runs in a
 * fixed order. It clears the old keys and sizes and places the panel inside its parent. It then
 * builds one BiKeyLable per [KEY] item, positions each from its VIEW_RECT, attaches event handlers
 * and repaints. Painting draws the theme background and then asks the parent container to draw
 * candidates and list. When NoBar is set, the background and keys are pushed down by fractions of
 * Cand_size. AlphaTrackBar converts between alpha 0–255 and a 0–10 slider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    public class BiKeyboardPanel : Panel
    {
        protected BiConfigFileList _confFileList;
        protected Dictionary<string, string> _styleList; 
        protected BiConfMgr _confMgr = new BiConfMgr();
        /// <summary>
        /// 所有按键的属性
        /// </summary>
        private BiKeyLable[] _arrKeys;
        private BiIniOPProxy _proxy;
        private BiKeyboardControl _biKeyboardControl;
        // 样式主题加载器
        private ThemeLoader _themeLoader;


        // 如果候选框和按键栏合并,
        // 那么就是_noBar = ture
        private bool _noBar = false;
        /// <summary>
        /// Used only when _noBar is true, to offset the background and the keys.
        /// </summary>
        private Size cand_size;

        public BiKeyboardPanel()
        {
            // User painting in WM_PAINT with double buffering, so the background and candidates
            // are composed off-screen before being shown.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            this.Paint += new PaintEventHandler(BiKeyboardPanel_Paint);
            this.MouseMove += new MouseEventHandler(BiKeyboardPanel_MouseMove);
            this.MouseDown += new MouseEventHandler(Test);
        }

        /// <summary>
        /// 测试用.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Test(object sender, MouseEventArgs e)
        {
        }

        void BiKeyboardPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // The array is null before InitKeybord and after Clean.
            if (_arrKeys == null)
            {
                return;
            }
            // Every key whose bounds contain the pointer is shown, so overlapping keys are all
            // shown.
            foreach (BiKeyLable key in _arrKeys)
            {
                if (key.Bounds.Contains(e.Location))
                {
                    key.Show();
                }
            }
        }

        private void BiKeyboardPanel_Paint(object sender, PaintEventArgs e)
        {
            // Clean nulls _proxy, so a cleaned panel paints no background or candidates until
            // InitKeybord runs again.
            if (_proxy == null)
            {
                return;
            }
            if (_biKeyboardControl == null || _arrKeys == null)
            {
                return;
            }
			
			DrawStyles(e.Graphics);
			
            keyBoardCantainer.DrawCandAndList(e.Graphics, this);
        }
        private void DrawStyles(Graphics g)
        {
            Bitmap bitMap = new Bitmap(this.Width, this.Height);
            Graphics graphics = Graphics.FromImage(bitMap);
            Rectangle r = this.Bounds;
            r.X = 0;
            // With a candidate height of 40, the background starts at Y 20 and loses 20 of height,
            // so its bottom edge stays at the panel's bottom.
            if (_noBar)
            {
                r.Y = (int)(cand_size.Height * 0.5);
                r.Height -= r.Y;
            }
            else
            {
                r.Y = 0;                
            }
            BiKeyLable.DrawPanelBackImg(g, r, _themeLoader);
            g.DrawImage(bitMap, r);
            graphics.Dispose();
            bitMap.Dispose();
        }

        public void UpdateStyle(List<BiCssStyle> lstStyles)
        {
            if (_styleList == null)
            {
                _styleList = new Dictionary<string, string>();
            }
            _styleList.Clear();
            // Key "-1" maps to the default style. Each style then adds its name with the first
            // five characters dropped, as both key and value. A repeated name makes Dictionary.Add
            // throw, and a name shorter than five characters makes Substring throw.
            _styleList.Add((-1).ToString(), BiAttrStyle.s_strDefStyle);
            foreach (BiCssStyle style in lstStyles)
            {
                string sKey = style.styleName.Substring(5);
                _styleList.Add(sKey, sKey);
            }
        }
		

        /// <summary>
        /// 初始化键盘,
        /// 将按键的样式读取进来,并根据样式设置窗口和其子窗口
        /// </summary>
        /// <param name="proxy"></param>
        /// <param name="refFileItem"></param>
        public void InitKeybord(BiIniOPProxy proxy, Size size,BiConfFileItem refFileItem, BiKeyboardControl biKeyboardControl, ThemeLoader loader)
        {
            _themeLoader = loader;
            // Old labels are disposed before new ones are built. SetKeyboardSize reads Parent, so
            // the panel must already be in a container.
            Clean();
            SetKeyboardSize(size);
            this._proxy = proxy;
            _biKeyboardControl = biKeyboardControl;
            List<BiConfCategoryItem> listKeys = refFileItem.GetCatItemList("KEY");

            _arrKeys = new BiKeyLable[listKeys.Count];
            int iIndex = 0;
            foreach (BiConfCategoryItem key in listKeys)
            {
                // [KEY] 中display的内容是key类型所对应的key名称
                _arrKeys[iIndex] = new BiKeyLable(this, key, _biKeyboardControl);
                iIndex ++;
            }
            // Labels get their bounds before their event handlers are attached.
            RelpaceControls();
            foreach (BiKeyLable key in _arrKeys)
            {
                key.InitEventHandlers();
            }
            this.Refresh();
        }
        public void RefreshKey(int iIndex)
        {
            // A null array or an index at or past the end is ignored.
            if (_arrKeys == null || iIndex >= _arrKeys.Length)
            {
                return;
            }
            _arrKeys[iIndex].Refresh();
        }
        public void Clean()
        {
            // With no keys this returns early, so _proxy is left as it was.
            if (_arrKeys == null)
            {
                return;
            }
            _proxy = null;
            this.Controls.Clear();
            foreach (BiKeyLable key in _arrKeys)
            {
                key.Dispose();
            }
            _arrKeys = null;
            this.Refresh();
        }
        public BiIniOPProxy proxy
        {
            get { return _proxy; }
        }
        
        /// <summary>
        /// 根据包容自身的键盘容器的大小,计算出
        /// 自身显示区域的位置和大小
        /// </summary>
        /// <param name="size"></param>
        public void SetKeyboardSize(Size size)
        {
            Rectangle rect = new Rectangle();
            // 获得自身所在的容器的大小
            rect.Size = this.Parent.Bounds.Size;
            // 计算自身的位置
            Point drawpoint = new Point();
            // Parent width 500 and key width 400 give space 100 and X 50. A width of 600 widens
            // the parent to 600 and puts X at 0. Parent height 300 and key height 200 give Y 90,
            // leaving 10 pixels below.
            int space = rect.Width - size.Width;
            // 要显示在容器的下方, X值居中对齐
            if (space >= 0)
            {
                drawpoint.X = rect.X + space / 2;
            }
            else
            {
                // 同时把容器设置成和自身大小一致
                this.Parent.Width = size.Width;

                drawpoint.X = rect.X;
            }
            int spaceheight = rect.Height - size.Height-10;
            drawpoint.Y = rect.Y + spaceheight;
            this.Location = drawpoint;
            // 设置大小
            this.Size = size;
        }
        private void RelpaceControls()
        {
            for (int i = 0; i < _arrKeys.Length; i++)
            {
                // The hard cast throws if Tag holds another type. Keys whose Tag is null keep
                // their default bounds.
                BiConfCategoryItem item = (BiConfCategoryItem)_arrKeys[i].Tag;
                if (item != null)
                {
                    Rectangle r = ((BiAttrRect)item.attrList["VIEW_RECT"]).ToRect();
                    // Tab order follows the order of the [KEY] items.
                    _arrKeys[i].TabIndex = i;

                    // 当候选框和按键面板合并的时候,
                    //所有的按键的坐标向下移动1.5倍候选框的高度
                    if (NoBar)
                    {
                        // With a candidate height of 40, keys move down 60 pixels. That is 40
                        // below the background's top edge, which DrawStyles puts at 20.
                        r.Y += (int)(cand_size.Height * 1.5);
                    }

                    _arrKeys[i].Bounds = r;
                    _arrKeys[i].BringToFront();
                }
            }
        }
        private BiKeyBoardCantainer keyBoardCantainer
        {
            get
            {
                return Parent as BiKeyBoardCantainer;
            }
        }
        public bool NoBar
        {
            get { return _noBar; }
            set { _noBar = value; }
        }
        public Size Cand_size
        {
            get { return cand_size; }
            set { cand_size = value; }
        }
    }

    /// <summary>
    /// 透明度和轨道栏的值得对应关系
    /// </summary>
    class AlphaTrackBar
    {
        /// <summary>
        /// Integer division maps 0–255 onto 0–10: alpha 128 gives 1280/255 = 5. Alpha outside 0–255
        /// gives 10.
        /// </summary>
        public static int GetTrackBarValue(int alpha)
        {
            int iTrackBarValue = 10;
            if (alpha >= 0 && alpha <= 255)
            {
                iTrackBarValue = alpha * 10 / 255;
            }
            return iTrackBarValue;
        }

        /// <summary>
        /// This is the inverse of GetTrackBarValue: 5 gives 1275/10 + 1 = 128, which round-trips
        /// with 128 → 5. Zero gives 0, and negatives or 10 and above give 255.
        /// </summary>
        public static int GetAlphaValue(int trackBarValue)
        {
            if (trackBarValue < 0 || trackBarValue >= 10)
            {
                return 255;
            }

            if (trackBarValue >= 1 && trackBarValue <= 9)
            {
                return 255 * trackBarValue / 10 + 1;
            }

            if (trackBarValue == 0)
            {
                return 0;
            }
            return 255;
        }
    }
}
