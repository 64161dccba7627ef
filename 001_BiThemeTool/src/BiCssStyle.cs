/*
 * Holds one text style of a theme (font, normal and highlight colour or image slice, border) and
 * moves it between an INI file and memory. LoadStyles reads every section whose name starts with
 * STYLE into a BiCssStyle. Each .til slice file it references is loaded once into a cache keyed by
 * prefix plus file name. The styles, the slice lists and, when asked, the slice images come back
 * through out parameters. GetStr goes the other way and writes a style back as an INI section,
 * where a set colour takes the place of an image for the same state. Any exception during loading
 * shows a message and ends the process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// Fields are public and set directly by LoadStyles. Color.Empty marks an unset colour and -1
    /// marks an unset image index, and GetStr relies on both to decide which lines to write.
    /// </summary>
    [Serializable]
    public class BiCssStyle : ICloneable
    {
        public string styleName = "";
        public string fontName = "";
        public int fontSize = 0;
        public int fontWeight = 0;
        public int fontClearType = 0;
        public Color colorNormal = Color.Empty;
        public Color colorHighLight = Color.Empty;
        public Color colorBorder = Color.Empty;
        public int borderSize = 0;
        public string refSliceNameNormal = null;
        public string refSliceNameHighLight = null;
        /// <summary>
        /// Taken from the cached slice list of the referenced .til file, using the 1-based
        /// imgIndexNormal.
        /// </summary>
        public BiImgSlice sliceNormal;
        public BiImgSlice sliceHighLight;
        /// <summary>
        /// Slice numbers as written in the file, counting from 1. GetStr writes an image line only
        /// when the index is not -1.
        /// </summary>
        public int imgIndexNormal = -1;
        public int imgIndexHighLight = -1;
        public Font font;
        public System.Drawing.Brush brush;
        public System.Drawing.Pen penBorder;
        public string imgNormalName;
        public string imgHighLightName;

        /// <summary>
        /// Set by LoadStyles only when the FROM_USER value parses to exactly 1.
        /// </summary>
        public bool fromUser = false;

        public override string ToString()
        {
            // Drops the first five characters, the length of the STYLE prefix that LoadStyles
            // requires, so "STYLE12" gives "12". A name shorter than five characters throws.
            return styleName.Substring(5);
        }
        public object Clone()
        {
            // Shallow copy: the slices, font, brush and pen are reference types, so the clone
            // refers to the same objects as the original.
            return MemberwiseClone(); ;
        }
        /// <summary>
        /// Emits the section header and then only non-default values, each line ending in CRLF. For
        /// example, a style named STYLE1 with colorNormal set, no highlight and fontSize 12 gives
        /// the header, an NM_COLOR line and a FONT_SIZE=12 line.
        /// </summary>
        public string GetStr()
        {
            string str = "[" + styleName + "]\r\n";
            // A colour wins over an image for the same state. An image line needs both a slice
            // file name and an index other than -1.
            if (colorNormal != Color.Empty)
            {
                str += GetColorNormalStr();
            }
            else if (refSliceNameNormal != null  && imgIndexNormal != -1)
            {
                str += GetNormalImageStr();
            }
            if (colorHighLight != Color.Empty)
            {
                str += GetColorHLStr();
            }
            else if (refSliceNameHighLight != null && imgIndexHighLight != -1)
            {
                str += GetHLImageStr();
            }

            // Zero means unset, so a value of 0 is never written and reads back as the default 0.
            if (fontClearType != 0)
                str += "FONT_CLEARTYPE=" + fontClearType + "" + "\r\n";
            if (fontSize != 0)
                str += "FONT_SIZE=" + fontSize + "" + "\r\n";
            if (fontWeight != 0)
                str += "FONT_WEIGHT=" + fontWeight + "" + "\r\n";
            
            if (borderSize != 0)
                str += "BORDER_SIZE=" + borderSize + "" + "\r\n";
            return str;
        }

        private string GetHLImageStr()
        {
            string s = refSliceNameHighLight;
            // refSliceNameHighLight holds the prefix plus the file name set by LoadStyles, so this
            // test sees the prefix too. With an empty prefix, "template1" is written as
            // "template1_s".
            if (s.StartsWith("template")) s += "_s";
            return "HL_IMG=" + s + "," + imgIndexHighLight.ToString() + "" + "\r\n";
        }

        private string GetNormalImageStr()
        {
            string s = refSliceNameNormal;
            if (s.StartsWith("template")) s += "_s";
            return "NM_IMG=" + s + "," + imgIndexNormal.ToString() + "" + "\r\n";
        }

        public string GetColorNormalStr()
        {
            // LoadStyles reads this value back with int.Parse in hexadecimal and passes it to
            // Color.FromArgb.
            return "NM_COLOR=" + Ex.ToHexColor(colorNormal) + "" + "\r\n";
        }
        public string GetColorHLStr()
        {
            return "HL_COLOR=" + Ex.ToHexColor(colorHighLight) + "" + "\r\n";
        }
        /// <summary>
        /// path must be a full file path containing a directory separator. prefix is put in front
        /// of every .til name to form the cache key. With getImage false, no images are requested
        /// and dictImagesOut stays null.
        /// </summary>
        public static void LoadStyles(string path, bool getImage, out List<BiCssStyle> styleListOut, out Dictionary<string, List<BiImgSlice>> dictImgSlicesOut, out Dictionary<string, Image> dictImagesOut, string prefix)
        {
            // Outputs stay null unless the whole file is read without an exception.
            styleListOut = null;
            dictImgSlicesOut = null;
            dictImagesOut = null;
            try
            {
                // Walks up to a sibling "res" folder as the fallback for .til files. For example,
                // "C:\a\b\c\style.ini" gives "C:\a\b\c", then "C:\a\b", then "C:\a\", and finally
                // "C:\a\res\". A path without a separator throws, which ends the program in the
                // catch below.
                string parentPath = path.Substring(0,path.LastIndexOf(Path.DirectorySeparatorChar));
                if (Directory.Exists(parentPath))
                {
                    parentPath = parentPath.Substring(0, parentPath.LastIndexOf(Path.DirectorySeparatorChar));
                }
                if (Directory.Exists(parentPath))
                {
                    parentPath = parentPath.Substring(0, parentPath.LastIndexOf(Path.DirectorySeparatorChar)+1);
                }
                parentPath += "res" + Path.DirectorySeparatorChar;

                Dictionary<string, List<BiImgSlice>> dictImgSlices = new Dictionary<string, List<BiImgSlice>>();
                Dictionary<string, Image> dictImages = new Dictionary<string, Image>();
                List<BiCssStyle> styleList = new List<BiCssStyle>();
                dictImagesOut = null;
                // Keeps the trailing separator. The file's own folder is searched for .til files
                // before the res folder.
                string iniFolder = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                BiIni ini = new BiIni(path);
                string[] arrSections = ini.GetMainkeyNames();
                foreach (string strMainKey in arrSections)
                {
                    string[] arrKeys = ini.GetSubkeyNames(strMainKey);
                    switch (strMainKey)
                    {
                        case "GLOBAL":
                            // The value is read and discarded. The number of styles comes from the
                            // STYLE sections actually found.
                            ini.GetKeyValueLong(strMainKey, "STYLE_NUM");
                            break;
                        default:
                            // A prefix match, so any section name beginning with STYLE is taken as
                            // a style. Other sections are ignored.
                            if (strMainKey.StartsWith("STYLE"))
                            {
                                BiCssStyle style = new BiCssStyle();
                                style.styleName = strMainKey;
                                foreach (string strSubKey in arrKeys)
                                {
                                    switch (strSubKey)
                                    {
                                        case "FONT_NAME":
                                            style.fontName = ini.GetKeyValue(strMainKey, "FONT_NAME");
                                            break;
                                        case "FONT_SIZE":
                                            // A value that is not a decimal number throws, which
                                            // goes to the catch and ends the program.
                                            style.fontSize = int.Parse(ini.GetKeyValue(strMainKey, "FONT_SIZE"));
                                            break;
                                        case "FONT_WEIGHT":
                                            style.fontWeight = int.Parse(ini.GetKeyValue(strMainKey, "FONT_WEIGHT"));
                                            break;
                                        case "FONT_CLEARTYPE":
                                            style.fontClearType = int.Parse(ini.GetKeyValue(strMainKey, "FONT_CLEARTYPE"));
                                            break;
                                        case "NM_COLOR":
                                            // The hex text becomes a 32-bit ARGB value. "FF0000FF"
                                            // parses to a negative int, which gives alpha FF and
                                            // blue FF. A six-digit "FF0000" has alpha 0, so it
                                            // gives a fully transparent red.
                                            style.colorNormal = Color.FromArgb(int.Parse(ini.GetKeyValue(strMainKey, "NM_COLOR"), System.Globalization.NumberStyles.HexNumber));
                                            break;
                                        case "HL_COLOR":
                                            style.colorHighLight = Color.FromArgb(int.Parse(ini.GetKeyValue(strMainKey, "HL_COLOR"), System.Globalization.NumberStyles.HexNumber));
                                            break;
                                        case "BORDER_COLOR":
                                            style.colorBorder = Color.FromArgb(int.Parse(ini.GetKeyValue(strMainKey, "BORDER_COLOR"), System.Globalization.NumberStyles.HexNumber));
                                            break;
                                        case "BORDER_SIZE":
                                            style.borderSize = int.Parse(ini.GetKeyValue(strMainKey, "BORDER_SIZE"));
                                            break;
                                        case "FROM_USER":
                                            style.fromUser = int.Parse(ini.GetKeyValue(strMainKey, "FROM_USER")) == 1;
                                            break;
                                        case "NM_IMG":
                                            #region 从TIL文件中分解读取切片
                                            // The value is expected as "file,index". If there is
                                            // no comma, reading arrNmImg[1] throws.
                                            string[] arrNmImg = ini.GetKeyValue(strMainKey, "NM_IMG").Split(",".ToCharArray());
                                            string slicesName = null;
                                            // The cache key includes the prefix, so the same .til
                                            // file referenced by several styles, or by both NM_IMG
                                            // and HL_IMG, is loaded only once per call.
                                            string tilName = prefix + arrNmImg[0];
                                            if (!dictImgSlices.ContainsKey(tilName))
                                            {

                                                int useAlpha = 0;
                                                Image slicesImage =null;
                                                // The ini file's own folder is searched first.
                                                // Otherwise the res folder path is used without
                                                // checking that the file exists there, and a missing
                                                // file then fails inside LoadSlices.
                                                string namePath = iniFolder + arrNmImg[0] + ".til";
                                                if (!File.Exists(namePath))
                                                {
                                                    namePath = parentPath  + arrNmImg[0] + ".til";
                                                }
                                                dictImgSlices[tilName] = BiImgSlice.LoadSlices(namePath,getImage,out useAlpha, out slicesName, out slicesImage);

                                                // Images are stored only when requested, so
                                                // dictImages stays empty otherwise.
                                                if (getImage)
                                                {
                                                    dictImages[tilName] = slicesImage;
                                                }
                                            }
                                            // The assignment inside the indexer records the
                                            // 1-based number and uses it minus one. "bar,3" gives
                                            // imgIndexNormal 3 and slice element 2. An index of 0
                                            // or larger than the slice count throws.
                                            style.sliceNormal = dictImgSlices[tilName][(style.imgIndexNormal = int.Parse(arrNmImg[1])) - 1];
                                            style.refSliceNameNormal = tilName;
                                            #endregion
                                            break;
                                        case "HL_IMG":
                                            #region 从TIL文件中分解读取切片
                                            // Same steps as NM_IMG, using the same cache, so a
                                            // file already loaded for a normal image is reused
                                            // here.
                                            string[] arrHlImg = ini.GetKeyValue(strMainKey, "HL_IMG").Split(",".ToCharArray());
                                            string hlSlicesName = null;
                                            string hlTilName =prefix + arrHlImg[0];
                                            if (!dictImgSlices.ContainsKey(hlTilName))
                                            {
                                                int useAlpha = 0;
                                                Image slicesImage = null;
                                                string namePath = iniFolder + arrHlImg[0] + ".til";
                                                if (!File.Exists(namePath))
                                                {
                                                    namePath = parentPath + arrHlImg[0] + ".til";
                                                }
                                                dictImgSlices[hlTilName] = BiImgSlice.LoadSlices(namePath, getImage, out useAlpha, out hlSlicesName, out slicesImage);
                                                if (getImage)
                                                {
                                                    dictImages[hlTilName] = slicesImage;
                                                }
                                            }
                                            style.sliceHighLight = dictImgSlices[hlTilName][(style.imgIndexHighLight = int.Parse(arrHlImg[1])) - 1];
                                            style.refSliceNameHighLight = hlTilName;
                                            #endregion
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                // Created only after all keys are read, so BORDER_COLOR can appear
                                // anywhere in the section.
                                style.penBorder = new Pen(style.colorBorder);
                                styleList.Add(style);
                            }
                            break;
                    }
                }

                styleListOut = styleList;
                dictImgSlicesOut = dictImgSlices;
                if (getImage)
                {
                    dictImagesOut = dictImages;
                }
            }
            catch (Exception ex)
            {
                // On any exception, the file path and the error are shown, and then the process
                // exits with code 0. Callers never see the null outputs.
                MessageBox.Show(path + "\n" + ex.Message + "\n" + "点击确定后程序将退出!");
                Environment.Exit(0);
            }
        }
    }
}
