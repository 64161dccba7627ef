/*
 * Converts one .ssf skin archive into a .bdt theme archive on each call to Sougou2Baidu. The
 * archive is unpacked into a folder named after the theme under the destination directory, and
 * skin.ini is parsed into the General, Display and scheme objects. Info.txt, Token.txt and css.ini
 * are then written, files not needed are removed, and the folder is zipped and deleted. State
 * passes between steps through fields: targetDir from the unpack step is used by every later step,
 * the parsed objects feed the css writers, and WritePANEL leaves INPUT_COLOR and backFlag for
 * WriteINPUT and the file check. Each step wraps its exceptions with its own name, and the top
 * level records the theme in the failure or success list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Sougou2Baidu
{
    class ConversionCore
    {
        #region 字段值
        /// <summary>配置文件路径</summary>
        private const string SougouIni = "skin.ini";
        /// <summary>
        /// Name of the css file that OutputBaiduCss writes and that CheckBiThemeFiles both requires
        /// and keeps.
        /// </summary>
        private const string BaiduIni = "css.ini";

        /// <summary>主题路径</summary>
        private string srcDir;
        /// <summary>转换后的主题要存放的目标目录</summary>
        private string desDir;
        /// <summary>源文件解压缩目录</summary>
        private string targetDir;
        /// <summary>Css文件内容</summary>
        private StringBuilder baiduContent;

        /// <summary>
        /// The parsed sections stay set between conversions until the next conversion clears the
        /// scheme fields. mDisplay and mGeneral are never reset, so keys missing from a later skin
        /// keep the earlier skin's values.
        /// </summary>
        Display mDisplay;
        General mGeneral;
        Scheme_H1 mScheme_H1;
        Scheme_H2 mScheme_H2;
        Scheme_V1 mScheme_V1;
        Scheme_V2 mScheme_V2;
        /// <summary>
        /// Holds the result of PicUtils.TrimBitmap while WriteBAR works; WriteBAR sets it back to
        /// null once bar.png is saved.
        /// </summary>
        MyBar mBar;
        MyPanel mPanel;

        /// <summary>
        /// Colour text set by WritePANEL from the panel image and read by WriteINPUT. It is not
        /// reset between themes, but WritePANEL runs before WriteINPUT in every conversion, so each
        /// css.ini uses the value computed for its own theme.
        /// </summary>
        private string INPUT_COLOR = null;

        /// <summary>
        /// Set only by SetSrcDir. It names the working folder, the .bdt archive and the entries in
        /// the success and failure lists, and stays null until SetSrcDir is called.
        /// </summary>
        private string mThemename;

        /// <summary>
        /// Names of themes whose conversion threw. It is never cleared, so it accumulates over
        /// every call on this instance.
        /// </summary>
        private List<String> failThemes;

        /// <summary>
        /// Names of themes that were packed without an exception; like failThemes it grows across
        /// calls.
        /// </summary>
        private List<String> successThemes;

        /// <summary>
        /// Set by WritePANEL when the panel layout asks for stretching, and read by
        /// CheckBiThemeFiles to decide whether back.png is kept; Sougou2Baidu resets it at the
        /// start of each theme.
        /// </summary>
        private bool backFlag = false;
        #endregion

        #region 构造方法
        /// <summary>
        /// Sets both paths but not the theme name, so SetSrcDir still has to be called before
        /// Sougou2Baidu for the working folder and archive names to be built.
        /// </summary>
        public ConversionCore(string _srcDir, string _desDir)
        {
            this.srcDir = _srcDir;
            this.desDir = _desDir;
            failThemes = new List<string>();
            successThemes = new List<string>();
        }

        /// <summary>
        /// Leaves both paths null; SetSrcDir and SetDesDir must be called before the first
        /// conversion.
        /// </summary>
        public ConversionCore()
        {
            failThemes = new List<string>();
            successThemes = new List<string>();
        }
        #endregion

        #region 属性方法

        /// <summary>
        /// Call before each conversion; srcDir is later passed unchanged to the unzip step, and the
        /// theme name is derived here.
        /// </summary>
        public void SetSrcDir(string _srcDir)
        {
            this.srcDir = _srcDir;
            int end = srcDir.LastIndexOf(Path.DirectorySeparatorChar);

            // Everything after the last separator, with ".ssf" removed, becomes the theme name.
            // For example, "C:\in\Blue.ssf" gives "Blue". A path with no separator gives
            // LastIndexOf -1, so the whole string is used.
            mThemename = srcDir.Substring(end + 1).Replace(".ssf", "");
        }

        /// <summary>
        /// Root under which each theme gets its own working folder, and beside that folder its .bdt
        /// archive.
        /// </summary>
        public void SetDesDir(string _desDir)
        {
            this.desDir = _desDir;
        }

        /// <summary>
        /// These getters return the objects from the most recent parse, or null before any
        /// conversion. The scheme objects become null again as soon as the next conversion starts.
        /// </summary>
        public General GetGeneral()
        {
            return mGeneral;
        }

        public Display GetDisplay()
        {
            return mDisplay;
        }

        public Scheme_H1 GetScheme_H1()
        {
            return mScheme_H1;
        }

        public Scheme_V1 GetScheme_V1()
        {
            return mScheme_V1;
        }
        #endregion

        #region 公有方法

        /// <summary>
        /// 搜狗转百度主题
        /// </summary>
        public void Sougou2Baidu()
        {
            // The schemes are cleared, also after a failed theme, so this theme's null checks
            // create new objects. mDisplay and mGeneral are not cleared.
            mScheme_H1 = null;
            mScheme_H2 = null;
            mScheme_V1 = null;
            mScheme_V2 = null;
            // Cleared so that a value left over from the previous theme cannot keep back.png; only
            // WritePANEL sets it for this theme.
            backFlag = false;
            // The steps depend on their order. UnzipSougou sets targetDir, ReadSougou fills the
            // objects the writers read, WritePANEL inside OutputBaiduCss produces the back.png
            // that CheckBiThemeFiles requires, and packing must come last because it removes the
            // folder.
            try
            {
                //------------------解压搜狗.ssf文件-----------------
                UnzipSougou();
                //------------------读取ini文件-----------------
                ReadSougou();
                //-----------------输出百度相关文件------------
                OutputBaiduInfo(targetDir);
                // Token.txt only needs the current time, so its place among the output steps does
                // not matter as long as it comes before the file check.
                OutputBaiduToken(targetDir);
                OutputBaiduCss(targetDir);
                //-------------检查必要文件-----------------------
                CheckBiThemeFiles();
                //------------------打包百度主题-----------------
                PackBaiduTheme();

                // A theme counts as converted only after packing returned, so any earlier
                // exception skips both this message and the success list.
                Console.WriteLine("主题转换成功:" + mThemename + ".ssf");
                successThemes.Add(mThemename);
            }
            catch (Exception ex)
            {
                // The full exception text is printed, including the nested step prefixes. Nothing
                // is rethrown, so the caller learns of failures only through GetFailThemes and the
                // console.
                Console.WriteLine("主题转换失败：" + mThemename + ".ssf ,原因：" + ex.ToString());
                failThemes.Add(mThemename);
                // The partly built folder is removed, so a failed theme leaves no working folder
                // behind and the next theme starts from a clean targetDir.
                FileUtils.DeleteDirectory(targetDir);
            }

        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 解压.ssf文件
        /// </summary>
        /// <returns></returns>
        private void UnzipSougou()
        {
            try
            {
                // For example, desDir "D:\out" and theme "Blue" give the working folder
                // "D:\out\Blue".
                targetDir = Path.Combine(desDir, mThemename);
                // 先创建文件夹，再解压到该文件夹
                FileUtils.MakeDirectory(targetDir);
                // Extraction goes straight into targetDir, so skin.ini and the images must sit at
                // the top level of the archive for ReadSougou and the writers to find them by
                // name.
                UnZipClass.unzipfile(srcDir, targetDir);
            }
            catch (Exception ex)
            {
                // The original exception is flattened into the message text rather than kept as
                // the inner exception, so callers see a plain Exception whose message carries the
                // step name.
                throw new Exception("UnzipSougou 异常：" + ex.ToString());
            }
        }
        /// <summary>
        /// 读取搜狗.ssf主题
        /// </summary>
        /// <returns></returns>
        public void ReadSougou()
        {
            string filePath = Path.Combine(targetDir, SougouIni);
            // The stream is opened before the try, so a missing skin.ini throws without the
            // ReadSougou prefix; Sougou2Baidu still catches it and marks the theme as failed.
            FileStream fs = new FileStream(filePath, System.IO.FileMode.Open);
            // A StreamReader built over a stream decodes the file as UTF-8 unless a byte order
            // mark says otherwise.
            StreamReader sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            // The outer loop works on the current line. A recognised header hands over to a
            // section loop, which reads on until the next expected header and leaves that header
            // in line, so the outer loop dispatches it without reading another line.
            String line = sr.ReadLine();

            try
            {

                while (line != null)
                {
                    // Headers match only exactly, with no trimming and the case as written. Each
                    // section loop stops only at the header that follows it in the chain General,
                    // Display, Scheme_H1, Scheme_H2, Scheme_V1, Scheme_V2, StatusBar, so a section
                    // placed out of this order is read by the loop of an earlier section, which
                    // assigns the keys it knows and ignores the rest.
                    if ("[General]".Equals(line))
                    {
                        if (mGeneral == null)
                        {
                            mGeneral = new General();
                        }
                        while ((line = sr.ReadLine()) != null)
                        {
                            // getKey returns the text before the first '=' with no trimming, so
                            // "skin_id = 1" yields "skin_id " and matches no case.
                            String key = getKey(line);
                            if (key != null)
                            {
                                switch (key)
                                {
                                    case "skin_id":
                                        // getVal keeps everything after the first '=', so a value
                                        // that itself contains '=' stays whole, and surrounding
                                        // spaces are kept.
                                        mGeneral.skin_id = getVal(line);
                                        break;
                                    case "skin_name":
                                        mGeneral.skin_name = getVal(line);
                                        break;
                                    case "skin_author":
                                        mGeneral.skin_author = getVal(line);
                                        break;
                                    case "skin_info":
                                        mGeneral.skin_info = getVal(line);
                                        break;
                                    case "preview_square":
                                        mGeneral.preview_square = getVal(line);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Header lines contain no '=', so getKey returns null for them and
                            // only this check acts on them.
                            if (line.Equals("[Display]"))
                            {
                                break;
                            }
                        }
                    }
                    else if ("[Display]".Equals(line))
                    {
                        if (mDisplay == null)
                        {
                            mDisplay = new Display();
                        }
                        while ((line = sr.ReadLine()) != null)
                        {
                            String key = getKey(line);
                            if (key != null)
                            {
                                #region 控制颜色值
                                switch (key)
                                {
                                    case "pinyin_color":
                                        // Colours have "0x" removed, are left-padded with zeros to
                                        // six digits and are then passed to ColorUtils.BGR2RGB.
                                        // For example "0xFF" becomes "FF", then "0000FF", before
                                        // the conversion, and an empty value becomes "000000".
                                        // Values of six or more digits skip the padding.
                                        mDisplay.pinyin_color = getVal(line).Replace("0x", "");
                                        if (mDisplay.pinyin_color.Length < 6)
                                        {
                                            StringBuilder sb = new StringBuilder(mDisplay.pinyin_color);
                                            int tempLen = 6 - mDisplay.pinyin_color.Length;
                                            for (int i = 0; i < tempLen; i++)
                                            {
                                                sb.Insert(0, "0");
                                            }
                                            mDisplay.pinyin_color = sb.ToString();
                                        }
                                        mDisplay.pinyin_color = ColorUtils.BGR2RGB(mDisplay.pinyin_color);
                                        break;
                                    case "zhongwen_color":
                                        // Same steps as pinyin_color: strip "0x", pad to six
                                        // digits, then convert with BGR2RGB.
                                        mDisplay.zhongwen_color = getVal(line).Replace("0x", "");

                                        if (mDisplay.zhongwen_color.Length < 6)
                                        {
                                            StringBuilder sb = new StringBuilder(mDisplay.zhongwen_color);
                                            int tempLen = 6 - mDisplay.zhongwen_color.Length;
                                            for (int i = 0; i < tempLen; i++)
                                            {
                                                sb.Insert(0, "0");
                                            }
                                            mDisplay.zhongwen_color = sb.ToString();
                                        }
                                        mDisplay.zhongwen_color = ColorUtils.BGR2RGB(mDisplay.zhongwen_color);

                                        break;
                                    case "zhongwen_first_color":
                                        mDisplay.zhongwen_first_color = getVal(line).Replace("0x", "");

                                        if (mDisplay.zhongwen_first_color.Length < 6)
                                        {
                                            StringBuilder sb = new StringBuilder(mDisplay.zhongwen_first_color);
                                            int tempLen = 6 - mDisplay.zhongwen_first_color.Length;
                                            for (int i = 0; i < tempLen; i++)
                                            {
                                                sb.Insert(0, "0");
                                            }
                                            mDisplay.zhongwen_first_color = sb.ToString();
                                        }
                                        mDisplay.zhongwen_first_color = ColorUtils.BGR2RGB(mDisplay.zhongwen_first_color);

                                        break;
                                    case "comphint_color":
                                        mDisplay.comphint_color = getVal(line).Replace("0x", "");

                                        if (mDisplay.comphint_color.Length < 6)
                                        {
                                            StringBuilder sb = new StringBuilder(mDisplay.comphint_color);
                                            int tempLen = 6 - mDisplay.comphint_color.Length;
                                            for (int i = 0; i < tempLen; i++)
                                            {
                                                sb.Insert(0, "0");
                                            }
                                            mDisplay.comphint_color = sb.ToString();
                                        }
                                        mDisplay.comphint_color = ColorUtils.BGR2RGB(mDisplay.comphint_color);

                                        break;
                                    case "font_size":
                                        // font_size is kept as raw text. No default case is needed
                                        // here because keys that no case matches are simply
                                        // ignored.
                                        mDisplay.font_size = getVal(line);
                                        break;
                                }
                                #endregion
                            }
                            // Display ends only at the [Scheme_H1] header.
                            if (line.Equals("[Scheme_H1]"))
                            {
                                break;
                            }
                        }
                    }
                    else if ("[Scheme_H1]".Equals(line))
                    {
                        // The schemes were set to null at the start of Sougou2Baidu, so this
                        // creates a fresh object for every theme.
                        if (mScheme_H1 == null)
                        {
                            mScheme_H1 = new Scheme_H1();
                        }

                        while ((line = sr.ReadLine()) != null)
                        {
                            String key = getKey(line);
                            if (key != null)
                            {
                                switch (key)
                                {
                                    // Scheme_H1 and Scheme_V1 use the same key names, so only the
                                    // section loop that is active decides which object a "pic"
                                    // line goes to.
                                    case "pic":
                                        mScheme_H1.pic = getVal(line);
                                        break;
                                    case "layout_horizontal":
                                        mScheme_H1.layout_horizontal = getVal(line);
                                        break;
                                    case "layout_vertical":
                                        mScheme_H1.layout_vertical = getVal(line);
                                        break;
                                    case "zhongwen_marge":
                                        mScheme_H1.zhongwen_marge = getVal(line);
                                        break;
                                    case "pinyin_marge":
                                        mScheme_H1.pinyin_marge = getVal(line);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Scheme_H1 ends only at [Scheme_H2]; the same one-header rule applies
                            // to each of the scheme loops below.
                            if (line.Equals("[Scheme_H2]"))
                            {
                                break;
                            }
                        }
                    }
                    else if ("[Scheme_H2]".Equals(line))
                    {
                        if (mScheme_H2 == null)
                        {
                            mScheme_H2 = new Scheme_H2();

                        }
                        while ((line = sr.ReadLine()) != null)
                        {
                            String key = getKey(line);
                            if (key != null)
                            {
                                switch (key)
                                {
                                    case "pinyin_pic":
                                        mScheme_H2.pinyin_pic = getVal(line);
                                        break;
                                    case "pinyin_layout_horizontal":
                                        mScheme_H2.pinyin_layout_horizontal = getVal(line);
                                        break;
                                    case "pinyin_layout_vertical":
                                        mScheme_H2.pinyin_layout_vertical = getVal(line);
                                        break;
                                    case "pinyin_marge":
                                        mScheme_H2.pinyin_marge = getVal(line);
                                        break;
                                    case "zhongwen_pic":
                                        mScheme_H2.zhongwen_pic = getVal(line);
                                        break;
                                    case "zhongwen_layout_horizontal":
                                        mScheme_H2.zhongwen_layout_horizontal = getVal(line);
                                        break;
                                    case "zhongwen_layout_vertical":
                                        mScheme_H2.zhongwen_layout_vertical = getVal(line);
                                        break;
                                    case "zhongwen_marge":
                                        mScheme_H2.zhongwen_marge = getVal(line);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            if (line.Equals("[Scheme_V1]"))
                            {
                                break;
                            }
                        }
                    }
                    else if ("[Scheme_V1]".Equals(line))
                    {
                        if (mScheme_V1 == null)
                        {
                            mScheme_V1 = new Scheme_V1();
                        }
                        while ((line = sr.ReadLine()) != null)
                        {
                            String key = getKey(line);
                            if (key != null)
                            {
                                switch (key)
                                {
                                    case "pic":
                                        mScheme_V1.pic = getVal(line);
                                        break;
                                    case "layout_horizontal":
                                        mScheme_V1.layout_horizontal = getVal(line);
                                        break;
                                    case "layout_vertical":
                                        mScheme_V1.layout_vertical = getVal(line);
                                        break;
                                    case "pinyin_marge":
                                        mScheme_V1.pinyin_marge = getVal(line);
                                        break;
                                    case "zhongwen_marge":
                                        mScheme_V1.zhongwen_marge = getVal(line);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            if (line.Equals("[Scheme_V2]"))
                            {
                                break;
                            }
                        }
                    }
                    else if ("[Scheme_V2]".Equals(line))
                    {
                        if (mScheme_V2 == null)
                        {
                            mScheme_V2 = new Scheme_V2();

                        }
                        while ((line = sr.ReadLine()) != null)
                        {
                            String key = getKey(line);
                            if (key != null)
                            {
                                switch (key)
                                {
                                    case "pinyin_pic":
                                        mScheme_V2.pinyin_pic = getVal(line);
                                        break;
                                    case "pinyin_layout_horizontal":
                                        mScheme_V2.pinyin_layout_horizontal = getVal(line);
                                        break;
                                    case "pinyin_layout_vertical":
                                        mScheme_V2.pinyin_layout_vertical = getVal(line);
                                        break;
                                    case "zhongwen_pic":
                                        mScheme_V2.zhongwen_pic = getVal(line);
                                        break;
                                    case "zhongwen_layout_horizontal":
                                        mScheme_V2.zhongwen_layout_horizontal = getVal(line);
                                        break;
                                    case "zhongwen_layout_vertical":
                                        mScheme_V2.zhongwen_layout_vertical = getVal(line);
                                        break;
                                    case "zhongwen_marge":
                                        mScheme_V2.zhongwen_marge = getVal(line);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // [StatusBar] ends Scheme_V2. It is not a recognised header, so it and
                            // every line after it fall to the outer else branch and are skipped.
                            if (line.Equals("[StatusBar]"))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Lines outside known sections, including any before the first header, are
                        // read past one at a time.
                        line = sr.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ReadSougou 异常：" + ex.ToString());
            }
            finally
            {
                // Reader and stream are closed in finally, so skin.ini is released even when
                // parsing throws and the failure path can delete the folder.
                sr.Close();
                sr.Dispose();
                fs.Close();
                fs.Dispose();
                sr = null;
                fs = null;
            }
        }

        /// <summary>
        /// 提起"="之前的字符串（default=NULL）
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private string getKey(String line)
        {
            // getKey and getVal both look for the first '='. A line starting with '=' gives
            // position 0 and therefore no key; a line with no '=' gives -1 and no key.
            int pos = line.IndexOf('=');
            if (pos >= 1)
            {
                return line.Substring(0, pos);
            }
            return null;
        }

        /// <summary>
        /// 提取"="之后的字符串（default=NULL）
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private string getVal(String line)
        {
            int pos = line.IndexOf('=');
            // Uses the same test as getKey, so getVal returns null only where getKey did; the
            // section loops call it only after a key was found.
            if (pos > 0)
            {
                return line.Substring(pos + 1);
            }
            return null;
        }

        /// <summary>
        /// 转换.ssf文件图片至百度主题格式
        /// </summary>
        private void PickImgs()
        {
            try
            {
                // Only files with these four extensions are considered, and the list is taken
                // before any file is handed to ModifyFile or deleted.
                List<String> files = FileUtils.getFileName(targetDir, ".png", ".jpg", ".bmp", ".gif");

                // When the horizontal and vertical schemes name the same image, that one file has
                // to serve as both bar and back, so it is copied to back_temp.png before being
                // passed to ModifyFile as bar.png. Both scheme objects and Scheme_H1's pic must be
                // set, or this comparison throws.
                bool mSameFlag = mScheme_H1.pic.Equals(mScheme_V1.pic);

                foreach (String str in files)
                {
                    // Contains tests the whole path string, so any file whose path includes
                    // "former" is passed to ModifyFile as demo.png and skips the other checks.
                    if (str.Contains("former"))
                    {
                        FileUtils.ModifyFile(str, "demo.png");
                        continue;
                    }
                    if (!mSameFlag)
                    {
                        // EndsWith on the full path matches the scheme's file name, for example
                        // "D:\out\Blue\h.png" matches pic "h.png".
                        if (str.EndsWith(mScheme_H1.pic))
                        {
                            // Any existing bar.png is deleted first, so that name is free for the
                            // ModifyFile call.
                            if (File.Exists(Path.Combine(targetDir, "bar.png")))
                            {
                                FileUtils.DeleteFile(Path.Combine(targetDir, "bar.png"));
                            }
                            FileUtils.ModifyFile(str, "bar.png");
                            continue;
                        }
                        else if (str.EndsWith(mScheme_V1.pic))
                        {
                            if (File.Exists(Path.Combine(targetDir, "back_temp.png")))
                            {
                                FileUtils.DeleteFile(Path.Combine(targetDir, "back_temp.png"));
                            }
                            FileUtils.ModifyFile(str, "back_temp.png");
                            continue;
                        }
                    }
                    else
                    {
                        if (str.EndsWith(mScheme_H1.pic))
                        {
                            // Copy with overwrite set to true, so a back_temp.png already in the
                            // folder does not make the copy fail.
                            File.Copy(str, Path.Combine(targetDir, "back_temp.png"), true);
                            if (File.Exists(Path.Combine(targetDir, "bar.png")))
                            {
                                FileUtils.DeleteFile(Path.Combine(targetDir, "bar.png"));
                            }
                            FileUtils.ModifyFile(str, "bar.png");
                            continue;
                        }
                    }
                    //需要删除文件夹里面可能会有以前产生文件，例如back.png
                    FileUtils.DeleteFile(str);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("PickImgs 异常：" + ex.ToString());
            }
        }

        /// <summary>
        /// bar图片裁剪
        /// </summary>
        private void TrimBitmap()
        {
            try
            {
                //处理候选栏背景图片===>bar.png
                Bitmap bmp_src = new Bitmap(Path.Combine(targetDir, "bar.png"), true);
                // TrimBitmap returns the trimmed image together with the sizes of the borders it
                // removed; the trimmed image then replaces bar.png.
                mBar = PicUtils.TrimBitmap(bmp_src);
                // The source bitmap is disposed before its file is deleted, because a Bitmap
                // loaded from a file keeps that file locked while it lives.
                bmp_src.Dispose();
                bmp_src = null;
                FileUtils.DeleteFile(Path.Combine(targetDir, "bar.png"));
                mBar.bitmap.Save(Path.Combine(targetDir, "bar.png"));
                mBar.bitmap.Dispose();
                mBar.bitmap = null;

                //处理候选栏背景图片===>back.png
                if (!string.IsNullOrEmpty(mScheme_V1.pic))
                {
                    Bitmap back_temp = new Bitmap(Path.Combine(targetDir, "back_temp.png"), true);

                    string[] LH = mScheme_V1.layout_horizontal.Split(',');
                    string[] LV = mScheme_V1.layout_vertical.Split(',');

                    int x = int.Parse(LH[1]);
                    int y = int.Parse(LH[2]);
                    int width = int.Parse(LV[1]);
                    int height = int.Parse(LV[2]);

                    back_temp.Dispose();
                    back_temp = null;
                    mPanel.bitmap.Save(Path.Combine(targetDir, "back.png"));
                    FileUtils.DeleteFile(Path.Combine(targetDir, "back_temp.png"));
                }

            }
            catch (Exception ex)
            {
                throw new Exception("TrimBitmap 异常：" + ex.ToString());
            }
        }

        /// <summary>
        /// 输出百度主题相关文件---Info.txt
        /// </summary>
        /// <param name="dir"></param>
        private void OutputBaiduInfo(String dir)
        {
            // Info.txt takes its name and description from [General]. mGeneral must exist, which
            // needs a [General] section in this skin or in one parsed earlier by this instance.
            string outputFile = Path.Combine(dir, "Info.txt");
            // The writer is created outside the try, so a failure to create the file is not
            // wrapped with this method's name; once created, it is closed in finally.
            StreamWriter sw = new StreamWriter(outputFile);
            try
            {
                sw.WriteLine("Name=" + mGeneral.skin_name);
                sw.WriteLine("Author=Baidu");
                sw.WriteLine("Description=" + mGeneral.skin_info);
                sw.WriteLine("MinImeCode=1");
            }
            catch (Exception ex)
            {
                throw new Exception("OutputBaiduInfo 异常：" + ex.ToString());
            }
            finally
            {
                sw.Close();
            }
        }

        /// <summary>
        /// 输出百度主题相关文件---Token.txt
        /// </summary>
        /// <param name="dir"></param>
        private void OutputBaiduToken(String dir)
        {
            string outputFile = Path.Combine(dir, "Token.txt");
            StreamWriter sw = new StreamWriter(outputFile);
            try
            {
                // The token is the current time as a Windows file time, a count of 100-nanosecond
                // intervals written in decimal, so it differs from run to run.
                sw.WriteLine(DateTime.Now.ToFileTime().ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("OutputBaiduToken 异常：" + ex.ToString());
            }
            finally
            {
                sw.Close();
            }
        }

        /// <summary>
        /// 输出百度主题相关文件---css.ini
        /// </summary>
        /// <param name="dir"></param>
        private void OutputBaiduCss(String dir)
        {
            // css.ini is rebuilt from scratch on every conversion, because StreamWriter on a path
            // overwrites an existing file.
            string outputFile = Path.Combine(dir, BaiduIni);
            StreamWriter sw = new StreamWriter(outputFile);
            try
            {
                // WritePANEL must run first: it sets INPUT_COLOR for WriteINPUT and backFlag for
                // CheckBiThemeFiles, and it writes back.png. Each section is followed by one blank
                // line.
                WritePANEL(sw);
                sw.WriteLine();
                WriteCAND(sw);
                sw.WriteLine();
                WriteLIST(sw);
                sw.WriteLine();
                WriteINPUT(sw);
                sw.WriteLine();
                WriteKEY(sw);
                sw.WriteLine();
                WriteMORE(sw);
                sw.WriteLine();
                // Besides writing [BAR], WriteBAR replaces bar.png with the trimmed bar image.
                WriteBAR(sw);
                sw.WriteLine();
                WriteLINE(sw);
                sw.WriteLine();
                WriteSWITCH(sw);
            }
            catch (Exception ex)
            {
                throw new Exception("OutputCss 异常：" + ex.ToString());
            }
            finally
            {
                sw.Close();
            }
        }


        private void WritePANEL(StreamWriter sw)
        {
            sw.WriteLine("[PANEL]");
            Bitmap bmp_src = null;
            Bitmap temp = null;
            String[] hori = null;
            String[] vert = null;

            // The panel image comes from Scheme_V2's zhongwen_pic if that is set, otherwise from
            // Scheme_V1's pic. mScheme_V2 is always read, and mScheme_V1 is read when zhongwen_pic
            // is empty, so a section that was never parsed leaves its object null and fails the
            // conversion.
            if (!String.IsNullOrEmpty(mScheme_V2.zhongwen_pic))
            {
                bmp_src = new Bitmap(Path.Combine(targetDir, mScheme_V2.zhongwen_pic), true);
                hori = mScheme_V2.zhongwen_layout_horizontal.Split(',');
                vert = mScheme_V2.zhongwen_layout_vertical.Split(',');
            }
            else if (!String.IsNullOrEmpty(mScheme_V1.pic))
            {
                bmp_src = new Bitmap(Path.Combine(targetDir, mScheme_V1.pic), true);
                hori = mScheme_V1.layout_horizontal.Split(',');
                vert = mScheme_V1.layout_vertical.Split(',');
            }
            else
            {
                throw new Exception("WritePANEL 不支持的主题");
            }

            // Index 1 and 2 of the horizontal layout give the left and right insets, and of the
            // vertical layout the top and bottom insets, passed to CropBitmap. If a malformed
            // layout makes them throw, the source is disposed first, so the failure path can
            // delete its file.
            int left, right, up, down;
            try
            {
                left = int.Parse(hori[1]);
                right = int.Parse(hori[2]);
                up = int.Parse(vert[1]);
                down = int.Parse(vert[2]);

                temp = PicUtils.CropBitmap(bmp_src, up, down, left, right);
            }
            catch (Exception)
            {
                bmp_src.Dispose();
                throw;
            }
            // When the crop has no pixels, the colour is taken from the single source pixel at
            // (left, up). Convert.ToString of an ARGB int in base 16 gives eight hex digits for an
            // opaque pixel, for example "ff3366cc".
            if (temp.Height == 0 || temp.Width == 0)
            {
                INPUT_COLOR = Convert.ToString(bmp_src.GetPixel(left, up).ToArgb(), 16).Replace("0x", "");
            }
            else
            {
                INPUT_COLOR = PicUtils.GetRGB(temp);
            }
            // A result of exactly six digits gets an opaque "ff" alpha in front, so "3366cc"
            // becomes "ff3366cc".
            if (INPUT_COLOR.Length == 6)
            { //主题色调
                INPUT_COLOR = INPUT_COLOR.Insert(0, "ff");
            }
            // Index 0 of the horizontal layout chooses the mode. "1" writes SCALE=3 and sets
            // backFlag so that CheckBiThemeFiles keeps back.png; any other value writes only the
            // colour and leaves backFlag false, so back.png is deleted before packing.
            switch (hori[0])
            {
                case "1":   //拉伸
                    sw.WriteLine("SCALE=3");
                    sw.WriteLine("BACK_NM=" + INPUT_COLOR);
                    backFlag = true;
                    break;
                case "0":
                    sw.WriteLine("BACK_NM=" + INPUT_COLOR);
                    backFlag = false;
                    break;
                default:
                    sw.WriteLine("BACK_NM=" + INPUT_COLOR);
                    backFlag = false;
                    break;
            }

            // The source is disposed before back.png is deleted and rewritten, which releases its
            // file lock in case the panel image is back.png itself.
            if (bmp_src != null)
            {
                bmp_src.Dispose();
                bmp_src = null;
            }
            if (File.Exists(Path.Combine(targetDir, "back.png")))
            {
                FileUtils.DeleteFile(Path.Combine(targetDir, "back.png"));
            }
            if (temp != null)
            {
                // The cropped image becomes the new back.png, which CheckBiThemeFiles requires to
                // be present.
                temp.Save(Path.Combine(targetDir, "back.png"));
                temp.Dispose();
                temp = null;
            }

        }

        private void WriteBAR(StreamWriter sw)
        {
            sw.WriteLine("[BAR]");

            Bitmap bmp_src = null;
            string[] hori = null;
            string[] vert = null;

            int t, b, h1, l, r, w1;
            string paddingUp;

            // The bar image comes from Scheme_H1's pic, otherwise from Scheme_H2's pinyin_pic. As
            // in WritePANEL, a scheme object that was never parsed is null and makes the
            // conversion fail.
            if (!String.IsNullOrEmpty(mScheme_H1.pic))
            {
                bmp_src = new Bitmap(Path.Combine(targetDir, mScheme_H1.pic), true);
                hori = mScheme_H1.layout_horizontal.Split(',');
                vert = mScheme_H1.layout_vertical.Split(',');
            }
            else if (!String.IsNullOrEmpty(mScheme_H2.pinyin_pic))
            {
                bmp_src = new Bitmap(Path.Combine(targetDir, mScheme_H2.pinyin_pic), true);
                hori = mScheme_H2.pinyin_layout_horizontal.Split(',');
                vert = mScheme_H2.pinyin_layout_vertical.Split(',');
            }
            else
            {
                throw new Exception("WriteBAR 不支持的主题");
            }
            // The border sizes returned with the trimmed bitmap shift the layout insets from the
            // source image into the trimmed one.
            mBar = PicUtils.TrimBitmap(bmp_src);
            // Example: vertical layout "0,10,12" on a trimmed bar 40 pixels high, with 2 pixels
            // trimmed above and 3 below, gives t = 8, b = 9 and h1 = 40 - 8 - 9 = 23. l, r and w1
            // follow the same way from the horizontal layout.
            t = int.Parse(vert[1]) - mBar.borderUp;//不健壮...
            b = int.Parse(vert[2]) - mBar.borderDown;
            h1 = mBar.bitmap.Height - t - b;

            l = int.Parse(hori[1]) - mBar.borderLeft;
            r = int.Parse(hori[2]) - mBar.borderRight;
            w1 = mBar.bitmap.Width - l - r;

            // Mode "1" gives SCALE=3 and mode "0" gives SCALE=9, both followed by INNER_RECT as
            // left, top, width and height; any other value gives SCALE=1 and no INNER_RECT.
            switch (hori[0])
            {
                case "1":
                    sw.WriteLine("SCALE=3");
                    sw.WriteLine("INNER_RECT=" + l + "," + t + "," + w1 + "," + h1);
                    break;
                case "0":
                    sw.WriteLine("SCALE=9");
                    sw.WriteLine("INNER_RECT=" + l + "," + t + "," + w1 + "," + h1);
                    break;
                default:
                    sw.WriteLine("SCALE=1");
                    break;
            }

            // The top padding is measured on the trimmed image, so it matches the bar.png that is
            // saved below.
            paddingUp = PicUtils.GetPaddingUp(mBar.bitmap);
            sw.WriteLine("PADDING=0," + paddingUp + ",0,0");


            if (bmp_src != null)
            {
                bmp_src.Dispose();
                bmp_src = null;
            }
            // The source is already disposed at this point, so bar.png can be deleted even if it
            // was the source image, and the trimmed image takes its name.
            if (File.Exists(Path.Combine(targetDir, "bar.png")))
            {
                FileUtils.DeleteFile(Path.Combine(targetDir, "bar.png"));
            }
            mBar.bitmap.Save(Path.Combine(targetDir, "bar.png"));
            mBar.bitmap.Dispose();
            mBar = null;
        }

        private void WriteCAND(StreamWriter sw)
        {
            sw.WriteLine("[CAND]");

            // Replace with start 0 and count 2 changes only an "ff" in the first two characters,
            // for example "ff3366cc" becomes "8c3366cc"; other text is left as it is. A colour
            // shorter than two characters, including a missing one, makes Replace throw and fails
            // the conversion.
            StringBuilder comb = new StringBuilder(mDisplay.zhongwen_color);
            comb.Replace("ff", "8c", 0, 2);  //8c:透明度 55%
            sw.WriteLine("BACK_HL=" + comb);
            // The highlighted candidate uses the first-candidate colour, while normal candidates
            // use the plain text colour.
            sw.WriteLine("FONT_HL=" + mDisplay.zhongwen_first_color);
            sw.WriteLine("FONT_NM=" + mDisplay.zhongwen_color);
        }

        private void WriteLIST(StreamWriter sw)
        {
            sw.WriteLine("[LIST]");

            // Same alpha swap as in WriteCAND, but to "89"; the border and both font colours keep
            // the unchanged text colour.
            StringBuilder comb = new StringBuilder(mDisplay.zhongwen_color);
            comb.Replace("ff", "89", 0, 2);  //89:透明度 54%

            sw.WriteLine("BORD_NM=" + mDisplay.zhongwen_color);
            sw.WriteLine("BACK_HL=" + comb);
            sw.WriteLine("FONT_HL=" + mDisplay.zhongwen_color);
            sw.WriteLine("FONT_NM=" + mDisplay.zhongwen_color);
        }
        private void WriteINPUT(StreamWriter sw)
        {
            sw.WriteLine("[INPUT]");
            // INPUT_COLOR is the panel colour WritePANEL just computed, so the input area
            // background matches the panel.
            if (null != INPUT_COLOR)
            {
                sw.WriteLine("BACK_NM=" + INPUT_COLOR);
            }
            sw.WriteLine("FONT_NM=" + mDisplay.pinyin_color);
        }
        private void WriteKEY(StreamWriter sw)
        {
            sw.WriteLine("[KEY]");
            // All four KEY colours reuse the candidate text colour from [Display].
            sw.WriteLine("BACK_HL=" + mDisplay.zhongwen_color);
            sw.WriteLine("BACK_NM=" + mDisplay.zhongwen_color);
            sw.WriteLine("FONT_HL=" + mDisplay.zhongwen_color);
            sw.WriteLine("FONT_NM=" + mDisplay.zhongwen_color);
        }
        private void WriteMORE(StreamWriter sw)
        {
            sw.WriteLine("[MORE]");
            // Same "89" alpha swap as in WriteLIST, used only for the highlighted background.
            StringBuilder comb = new StringBuilder(mDisplay.zhongwen_color);
            comb.Replace("ff", "89", 0, 2);  //89:透明度 54%

            sw.WriteLine("BACK_HL=" + comb.ToString());// 更多按钮的主题色
            sw.WriteLine("BACK_NM=" + mDisplay.zhongwen_color);
            sw.WriteLine("FONT_HL=" + mDisplay.zhongwen_first_color); //更多按钮的字体色
            sw.WriteLine("FONT_NM=" + mDisplay.zhongwen_color);

        }
        private void WriteLINE(StreamWriter sw)
        {
            sw.WriteLine("[LINE]");
            // The line colour reuses the first-candidate colour.
            sw.WriteLine("FONT_NM=" + mDisplay.zhongwen_first_color);
        }
        private void WriteSWITCH(StreamWriter sw)
        {
            sw.WriteLine("[SWITCH]");
            // A fixed SWITCH section ends the file, with a trailing empty line.
            sw.WriteLine("TYPE=0");
            sw.WriteLine("");
        }

        /// <summary>
        /// 检查主题文件是否去除多余文件
        /// </summary>
        private void CheckBiThemeFiles()
        {
            try
            {

                string demoPath = Path.Combine(targetDir, "demo.png");
                string barPath = Path.Combine(targetDir, "bar.png");
                string backPath = Path.Combine(targetDir, "back.png");
                string info = Path.Combine(targetDir, "Info.txt");
                string token = Path.Combine(targetDir, "Token.txt");
                string cssini = Path.Combine(targetDir, BaiduIni);

                // The folder must hold back.png, Info.txt, Token.txt and css.ini. bar.png is kept
                // when present but is not required here. If any required file is missing, nothing
                // is deleted and the theme fails.
                if (File.Exists(backPath) && File.Exists(info) && File.Exists(token) && File.Exists(cssini))
                {
                    // Names are compared exactly with paths built by Path.Combine(targetDir, ...),
                    // so they have to come back from GetDirFileNames in that same form for the
                    // keep list to work.
                    List<String> fileNames = FileUtils.GetDirFileNames(targetDir);

                    foreach (String file in fileNames)
                    {
                        // The list was taken before this loop, so a file handed to ModifyFile is
                        // not visited again under its new name.
                        if (file.Contains("former"))
                        {
                            FileUtils.ModifyFile(file, "demo.png");
                        }
                        else if (!file.Equals(barPath) && !file.Equals(info) && !file.Equals(token) && !file.Equals(cssini))
                        {
                            // back.png survives only when WritePANEL chose stretch mode; backFlag
                            // is cleared once it has been used.
                            if (file.Equals(backPath) && backFlag)
                            {

                                backFlag = false;
                            }
                            else
                            {
                                // Everything else, such as skin.ini and the source images, is
                                // deleted so that it does not end up in the archive.
                                FileUtils.DeleteFile(file);
                            }

                        }
                    }
                }
                else
                {
                    throw new Exception("缺少必要文件");
                }

            }
            catch (Exception ex)
            {
                throw new Exception("CheckBiThemeFiles 异常：" + ex.ToString());
            }


        }
        /// <summary>
        /// 主题打包
        /// </summary>
        private void PackBaiduTheme()
        {
            try
            {
                // The archive is written beside the folder, for example "D:\out\Blue" gives
                // "D:\out\Blue.bdt".
                ZipClass.ZipDir(targetDir, targetDir + ".bdt");
            }
            catch (Exception ex)
            {
                throw new Exception("PackBaiduTheme 异常：" + ex.ToString());
            }
            // The folder is removed only after zipping succeeded. This call sits outside the try,
            // so an exception here carries no PackBaiduTheme prefix.
            FileUtils.DeleteDirectory(targetDir);


        }

        /// <summary>
        /// 拾取RGB值
        /// </summary>
        private string GetRGB()
        {
            // Reads one pixel of back.png one step inside the Scheme_H1 insets: for horizontal
            // "0,5,5" and vertical "0,3,3" it samples (6, 4). The ARGB value is returned as hex,
            // for example "ff3366cc" for an opaque pixel.
            Bitmap body = new Bitmap(Path.Combine(targetDir, "back.png"), true);
            string[] hori = mScheme_H1.layout_horizontal.Split(',');
            string[] vert = mScheme_H1.layout_vertical.Split(',');

            int x = int.Parse(hori[1]) + 1;
            int y = int.Parse(vert[1]) + 1;

            Color mColor = body.GetPixel(x, y);
            string str = Convert.ToString(mColor.ToArgb(), 16);

            body.Dispose();
            body = null;
            return str;
        }

        private String GetINNER_RECT()
        {
            // Uses the same sampling as GetRGB, but on bar.png, and likewise returns the pixel
            // colour as an ARGB hex string.
            Bitmap body = new Bitmap(Path.Combine(targetDir, "bar.png"), true);

            string[] hori = mScheme_H1.layout_horizontal.Split(',');
            string[] vert = mScheme_H1.layout_vertical.Split(',');
            int x = int.Parse(hori[1]) + 1;
            int y = int.Parse(vert[1]) + 1;

            Color mColor = body.GetPixel(x, y);
            string str = Convert.ToString(mColor.ToArgb(), 16);

            body.Dispose();
            body = null;

            return str;

        }

        /// <summary>
        /// 获取转换失败的主题清单
        /// </summary>
        /// <returns></returns>
        public List<String> GetFailThemes()
        {
            // Returns the list itself rather than a copy, so the caller sees later additions and
            // any changes the caller makes remain in the list.
            return failThemes;
        }
        /// <summary>
        /// 获取转换成功的主题清单
        /// </summary>
        /// <returns></returns>
        public List<string> GetSuccessThemes()
        {
            // Returns the live success list; it holds one entry for each packed theme, in the
            // order they were converted.
            return successThemes;
        }
        #endregion
    }
}
