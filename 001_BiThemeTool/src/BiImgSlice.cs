/*
 * Reads a sectioned text file into slice records and can also load the PNG of the same name beside
 * it. A [GLOBAL] section supplies USE_ALPHA. Every other bracketed header starts a new slice, and
 * its SOURCE_RECT, INNER_RECT and SCALE lines fill that slice's fields until the next header.
 * Slices are collected in file order. Any failure while reading shows the error and ends the
 * process.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
[Serializable]
public class BiImgSlice
{
    public BiImgSlice() { }
    public BiImgSlice(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// 从 file 中加载切片设置, file 是一个配置文件,每行包含一条切片记录,切片记录包含了相对应图像的对应区域
    /// </summary>
    /// <param name="path">文件名</param>
    /// <param name="getImage">是否获取图像</param>
    /// <param name="useAlpha">是否使用透明度, -1 表示文件中没有配置, 0 表示不使用, 1 反之</param>
    /// <param name="slicesName">该切片配置的名称</param>
    /// <param name="img">如果 getImage 为 true, 则返回图像, 否则则为 null</param>
    public static List<BiImgSlice> LoadSlices(string path, bool getImage, out int useAlpha, out string slicesName, out Image img)
    {
        // The out values are set before the try because the catch falls through to the return.
        // useAlpha becomes -1 once the file is open and stays -1 when no USE_ALPHA line is found.
        List<BiImgSlice> ls = null;
        
        useAlpha = 0;
        slicesName = null;
        img = null;

        try
        {
            // The name is the file name without folder or extension, split on the directory
            // separator: "C:\\a\\key.ini" gives "key". A name without '.' makes Substring throw.
            slicesName = path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            slicesName = slicesName.Substring(0, slicesName.LastIndexOf('.'));
            img = null;

            using (var sr = new StreamReader(path, true))
            {
                useAlpha = -1;
                string s = null;
                BiImgSlice iSlice = null;
                while (!sr.EndOfStream)
                {
                    s = sr.ReadLine();
                    if (s != null && s.StartsWith("[") && s.EndsWith("]"))
                    {
                        if (s == "[GLOBAL]")
                        {
                            s = sr.ReadLine();
                            // Every line up to the first USE_ALPHA= line is consumed here, headers
                            // included. A header passed over this way starts no slice.
                            while ((s == null || s == "" || !s.StartsWith("USE_ALPHA=")) && !sr.EndOfStream)
                            {
                                s = sr.ReadLine();
                            }
                            if (s != null && s.StartsWith("USE_ALPHA="))
                            {
                                // "USE_ALPHA=1" gives 1. Text that is not an integer throws and
                                // ends in the catch.
                                useAlpha = int.Parse(s.Substring("USE_ALPHA=".Length));
                            }
                        }
                        else
                        {
                            if (ls == null)
                            {
                                ls = new List<BiImgSlice>();
                            }
                            // A new header closes the slice being filled. The last slice is added
                            // after the loop.
                            if (iSlice != null)
                            {
                                ls.Add(iSlice);
                            }
                            iSlice = new BiImgSlice();
                            // The brackets are cut off, so "[ab]" gives the name "ab".
                            iSlice.name = s.Substring(1, s.Length - 2);
                        }
                    }
                    else
                    {
                        // Lines before the first slice header, blank lines and unknown keys change
                        // nothing.
                        if (s != null && s != "" && iSlice != null)
                        {
                            string[] array = null;
                            int mode = 0;//0:default 1:SOURCE_RECT 2:INNER_RECT 3:SCALE
                            if (s.StartsWith("SOURCE_RECT="))
                            {
                                // Each character of ", " is a separator of its own, so values need
                                // exactly one comma or one space between them. "0,0,40,20" gives
                                // four values, while "0, 0" yields an empty entry that int.Parse
                                // rejects.
                                array = s.Substring("SOURCE_RECT=".Length).Split(", ".ToCharArray());
                                mode = 1;
                            }
                            else if (s.StartsWith("INNER_RECT="))
                            {
                                array = s.Substring("INNER_RECT=".Length).Split(", ".ToCharArray());
                                mode = 2;
                            }
                            else if (s.StartsWith("SCALE="))
                            {
                                array = s.Substring("SCALE=".Length).Split(", ".ToCharArray());
                                mode = 3;
                            }

                            if (mode == 1 || mode == 2)
                            {
                                // Fewer than four values leave the rectangle at its default.
                                // Values after the fourth are ignored.
                                if (array.Length >= 4)
                                {
                                    Rectangle r;
                                    r = new Rectangle();
                                    r.X = int.Parse(array[0]);
                                    r.Y = int.Parse(array[1]);
                                    r.Width = int.Parse(array[2]);
                                    r.Height = int.Parse(array[3]);
                                    if (mode == 1)
                                    {
                                        iSlice.srcRect = r;
                                    }
                                    else
                                    {
                                        iSlice.innerRect = r;
                                    }
                                }
                            }
                            else if (mode == 3)
                            {
                                // Five values are needed, and any nonzero one becomes true:
                                // "1,0,0,2,0" gives true, false, false, true, false. With fewer
                                // values, scales stays null.
                                if (array.Length >= 5)
                                {
                                    bool[] bArray = new bool[5];
                                    for (int i = 0; i < 5; i++)
                                    {
                                        bArray[i] = (int.Parse(array[i]) == 0 ? false : true);
                                    }
                                    iSlice.scales = bArray;
                                }
                            }
                        }
                    }
                }
                sr.Close();

                // A readable file without slices returns an empty list rather than null.
                if (ls == null)
                {
                    ls = new List<BiImgSlice>();
                }
                if (iSlice != null)
                {
                    ls.Add(iSlice);
                }

                if (ls.Count > 0)
                {
                    if (getImage)
                    {
                        // The PNG shares the folder and base name: C:\a\key.ini leads to
                        // C:\a\key.png. A missing PNG throws into the catch.
                        string picPath = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1) + slicesName+".png";
                        // FileShare.ReadWrite lets other handles on the PNG stay open, writers
                        // included.
                        FileStream fs = new FileStream(picPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        // An image read from a stream needs that stream for its whole life, so a
                        // copy is kept and the stream closed.
                        using (Image loaded = Image.FromStream(fs))
                        {
                            img = new Bitmap(loaded);
                        }
                        fs.Close();
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Exit ends the process with code 0, so the return below is reached only when nothing
            // threw.
            System.Windows.Forms.MessageBox.Show(e.Message + "\n点击确定后程序将退出!");
            Environment.Exit(0);
        }
        return ls;
    }
    public string name;
    /// <summary>
    /// A section without a SOURCE_RECT or INNER_RECT line leaves that field at Rectangle's default
    /// of all zeros.
    /// </summary>
    public Rectangle srcRect;
    public Rectangle innerRect;
    public bool[] scales;
}
