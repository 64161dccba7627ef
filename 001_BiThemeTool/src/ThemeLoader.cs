/*
 * Holds one theme folder's settings and reads and writes them. The constructor records the folder
 * and creates the BAR, PANEL and info objects. Load parses css.ini into main and sub keys and
 * passes each pair through convertParam, which sets the matching colour field or a BAR or PANEL
 * setting. It also loads bar.png and back.png when they exist. Save writes the sections back into
 * css.ini in a fixed order, creates demo.png from the bar or background image when that file is
 * missing, and saves Info.txt.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;

namespace BiThemeTool
{
    /// <summary>
    /// 主题加载器
    /// </summary>
    public class ThemeLoader
    {
        //===============================================css参数标记
        //-------------菜单区
        protected const string THM_BACK_NM = "BACK_NM";//正常背景
        protected const string THM_BACK_TT = "BACK_TT";//窗口背景
        protected const string THM_BACK_HL = "BACK_HL";//高亮背景
        protected const string THM_FONT_NM = "FONT_NM";//正常前景
        protected const string THM_FONT_HL = "FONT_HL";//高亮前景
        protected const string THM_BORD_NM = "BORD_NM";//边框颜色
        protected const string THM_SCALE = "SCALE";//窗口大小
        protected const string THM_INNER_RECT = "INNER_RECT";//窗口内区域
        protected const string THM_PADDING = "PADDING";//窗口边距

        /// <summary>
        /// Sub key read only in the SWITCH section.
        /// </summary>
        protected const string THM_TYPE = "TYPE";

        /// <summary>
        /// Section names of css.ini; convertParam ignores any other section.
        /// </summary>
        private const string CATE_CAND = "CAND";
        private const string CATE_LIST = "LIST";
        private const string CATE_PANEL = "PANEL";
        private const string CATE_INPUT = "INPUT";
        private const string CATE_LINE = "LINE";
        private const string CATE_BAR = "BAR";
        private const string CATE_KEY = "KEY";
        private const string CATE_MORE = "MORE";
        private const string CATE_SWITCH = "SWITCH";

        //-------------菜单区
        public BiPanel PANEL;
        //候选区
        public Color C_BACK_NM = Color.Empty;
        /// <summary>
        /// Every colour field starts as Color.Empty, which Save treats as unset and leaves out of
        /// css.ini; parsing the key replaces it.
        /// </summary>
        public Color C_BACK_HL = Color.Empty;
        public Color C_FONT_NM = Color.Empty;
        public Color C_FONT_HL = Color.Empty;
        //列表框
        public Color L_BACK_NM = Color.Empty;
        public Color L_BACK_HL = Color.Empty;
        public Color L_FONT_NM = Color.Empty;
        public Color L_FONT_HL = Color.Empty;
        public Color L_BORD_NM = Color.Empty;
        //输入区
        public Color I_BACK_NM = Color.Empty;
        public Color I_FONT_NM = Color.Empty;
        public Color I_BORD_NM = Color.Empty;
        //键蝶区
        public Color K_BACK_NM = Color.Empty;
        public Color K_BACK_HL = Color.Empty;
        public Color K_FONT_NM = Color.Empty;
        public Color K_FONT_HL = Color.Empty;
        //更示更下
        public Color M_BACK_NM = Color.Empty;
        public Color M_BACK_HL = Color.Empty;
        public Color M_FONT_NM = Color.Empty;
        public Color M_FONT_HL = Color.Empty;
        
        //状态栏
        public BiBar BAR;
        //竖线颜色
        public Color LINE_FONT_NM = Color.Empty;
     
        /// <summary>
        /// Value of TYPE in the SWITCH section; Save always writes it, as 0 when it was never set.
        /// </summary>
        public int S_TYPE;
        public InfoTxt infoTxt;
        /// <summary>
        /// Parsed css.ini, replaced on each Load.
        /// </summary>
        private BiIni _ini;
        private string _dir;
        /// <summary>
        /// File names inside the theme folder; Load and Save combine them with _dir.
        /// </summary>
        private string css = "css.ini";
        private string back_png = "back.png";
        private string bar_png = "bar.png";
        private string info_txt = "Info.txt";

        /// <summary>
        /// Records dir and builds BAR, PANEL and infoTxt from it. css.ini and the images aren't
        /// read until Load.
        /// </summary>
        public ThemeLoader(string dir)
        {
            _dir = dir;
            BAR = new BiBar(dir);
            PANEL = new BiPanel(dir);
            infoTxt = new InfoTxt(Path.Combine(dir, info_txt));
        }

        /// <summary>
        /// Fields are set only for keys found in css.ini, and every other field keeps its current
        /// value. A second Load on the same object therefore keeps earlier values for keys the file
        /// no longer has. A malformed number stops Load with the parse exception, leaving the keys
        /// before it applied and the images unloaded.
        /// </summary>
        public void Load()
        {
            _ini = new BiIni(Path.Combine(_dir, css));

            Dictionary<string, BiIni.MainKey> mainKeys = _ini.ListMainKey;

            foreach (KeyValuePair<string, BiIni.MainKey> kvMain in mainKeys)
            {
                foreach (KeyValuePair<string, string> kvSub in kvMain.Value.subKeys)
                {
                    convertParam(kvMain.Key, kvSub.Key, kvSub.Value);
                }
            }

            string backPath = Path.Combine(_dir, back_png);
            string barPath = Path.Combine(_dir, bar_png);
            if (File.Exists(barPath))
            {
                // FileShare.ReadWrite lets the image be read while another process has it open for
                // writing. The image keeps the stream it comes from, so it gets a copy in memory
                // and the file is closed.
                FileStream fs = new FileStream(barPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                fs.Close();
                BAR.bar = Image.FromStream(ms);
            }

            // The background image is loaded the same way into PANEL.back.
            if (File.Exists(backPath))
            {
                FileStream fs = new FileStream(backPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); 
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                fs.Close();
                PANEL.back = Image.FromStream(ms);
            }
        }

        /// <summary>
        /// Parses the text as a hexadecimal 32-bit ARGB value. Six digits carry no alpha, so a zero
        /// alpha is raised to opaque: "FF0000" gives 0x00FF0000 and becomes opaque red. Eight
        /// digits keep their alpha, so "80FF0000" is half-transparent red and "00FF0000" stays
        /// fully transparent. Non-hex text makes Int32.Parse throw.
        /// </summary>
        private Color StringToColor(string color_s)
        {
            Color c = Color.FromArgb(Int32.Parse(color_s, System.Globalization.NumberStyles.HexNumber));
            if (c.A == 0 && color_s.Length == 6)
            {
                c = Color.FromArgb(255, c);
            }
            return c;
        }



        /// <summary>
        /// 保存修改好的主题
        /// </summary>
        public void Save()
        {
            // Rebuilds css.ini completely, with sections in the order PANEL, CAND, LIST, INPUT,
            // KEY, MORE, BAR, LINE and SWITCH, each followed by a blank line. Within a section
            // only colours that aren't Color.Empty appear, so a section may hold just its header.
            // The file is overwritten as UTF-8, and StreamWriter starts it with a byte order mark.
            string themeString = PANEL.ToString();
            themeString += "\r\n";
            //候选窗口
            themeString += "[CAND]\r\n";
            themeString += Get_BACK_HL_str(C_BACK_HL);
            themeString += Get_BACK_NM_str(C_BACK_NM);
            themeString += Get_FONT_HL_str(C_FONT_HL);
            themeString += Get_FONT_NM_str(C_FONT_NM);
            themeString += "\r\n";
            //列表框
            themeString += "[LIST]\r\n";
            themeString += Get_BORD_NM_str(L_BORD_NM);
            themeString += Get_BACK_HL_str(L_BACK_HL);
            themeString += Get_BACK_NM_str(L_BACK_NM);
            themeString += Get_FONT_HL_str(L_FONT_HL);
            themeString += Get_FONT_NM_str(L_FONT_NM);
            themeString += "\r\n";
            //输入中间
            themeString += "[INPUT]\r\n";
            themeString += Get_BORD_NM_str(I_BORD_NM);
            themeString += Get_BACK_NM_str(I_BACK_NM);
            themeString += Get_FONT_NM_str(I_FONT_NM);
            themeString += "\r\n";
            //四角键蝶
            themeString += "[KEY]\r\n";
            themeString += Get_BACK_HL_str(K_BACK_HL);
            themeString += Get_BACK_NM_str(K_BACK_NM);
            themeString += Get_FONT_HL_str(K_FONT_HL);
            themeString += Get_FONT_NM_str(K_FONT_NM);
            themeString += "\r\n";//更示更下
            themeString += "[MORE]\r\n";
            themeString += Get_BACK_HL_str(M_BACK_HL);
            themeString += Get_BACK_NM_str(M_BACK_NM);
            themeString += Get_FONT_HL_str(M_FONT_HL);
            themeString += Get_FONT_NM_str(M_FONT_NM);
            themeString += "\r\n";
            //状态栏
            themeString += BAR.ToString();
            themeString += "\r\n";
            //竖线
            themeString += "[LINE]\r\n";
            themeString += Get_FONT_NM_str(LINE_FONT_NM);
            themeString += "\r\n";
            //开关皮肤
            themeString += "[SWITCH]\r\n";
            themeString += "TYPE=" + S_TYPE + "\r\n";
            using (StreamWriter cssw = new StreamWriter(Path.Combine(_dir, css), false, Encoding.UTF8))
            {
                cssw.WriteLine(themeString);
            }

            // An existing demo.png is left unchanged, so the preview is made only once per folder.
            // The bar image takes precedence over the background, and either one is scaled to
            // 90x90 regardless of its proportions.
            string demo = Path.Combine(_dir, "demo.png");
            if (!File.Exists(demo))
            {
                if (BAR.bar != null)
                {
                    // The piece of the bar returned by BiUtil.GetPart is resized and saved, then
                    // both images are disposed.
                    Image bf = BiUtil.GetPart(BAR.bar, 0, 0, BAR.bar.Height, BAR.bar.Height, BAR.bar.Width - BAR.bar.Height, 0);
                    Image i = BackEdit.ImgResize(bf, new Size(90, 90));
                    i.Save(demo);
                    bf.Dispose();
                    i.Dispose();
                }
                else if(PANEL.back != null)
                {
                    Image i = BackEdit.ImgResize(PANEL.back, new Size(90, 90));
                    i.Save(demo);
                    i.Dispose();
                }
            }

            infoTxt.Save();
        }

        /// <summary>
        /// Each Get_*_str returns "KEY=value" plus CRLF for a set colour and an empty result for
        /// Color.Empty, with ToHexColor giving the text. A colour parsed from "00000000" is not
        /// Color.Empty, because Color equality also compares how the colour was made, so it is
        /// still written.
        /// </summary>
        private string Get_BORD_NM_str(Color color)
        {
            string re = "";
            if (color != Color.Empty)
            {
                re += "BORD_NM=" + color.ToHexColor() + "\r\n";
            }
            return re;
        }

        private string Get_BACK_HL_str(Color color)
        {
            string re = "";
            if (color != Color.Empty)
            {
                re += "BACK_HL=" + color.ToHexColor() + "\r\n";
            }
            return re;
        }

        private string Get_BACK_NM_str(Color color)
        {
            string re = "";
            if (color != Color.Empty)
            {
                re += "BACK_NM=" + color.ToHexColor() + "\r\n";
            }
            return re;
        }
        private string Get_FONT_NM_str(Color color)
        {
            string re = "";
            if (color != Color.Empty)
            {
                re += "FONT_NM=" + color.ToHexColor() + "\r\n";
            }
            return re;
        }

        private string Get_FONT_HL_str(Color color)
        {
            string re = "";
            if (color != Color.Empty)
            {
                re += "FONT_HL=" + color.ToHexColor() + "\r\n";
            }
            return re;
        }

        /// <summary>
        /// Routes one sub key of the given section to its field; unknown sections and keys are
        /// ignored. Matching is case-sensitive because the switches compare strings exactly.
        /// Colours go through StringToColor and numbers through Int32.Parse, and both throw on
        /// malformed text.
        /// </summary>
        protected void convertParam(string type, string key, string value)
        {
            switch (type)
            {
                case CATE_CAND:
                    switch (key)
                    {
                        case THM_BACK_NM:
                            C_BACK_NM = StringToColor(value);
                            break;
                        case THM_BACK_HL:
                            C_BACK_HL = StringToColor(value);
                            break;
                        case THM_FONT_NM:
                            C_FONT_NM = StringToColor(value);
                            break;
                        case THM_FONT_HL:
                            C_FONT_HL = StringToColor(value);
                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_LIST:
                    switch (key)
                    {
                        case THM_BACK_NM:
                            L_BACK_NM = StringToColor(value);
                            break;
                        case THM_BACK_HL:
                            L_BACK_HL = StringToColor(value);
                            break;
                        case THM_FONT_NM:
                            L_FONT_NM = StringToColor(value);
                            break;
                        case THM_FONT_HL:
                            L_FONT_HL = StringToColor(value);
                            break;
                        case THM_BORD_NM:
                            L_BORD_NM = StringToColor(value);
                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_PANEL:
                    switch (key)
                    {
                        case THM_SCALE:
                            PANEL.P_SCALE = Int32.Parse(value);
                            break;
                        case THM_BACK_NM:
                            PANEL.P_BACK_NM = StringToColor(value);
                            break;
                        case THM_INNER_RECT:
                            // INNER_RECT is "x,y,width,height"; fewer than four parts throws
                            // IndexOutOfRangeException.
                            string[] inner = value.Split(new char[] { ',' });
                            PANEL.P_INNER_RECT = new Rectangle(
                                Int32.Parse(inner[0]),
                                Int32.Parse(inner[1]),
                                Int32.Parse(inner[2]),
                                Int32.Parse(inner[3])
                                );
                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_INPUT:
                    switch (key)
                    {
                        case THM_BACK_NM:
                            I_BACK_NM = StringToColor(value);
                            break;
                        case THM_FONT_NM:
                            I_FONT_NM = StringToColor(value);
                            break;
                        case THM_BORD_NM:
                            I_BORD_NM = StringToColor(value);
                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_LINE:
                    #region
                    switch (key)
                    {
                        case THM_FONT_NM:
                            LINE_FONT_NM = StringToColor(value);
                            break;
                        default:
                            break;
                    }
                    #endregion
                    break;
                case CATE_BAR:
                    switch (key)
                    {
                        // In BAR the background colour is read from BACK_TT, not BACK_NM, and
                        // stored in B_BACK_NM.
                        case THM_BACK_TT:
                            #region
                            //状态栏
                            //B_BACK
                            //BACK_TT
                            //scale
                            BAR.B_BACK_NM = StringToColor(value);
                            break;
                        #endregion
                        case THM_SCALE:
                            BAR.B_SCALE = Int32.Parse(value);
                            break;
                        case THM_PADDING:
                            // PADDING needs at least four comma-separated numbers. A new array
                            // replaces any earlier padding, and extra parts are ignored.
                            string[] pad = value.Split(new char[] { ',' });
                            BAR.B_PADDING = new int[4];
                            for (int i = 0; i < 4; i++)
                            {
                                BAR.B_PADDING[i] = int.Parse(pad[i]);
                            }
                            break;
                        case THM_INNER_RECT:
                            //状态栏内区
                            //B_INNER
                            //INNER_RECT
                            string[] barinner = value.Split(new char[] { ',' });
                            // B_INNER is filled member by member from x, y, width and height, in
                            // that order.
                            BAR.B_INNER = new Rectangle();
                            BAR.B_INNER.X = Int32.Parse(barinner[0]);
                            BAR.B_INNER.Y = Int32.Parse(barinner[1]);
                            BAR.B_INNER.Width = Int32.Parse(barinner[2]);
                            BAR.B_INNER.Height = Int32.Parse(barinner[3]);

                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_KEY:
                    switch (key)
                    {
                        case THM_BACK_NM:
                            K_BACK_NM = StringToColor(value);
                            break;
                        case THM_BACK_HL:
                            K_BACK_HL = StringToColor(value);
                            break;
                        case THM_FONT_NM:
                            K_FONT_NM = StringToColor(value);
                            break;
                        case THM_FONT_HL:
                            K_FONT_HL = StringToColor(value);
                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_MORE:
                    switch (key)
                    {
                        case THM_BACK_NM:
                            M_BACK_NM = StringToColor(value);
                            break;
                        case THM_BACK_HL:
                            M_BACK_HL = StringToColor(value);
                            break;
                        case THM_FONT_NM:
                            M_FONT_NM = StringToColor(value);
                            break;
                        case THM_FONT_HL:
                            M_FONT_HL = StringToColor(value);
                            break;
                        default:
                            break;
                    }
                    break;
                case CATE_SWITCH:
                    switch (key)
                    {
                        // Any other SWITCH key falls through and is ignored.
                        case THM_TYPE:
                            S_TYPE = Int32.Parse(value);
                            break;
                    }
                    break;
            }
        }
    }
}
