/*
 * Builds a preview of a candidate bar from a parsed theme file. SetCand runs first: it clears the
 * cached image and child controls, sizes the panel, lays out one rectangle per ICON category
 * relative to nine anchor points, and then creates the sample input and candidate labels. DrawCand
 * then either adds those labels as child controls or paints the cached candidate bitmap into the
 * caller's Graphics. The bitmap is built lazily from _arrRects and _arrStyles and stays cached
 * until the next SetCand, so SetCand must be called before any drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    public class BiCandPanel : Panel
    {
        /// <summary>
        /// Theme file whose categories supply the ICON rectangles and the CAND styles; set by
        /// SetCand.
        /// </summary>
        BiConfFileItem _item;
        /// <summary>
        /// ICON categories collected by RefreshIcons; _arrRects and _arrStyles are indexed in
        /// parallel with this list.
        /// </summary>
        List<BiConfCategoryItem> _iconItems = null;
        /// <summary>
        /// Nine reference points in a 3x3 grid over the candidate area: corners, edge midpoints and
        /// centre, in row order. ANCHOR_TYPE picks one of them, counting from 1.
        /// </summary>
        Point[] _anchors;
        Rectangle[] _arrRects;
        /// <summary>
        /// For each icon, Key is its back style and Value is its fore style. Entries skipped for
        /// PERSIST keep the default (0,0).
        /// </summary>
        KeyValuePair<int, int>[] _arrStyles;
        int _backStyle;
        int _foreStyle;
        CandLabel[] _labels;
        InputLabel _input;
        /// <summary>
        /// Size of the candidate strip. The whole panel is 1.5 times its height, leaving room for
        /// the input row above it.
        /// </summary>
        public Size cand_size;
        public Size input_size;
        bool _noBar = false;
        /// <summary>
        /// Stays true in this class, so the CAND back style is not painted across the whole panel.
        /// </summary>
        bool _belongToPanel = true;
        public bool NoBar
        {
            get
            {
                return _noBar;
            }
            set
            {
                _noBar = value;
            }
        }
        ThemeLoader _theme;
        public ThemeLoader Theme
        {
            get
            {
                return _theme;
            }
            set
            {
                _theme = value;
            }
        }


        public BiCandPanel()
            : base()
        {
            BackColor = Color.Transparent;
        }
        /// <summary>
        /// When showCandLabel is true, only the live label controls are shown and nothing is
        /// painted. For example, with Bounds.Y=100, a panel height of 90 and cand_size.Height=60,
        /// the top 60 rows of the bitmap are drawn into a strip starting at y=130, so it ends at
        /// the panel's bottom edge.
        /// </summary>
        public void DrawCand(Graphics g,bool showCandLabel)
        {

            if (showCandLabel)
            {
                ReplaceLables();
                return;
            }
            Image img = GetCandBitmap();
            Rectangle rtDes = Bounds;

            rtDes.X = 0;
            rtDes.Y = rtDes.Bottom - cand_size.Height;
            rtDes.Height = cand_size.Height;
            g.DrawImage(img, rtDes, new Rectangle(0, 0, Width, cand_size.Height), GraphicsUnit.Pixel);
        }
        Bitmap _candImg = null;

        /// <summary>
        /// Returns the cached bitmap if one exists. Otherwise it paints each icon's back style and
        /// then its fore style with DrawCandImg. The text colour is K_FONT_NM, or black when
        /// K_FONT_NM is Color.Empty. Icon 1 gets false as the last flag when S_TYPE is 2. Every
        /// other icon gets true.
        /// </summary>
        private Bitmap GetCandBitmap()
        {
            if (_candImg != null)
            {
                return _candImg;
            }
            _candImg = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(_candImg);
            if (!_belongToPanel)
            {
                BiKeyLable.DrawStyle(this, g, _backStyle + "", true);
            }
            for (int i = 0; i < _arrRects.Length; i++)
            {
                BiKeyLable.DrawStyle(_arrRects[i], g, _arrStyles[i].Key.ToString(), true);
                if (i == 1 && _theme.S_TYPE == 2)
                {
                    if (_theme.K_FONT_NM.Equals(Color.Empty))
                    {
                        BiKeyLable.DrawCandImg(_arrRects[i], g, _arrStyles[i].Value.ToString(), false, Color.Black, false);
                    }
                    else
                    {
                        BiKeyLable.DrawCandImg(_arrRects[i], g, _arrStyles[i].Value.ToString(), false, _theme.K_FONT_NM, false);
                    }
                }
                else
                {
                    if (_theme.K_FONT_NM.Equals(Color.Empty))
                    {
                        BiKeyLable.DrawCandImg(_arrRects[i], g, _arrStyles[i].Value.ToString(), false, Color.Black, true);
                    }
                    else
                    {
                        BiKeyLable.DrawCandImg(_arrRects[i], g, _arrStyles[i].Value.ToString(), false, _theme.K_FONT_NM, true);
                    }
                }
            }
            g.Dispose();
            return _candImg;
        }
        /// <summary>
        /// Fills the same _candImg cache as GetCandBitmap, so whichever runs first after SetCand
        /// decides the cached image. Here icon 0 draws its fore style with DrawStyle. Icon 1 gets
        /// no foreground when S_TYPE is 2, and the remaining icons use DrawForeStyle.
        /// </summary>
        private Bitmap GetBitmap()
        {
            if (_candImg != null)
            {
                return _candImg;
            }
            _candImg = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(_candImg);
            if (!_belongToPanel)
            {
                BiKeyLable.DrawStyle(this, g, _backStyle + "", true);
            }
            for (int i = 0; i < _arrRects.Length; i++)
            {
                BiKeyLable.DrawStyle(_arrRects[i], g, _arrStyles[i].Key.ToString(), true);
                if (i > 0)
                {
                    if (i == 1 && _theme.S_TYPE == 2)
                    {
                        continue;
                    }
                    if (_theme.K_FONT_NM.Equals(Color.Empty))
                    {
                        BiKeyLable.DrawForeStyle(_arrRects[i], g, _arrStyles[i].Value.ToString(), false, Color.Black);
                    }
                    else
                    {
                        BiKeyLable.DrawForeStyle(_arrRects[i], g, _arrStyles[i].Value.ToString(), false, _theme.K_FONT_NM);
                    }
                }
                else
                {
                    BiKeyLable.DrawStyle(_arrRects[i], g, _arrStyles[i].Value.ToString(), false);
                }
            }
            g.Dispose();
            return _candImg;
        }

        /// <summary>
        /// Lays out sample text in cand_size coordinates. With cand_size 300x60, the input label is
        /// 60x30 at the origin and the five candidate labels are 60x60 at x=0, 60, 120, 180 and
        /// 240, with y=30. The height reaches 90, matching the panel size set by SetCand.
        /// </summary>
        public void InitCandLabels()
        {
            string input = ("bai'du");
            // The last entry is empty, so the fifth slot shows a blank label.
            string[] cands = { "百度", "财富", "拜读", "摆渡", "" };
            int cand_width = 60;
            int input_height = (int)(cand_size.Height * 0.5);
            Rectangle rt = new Rectangle(0, 0, cand_width, input_height);
            _input = new InputLabel(_theme, input);
            _input.Bounds = rt;
            int length = cands.Length;
            int width = cand_size.Width / 5;

            int height =  cand_size.Height;
            _labels = new CandLabel[length];
            for (int i = 0; i < length; i++)
            {
                _labels[i] = new CandLabel(_theme,cands[i]);
                Rectangle rect = new Rectangle(i * width, input_height, width, height);
                _labels[i].Bounds = rect;
            }
        }
        /// <summary>
        /// Adds the input label and the candidate labels as children, skipping any already present,
        /// so repeated calls add nothing twice. Does nothing until InitCandLabels has run.
        /// </summary>
        public void ReplaceLables()
        {
            if (_input != null && _labels != null)
            {
                if (!Controls.Contains(_input))
                {
                    Controls.Add(_input);
                }
                int length = _labels.Length;
                for (int i = 0; i < length; i++)
                {
                    if (!Controls.Contains(_labels[i]))
                    {
                        Controls.Add(_labels[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Disposing index 0 removes it and shifts the remaining controls down. The count is
        /// captured first so the loop runs exactly once per original child.
        /// </summary>
        private void ClearLabels()
        {
            int count = Controls.Count;
            for (int i = 0; i < count; i++)
            {
                Controls[0].Dispose();
            }
        } 

        
        /// <summary>
        /// Rebuilds the whole layout for a new theme file or panel size. It disposes the old bitmap
        /// so the next draw repaints it, and disposes the old label controls before new ones are
        /// made.
        /// </summary>
        public void SetCand(Size panelSize, BiConfFileItem item)
        {
            if (_candImg != null)
            {
                _candImg.Dispose();
            }
            _candImg = null;
            ClearLabels();
            _item = item;
            cand_size = panelSize;
            input_size = new Size(80, (int)(cand_size.Height * 0.5));
            Size sizeComp = new Size(cand_size.Width, (int)(cand_size.Height * 1.5));
            // Resizes the control itself; panelSize is only the candidate strip.
            Size = sizeComp;
            _anchors = null;
            _anchors = new Point[9];
            _anchors[0] = new Point(0, 0);
            _anchors[1] = new Point(panelSize.Width / 2, 0);
            _anchors[2] = new Point(panelSize.Width, 0);

            _anchors[3] = new Point(0, panelSize.Height / 2);
            _anchors[4] = new Point(panelSize.Width / 2, panelSize.Height / 2);
            _anchors[5] = new Point(panelSize.Width, panelSize.Height / 2);

            _anchors[6] = new Point(0, panelSize.Height);
            _anchors[7] = new Point(panelSize.Width / 2, panelSize.Height);
            _anchors[8] = new Point(panelSize.Width, panelSize.Height);

            // Must run before the sizing below, because _iconItems determines the array lengths.
            // With a null item the list is empty, and so are both arrays.
            RefreshIcons();



            BiConfCategoryItem cate;
            int back_style=0, fore_style=0;
            int anchorType;
            int[] pos = new int[2];
            _arrRects = new Rectangle[_iconItems.Count];
            _arrStyles = new KeyValuePair<int, int>[_iconItems.Count];
            Size siz ;
            // Reads the ICON attributes in reverse order. Any attribute that is missing or marked
            // invalid falls back to a default: PERSIST 1, styles 0, POS 0,0, ANCHOR_TYPE 1.
            for (int i = _iconItems.Count - 1; i >= 0; i--)
            {
                cate = _iconItems[i];
                int indexPersist=1;
                if (cate.attrList.ContainsKey("PERSIST"))
                {
                    string sPersist = cate.attrList["PERSIST"].ToRawString();
                    if(!sPersist.Contains(BiAttrType.s_strINVALID))
                    {
                        // Convert.ToInt32 throws FormatException on text that is neither numeric
                        // nor marked invalid; the same holds for each attribute below.
                        indexPersist=Convert.ToInt32(sPersist);
                    }
                }
                // Icons with PERSIST 0 or 2 keep an empty rectangle and styles (0,0), so they
                // paint at zero size.
                if (indexPersist == 0)
                {
                    continue;
                }
                else if (indexPersist == 2)
                {
                    continue;
                }
                if (!cate.attrList.ContainsKey("BACK_STYLE"))
                {
                    back_style = 0;
                }
                else
                {
                    string sBackStyle=cate.attrList["BACK_STYLE"].ToRawString();
                    if(!sBackStyle.Contains(BiAttrType.s_strINVALID))
                    {
                        back_style =Convert.ToInt32(sBackStyle);
                    }
                    else{
                        back_style=0;
                    }
                }
                if (!cate.attrList.ContainsKey("FORE_STYLE"))
                {
                    fore_style = 0;
                }
                else
                {
                    string sValue=cate.attrList["FORE_STYLE"].ToRawString();
                    if(!sValue.Contains(BiAttrType.s_strINVALID))
                    {
                        fore_style = Convert.ToInt32(sValue);
                    }
                    else
                    {
                        fore_style=0;
                    }
                }
                if (!cate.attrList.ContainsKey("POS"))
                {
                    pos[0] = 0;
                    pos[1] = 0;
                }
                else
                {
                    string sPos=cate.attrList["POS"].ToRawString();
                    if(!sPos.Contains(BiAttrType.s_strINVALID))
                    {
                        // POS is an "x,y" offset from the chosen anchor. With fewer than two
                        // parts, source[1] throws IndexOutOfRangeException.
                        string[] source= sPos.Split(',');
                        pos[0] = Convert.ToInt32(source[0]);
                        pos[1] =Convert.ToInt32(source[1]);
                    }
                    else{
                        pos[0] = 0;
                        pos[1] = 0;
                    }
                   
                }
                if (!cate.attrList.ContainsKey("ANCHOR_TYPE"))
                {
                    anchorType = 1;
                }
                else
                {
                    string sAnchor=cate.attrList["ANCHOR_TYPE"].ToRawString();
                    if(!sAnchor.Contains(BiAttrType.s_strINVALID))
                    {
                        anchorType =Convert.ToInt32(sAnchor);
                    }
                    else{
                        anchorType=1;
                    }
                }
                // ANCHOR_TYPE must lie between 1 and 9 to index the nine anchors; any other value
                // throws.
                Point anchor = _anchors[anchorType - 1];
                // A missing or invalid SIZE gives a zero-size rectangle.
                if (!cate.attrList.ContainsKey("SIZE") || cate.attrList["SIZE"].ToRawString().Contains(BiAttrType.s_strINVALID))
                {
                    siz = new Size(0, 0);
                }
                else
                {
                    string sValue = cate.attrList["SIZE"].ToRawString();
                    string[] source= sValue.Split(',');
                    siz =new Size(Convert.ToInt32(source[0]),Convert.ToInt32(source[1]));
                }
                _arrStyles[i]=new KeyValuePair<int,int>(back_style,fore_style);
                // For example, with panelSize 300x60, ANCHOR_TYPE 9 gives anchor (300,60). POS
                // "-40,-30" and SIZE "32,24" then give a rectangle at (260,30) that is 32x24.
                _arrRects[i] = new Rectangle(anchor.X + pos[0], anchor.Y + pos[1], siz.Width, siz.Height);


            }
            InitCandLabels();

        }

        /// <summary>
        /// Rebuilds _iconItems from every category key starting with "ICON", in the enumeration
        /// order of categoryList. Reads the CAND back and fore styles as it goes. If no CAND
        /// category exists, _backStyle and _foreStyle keep their earlier values.
        /// </summary>
        private void RefreshIcons()
        {
            
            _iconItems = null;
            _iconItems = new List<BiConfCategoryItem>();
            if (_item == null)
            {
                return;
            }
            foreach (KeyValuePair<string, BiConfCategoryItem> pair in _item.categoryList)
            {
                string key = pair.Key;
                if (key.StartsWith("ICON"))
                {
                    BiConfCategoryItem item = pair.Value;
                    _iconItems.Add(item);

                }
                else if (key.Equals("CAND"))
                {
                    BiConfCategoryItem cand = pair.Value;
                    if (cand.attrList.ContainsKey("BACK_STYLE"))
                    {
                        string sStyle=cand.attrList["BACK_STYLE"].ToRawString();
                        if(!sStyle.Contains(BiAttrType.s_strINVALID))
                        {
                            _backStyle = Convert.ToInt32(cand.attrList["BACK_STYLE"].ToRawString());
                        }
                        else{
                            _backStyle=0;
                        }
                    }
                    else
                    {
                        _backStyle = 0;
                    }
                    if (cand.attrList.ContainsKey("FORE_STYLE"))
                    {
                        string sStyle=cand.attrList["FORE_STYLE"].ToRawString();
                        if(!sStyle.Contains(BiAttrType.s_strINVALID))
                        {
                            _foreStyle = Convert.ToInt32(sStyle);
                        }
                        else{
                            _foreStyle=0;
                        }
                    }
                    else
                    {
                        _foreStyle = 0;
                    }

                }

            }

        }
    }
}
