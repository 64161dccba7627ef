/*
 * Panel that previews a themed list box from one configuration item. SetList drops the previous
 * cache and labels and reads the item's attributes into style, size, count, order, text and
 * padding fields through RefreshParams. It then lays out one cell rectangle and one ListLabel per
 * entry and returns the panel size the list needs. DrawList paints a cached background onto the
 * caller's Graphics, and the first paint after SetList also attaches the labels as child controls.
 * Theme must be set before either call, because the border and label colours come from it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    public class BiListPanel : Panel
    {
        //List数据
        private BiConfCategoryItem _listItem;
        //列表的属性
        private BiConfAttrList _attrList;
        //列表的背景样式
        private int _backStyle;
        //列表的单元格的样式
        private int _cellStyle;
        //列表的前景样式
        private int _foreStyle;
        //列表单元格的大小
        private Size _cellSize;
        //总共的行数或者列数
        private int _listNum;
        //列表排列方式，横排或者竖排
        private int _listOrder; // 0 表示竖版，1 横版
        //要显示的内容
        private string[] _values;
        /// <summary>
        /// One cell rectangle per list entry in panel coordinates, rebuilt by SetList; labels holds
        /// the matching ListLabel at the same index.
        /// </summary>
        private Rectangle[] rects;
        private ListLabel[] labels;
        private ThemeLoader _theme;
        private bool _noBar;

        private Size cand_size;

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

        public ThemeLoader Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }


        /// <summary>
        /// Entries 0 and 1 give the first cell's left and top offsets. In the size, entries 0 and 2
        /// add to the width and entries 1 and 3 add to the height.
        /// </summary>
        private int[] _padding = new int[4];


        public BiListPanel()
        {
            this.LocationChanged += new EventHandler(BiListPanel_LocationChanged);
            this.BackColor = Color.Transparent;
        }

        void BiListPanel_LocationChanged(object sender, EventArgs e)
        {
        }

        private Bitmap _listImg;

        
        /// <summary>
        /// When a cached image exists it is returned as is, so the labels are added only once per
        /// SetList. Otherwise the back style is drawn over the whole client area with the list
        /// border colour, or black when the theme leaves that colour empty, and every label is
        /// attached. The panel keeps the bitmap until the next SetList disposes it.
        /// </summary>
        private Bitmap GetBitMap()
        {
            if (_listImg != null)
            {
                return _listImg;
            }
            _listImg = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(_listImg);
            //候选区--列表框背景
            Rectangle backRect = this.Bounds;
            backRect.X = backRect.Y = 0;

            Color borderColor = _theme.L_BORD_NM;
            if (borderColor.Equals(Color.Empty))
            {
                borderColor = Color.Black;
            }

            BiKeyLable.DrawForeStyle(backRect, g, _backStyle + "", true, borderColor);
            g.Dispose();
            for (int i = 0; i < rects.Length; i++)
            {
                this.Controls.Add(labels[i]);
            }
            return _listImg;
        }


        public void DrawList(Graphics g)
        {
            // A zero-sized panel is skipped, because a Bitmap can't be created with a zero
            // dimension.
            if (this.Width > 0 && this.Height > 0)
            {
                Image img = GetBitMap();
                // Drawing into Bounds puts the image at the panel's location in the caller's
                // coordinates.
                g.DrawImage(img, this.Bounds, new Rectangle(0, 0, this.Width, this.Height), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Order 0 stacks the cells vertically, and any other value lays them side by side. With
        /// cell 60x30, five entries and padding 2,3,4,5, vertical gives 66x158 (60+2+4, 150+3+5)
        /// and horizontal gives 306x38 (300+2+4, 30+3+5).
        /// </summary>
        private Size computePanelSize()
        {
            Size panelSize;
            panelSize = new Size();
            int panelWidth = 0;
            int panelHeight = 0;
            if (_listOrder == 0)
            {
                panelWidth = _cellSize.Width + _padding[0] + _padding[2];
                panelHeight = _cellSize.Height*_listNum + _padding[1] + _padding[3];
            }
            else
            {
                panelWidth = _cellSize.Width * _listNum + _padding[0] + _padding[2];
                panelHeight = _cellSize.Height + _padding[1] + _padding[3];
            }

            panelSize.Width = panelWidth;
            panelSize.Height = panelHeight;

            return panelSize;
        }


        /// <summary>
        /// 更新List的参数
        /// </summary>
        public Size SetList(BiConfCategoryItem item)
        {
            // The cached image and the old labels are released before rebuilding; disposing a label
            // also removes it.
            if (_listImg != null)
            {
                _listImg.Dispose();
            }
            _listImg = null;
            while (this.Controls.Count > 0)
            {
                this.Controls[0].Dispose();
            }

            _listItem = item;

            _attrList = _listItem.attrList;

            //1.设置候选列表的参数
            Size ret = RefreshParams();


            // Cells start at the left padding and two pixels below the top padding.
            int startX = _padding[0];
            int startY = _padding[1]+2;

            this.rects = new Rectangle[this._listNum];

            // Every cell but the last is one pixel shorter than the cell size. In vertical order
            // the next cell starts right under the previous one, so rows don't overlap: with top
            // padding 3 and cell height 30, cells begin at y 5, 34 and 63, each 29 tall.
            // Horizontal order steps by the full width.
            for (int i = 0; i < this._listNum - 1; i++)
            {
                this.rects[i] = new Rectangle(
                    startX,
                    startY,
                    _cellSize.Width,
                    _cellSize.Height - 1);

                if (_listOrder == 0)
                {
                    startY += _cellSize.Height - 1;
                }
                else
                {
                    startX += _cellSize.Width;
                }
            }

            // The last cell keeps the full height. With a count of zero, this guard leaves both
            // arrays empty.
            if (_listNum > 0)
            {
                this.rects[_listNum - 1] = new Rectangle(
                    startX,
                    startY,
                    _cellSize.Width,
                    _cellSize.Height);
            }


            labels = new ListLabel[_listNum];

            // Every label but the last draws a bottom separator line. VALUES must supply at least
            // LIST_NUM space-separated words, or the indexing throws.
            for (int i = 0; i < _listNum-1; i++)
            {
                labels[i] = new ListLabel(_values[i], _theme, true);
                labels[i].Bounds = this.rects[i];
                
            }
            if (_listNum > 0)
            {
                labels[_listNum - 1] = new ListLabel(_values[_listNum - 1], _theme, false);
                labels[_listNum - 1].Bounds = this.rects[_listNum - 1];
            }
            
            return ret;
        }



        /// <summary>
        /// Each attribute overwrites its field only when its key is present, so absent keys keep
        /// the values from an earlier SetList. A value containing the invalid marker resets the
        /// field: styles and count to 0, cell size and padding to zeros, order to 1 (horizontal),
        /// and the texts to five null entries. Otherwise Convert.ToInt32 parses the text and throws
        /// on non-numeric input. CELL_SIZE needs "width,height" and PADDING needs four
        /// comma-separated numbers.
        /// </summary>
        private Size RefreshParams()
        {
            if (_attrList.ContainsKey("BACK_STYLE"))
            {
                String tmpStr = _attrList["BACK_STYLE"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _backStyle = 0;
                }
                else
                {
                    _backStyle = Convert.ToInt32(tmpStr);
                }
            }

            if (_attrList.ContainsKey("CELL_STYLE"))
            {
                String tmpStr = _attrList["CELL_STYLE"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _cellStyle = 0;
                }
                else
                {
                    _cellStyle = Convert.ToInt32(tmpStr);
                }
            }

            if (_attrList.ContainsKey("FORE_STYLE"))
            {
                String tmpStr = _attrList["FORE_STYLE"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _foreStyle = 0;
                }
                else
                {
                    _foreStyle = Convert.ToInt32(tmpStr);
                }
            }

            if (_attrList.ContainsKey("CELL_SIZE"))
            {
                String tmpStr = _attrList["CELL_SIZE"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _cellSize = new Size(0, 0);
                }
                else
                {
                    String[] tmpStrs = tmpStr.Split(new Char[] { ',' });
                    _cellSize = new Size(
                        Convert.ToInt32(tmpStrs[0]),
                        Convert.ToInt32(tmpStrs[1]));
                }
            }


            if (_attrList.ContainsKey("LIST_NUM"))
            {
                String tmpStr = _attrList["LIST_NUM"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _listNum = 0;
                }
                else
                {
                    _listNum = Convert.ToInt32(tmpStr);
                }
            }


            if (_attrList.ContainsKey("LIST_ORDER"))
            {
                String tmpStr = _attrList["LIST_ORDER"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _listOrder = 1;
                }
                else
                {
                    _listOrder = Convert.ToInt32(tmpStr);
                }
            }

            if (_attrList.ContainsKey("VALUES"))
            {
                String tmpStr = _attrList["VALUES"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _values = new String[5];
                }
                else
                {
                    // The texts are split on single spaces, so two spaces in a row yield an empty
                    // entry.
                    _values = tmpStr.Split(' ');
                }
            }

            if (_attrList.ContainsKey("PADDING"))
            {
                String tmpStr = _attrList["PADDING"].ToRawString();
                if (tmpStr.Contains(BiAttrType.s_strINVALID))
                {
                    _padding[0] = 0;
                    _padding[1] = 0;
                    _padding[2] = 0;
                    _padding[3] = 0;
                }
                else
                {
                    String[] tmpStrs = tmpStr.Split(new Char[] { ',' });
                    this._padding[0] = Convert.ToInt32(tmpStrs[0]);
                    this._padding[1] = Convert.ToInt32(tmpStrs[1]);
                    this._padding[2] = Convert.ToInt32(tmpStrs[2]);
                    this._padding[3] = Convert.ToInt32(tmpStrs[3]);
                }
            }


            return computePanelSize();
        }
    }
}
