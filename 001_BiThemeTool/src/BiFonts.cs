/*
 * Loads the selectable fonts once and keeps four shared current fonts: main, key panel, word-list
 * panel and candidate panel. The static instance field's initializer runs the private constructor,
 * which calls LoadTTFs. LoadTTFs puts a default 微软雅黑 font at index 0 of the font list, then adds
 * one font per usable family registered from .ttf files under res/font. All state is static: each
 * index setter builds a new Font from a list entry at its panel's stored size, and each size
 * setter stores the size and rebuilds that panel's font with its current family and style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

namespace BiThemeTool
{
    /// <summary>
    /// 支持字体
    /// </summary>
    class BiFonts
    {
        //字体库
        static PrivateFontCollection fontFamilies;
        //当前字体
        static Font currentFont;
        //系统字体列表
        static List<Font> fonts;
        //按键字体
        static Font keyFont;
        //词条字体
        static Font listFont;
        //候选字体
        static Font candFont;
        //主面板字体大小
        private static int size = 17;
        //按键面板字体大小
        private static int keySize = 17;
        //词条面板字体大小
        private static int listSize =12;
        //候选面板字体大小
        private static int candSize =20;

        //单例模式
        private static BiFonts instance = new BiFonts();

        /// <summary>
        /// 当前字体
        /// </summary>
        public static Font CurrentFont
        {
            get { return currentFont; }
        }

        /// <summary>
        /// 字体列表
        /// </summary>
        public static List<Font> Fonts
        {
            get 
            {
                // Returns null rather than an empty list; a completed load always adds the default
                // font first, so the count is then at least one.
                if (fonts.Count <= 0)
                    return null;
                else
                    return fonts;
            }
        }

        /// <summary>
        /// 按键字体
        /// </summary>
        public static Font KeyFont
        {
            get { return keyFont; }
        }

        /// <summary>
        /// 词条字体
        /// </summary>
        public static Font ListFont
        {
            get { return listFont; }
        }

        /// <summary>
        /// 候选字体
        /// </summary>
        public static Font CandFont
        {
            get { return candFont; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private BiFonts()
        {
            //加载系统字体
            LoadTTFs();
        }


        /// <summary>
        /// 获取系统字体
        /// </summary>
        /// <returns></returns>
        public static List<Font> GetFonts()
        {
            // Hands out the shared list itself, so changes made through it shift the indexes every
            // setter uses.
            return fonts;
        }

        /// <summary>
        /// 获取系统字体名称列表
        /// </summary>
        /// <returns></returns>
        public static List<string> GetFontNames()
        {
            // Names come in the same order as fonts, so position i here matches the index passed
            // to SetCurFont and the other index setters.
            List<string> list=new List<string>();
            foreach (Font font in fonts)
            {
                list.Add(font.Name);
            }
            return list;
        }

        /// <summary>
        /// 设置按键字体
        /// </summary>
        /// <param name="index"></param>
        public static void SetKeyFont(int index)
        {
            // Indexes outside 0..Count-1 are ignored and leave the key font unchanged; for
            // example, index 3 with three fonts does nothing.
            if (index < fonts.Count && index >= 0)
            {
                // Family and style come from the chosen entry, but the size comes from keySize, so
                // a size set earlier survives a font change.
                keyFont = new Font(fonts[index].FontFamily, keySize, fonts[index].Style);
            }
        }

        /// <summary>
        /// 设置按键字体大小
        /// </summary>
        /// <param name="_size"></param>
        public static void SetKeyFontSize(int _size)
        {
            // The size is stored first so that a later SetKeyFont uses it; the current family and
            // style are kept.
            keySize = _size;
            keyFont = new Font(keyFont.FontFamily, _size, keyFont.Style);
        }

        /// <summary>
        /// 设置词条字体
        /// </summary>
        /// <param name="index"></param>
        public static void SetListFont(int index)
        {
            // Uses the same bounds rule as SetKeyFont; listSize supplies the size.
            if (index < fonts.Count && index >= 0)
            {
                listFont = new Font(fonts[index].FontFamily, listSize, fonts[index].Style);
            }
        }

        /// <summary>
        /// 设置词条字体大小
        /// </summary>
        /// <param name="_size"></param>
        public static void SetListFontSize(int _size)
        {
            // The size is remembered in listSize for the next SetListFont call.
            listSize = _size;
            listFont = new Font(listFont.FontFamily, _size, listFont.Style);
        }

        /// <summary>
        /// 设置候选字体
        /// </summary>
        /// <param name="index"></param>
        public static void SetCandFont(int index)
        {
            // Uses the same bounds rule; the candidate size comes from candSize.
            if (index < fonts.Count && index >= 0)
            {
                candFont = new Font(fonts[index].FontFamily, candSize, fonts[index].Style);
            }
        }

        /// <summary>
        /// 设置候选栏字体大小
        /// </summary>
        /// <param name="_size"></param>
        public static void SetCandSize(int _size)
        {
            // The size is stored in candSize so that a later SetCandFont keeps it.
            candSize = _size;
            candFont = new Font(candFont.FontFamily, _size, candFont.Style);
        }

        /// <summary>
        /// 设置字体大小
        /// </summary>
        /// <param name="_size"></param>
        public static void SetFontSize(int _size)
        {
            // Updates the main size used by SetCurFont, then rebuilds currentFont with its
            // existing family and style.
            size = _size;
            currentFont = new Font(currentFont.FontFamily, size, currentFont.Style);
        }

        /// <summary>
        /// 设置当前字体
        /// </summary>
        /// <param name="index"></param>
        public static void SetCurFont(int index)
        {
            // Out-of-range indexes are ignored; index 0 selects the default font added first by
            // LoadTTFs.
            if (index < fonts.Count && index >= 0)
            {
                currentFont = new Font(fonts[index].FontFamily, size, fonts[index].Style);
            }
        }

        /// <summary>
        /// 加载系统字体
        /// </summary>
        private void LoadTTFs()
        {
            // Any exception is caught and shown in a message box; fields assigned before the
            // failure keep their values, and later ones stay null.
            try
            {
                //程序当前目录
                string path = Application.StartupPath;
               
                // Takes the .ttf paths that Sougou2Baidu.FileUtils.getFileName returns for the
                // res/font folder under the executable's directory.
                List<String> ttfPaths = Sougou2Baidu.FileUtils.getFileName(System.IO.Path.Combine(path, "res", "font"), ".ttf");

                //设置当前字体
                fontFamilies = new PrivateFontCollection();
                fonts = new List<Font>();
                // These sizes match the size fields' initial values: 17 main, 17 key, 12 list, 20
                // candidate.
                currentFont = new Font("微软雅黑", 17);
                keyFont = new Font("微软雅黑", 17);
                listFont = new Font("微软雅黑", 12);
                candFont = new Font("微软雅黑", 20);
                //把微软雅黑加入字体列表
                fonts.Add(currentFont);
                // Every file is registered before Families is read, so the loop below sees the
                // families from all files.
                foreach (string pathTTF in ttfPaths)
                {
                    fontFamilies.AddFontFile(pathTTF);
                }
                for (int j = 0; j < fontFamilies.Families.Length; j++)
                {
                    // A family that GetFontStyle marks Underline is skipped, so after index 0,
                    // fonts entries need not line up one-to-one with family positions.
                    FontStyle tmpStyle = GetFontStyle(fontFamilies.Families[j]);
                    //不支持下划线，除去
                    if (tmpStyle != FontStyle.Underline)
                    {
                        // Listed fonts use size 17; the setters replace it with each panel's own
                        // size.
                        Font font = new Font(fontFamilies.Families[j], 17, tmpStyle);
                        fonts.Add(font);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("加载字体出错：" + e.ToString());
            }

        }

        /// <summary>
        /// 获取可用样式
        /// </summary>
        /// <param name="fontFamily"></param>
        /// <returns></returns>
        public static FontStyle GetFontStyle(FontFamily fontFamily)
        {
            // Styles are checked in a fixed order and the first available one wins; for example, a
            // family offering only Bold and Italic yields Bold.
            if (fontFamily.IsStyleAvailable(FontStyle.Regular))
            {
                return FontStyle.Regular;
            }
            else if (fontFamily.IsStyleAvailable(FontStyle.Bold))
            {
                return FontStyle.Bold;
            }
            else if (fontFamily.IsStyleAvailable(FontStyle.Italic))
            {
                return FontStyle.Italic;
            }
            else if (fontFamily.IsStyleAvailable(FontStyle.Strikeout))
            {
                return FontStyle.Strikeout;
            }
            else
            {
                // Underline serves as the "no usable style" result even if it is unavailable;
                // LoadTTFs drops such families.
                return FontStyle.Underline;
            }
        }

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static BiFonts GetInstance()
        {
            // The instance comes from the static field initializer, so by this point LoadTTFs has
            // already run.
            return instance;
        }
    }
}
