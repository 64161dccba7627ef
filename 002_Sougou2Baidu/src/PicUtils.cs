/*
 * Measures and crops 32-bit ARGB images by their transparency. TrimBitmap and RemoveTransBorder
 * lock the pixels, scan the alpha bytes for the bounding box of non-transparent pixels, unlock,
 * and then draw that box into a new bitmap; TrimBitmap also reports the cut margins in a MyBar.
 * CropBitmap cuts fixed margins instead of measured ones. GetMidHeight, GetPaddingUp and
 * GetFirstOpaqueRow probe single columns with GetPixel. GetRGB samples one pixel as a hex string
 * and falls back to RemoveTransBorder when that pixel is all zero. Each call returns a new object
 * or string and leaves the source unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Sougou2Baidu
{
    public class PicUtils
    {
        /// <summary>
        /// 修剪图片的透明部分
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static MyBar TrimBitmap(Bitmap source)
        {

            BitmapData data = null;
            MyBar bar = new MyBar();



            Rectangle rectangle = new Rectangle();
            try
            {
                // Locking as Format32bppArgb gives a four-byte-per-pixel view whatever the source
                // format is, and the alpha offset below relies on that.
                data = source.LockBits(new Rectangle(0, 0, source.Width, source.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                // Stride can exceed Width*4 because rows may be padded, so rows are indexed by
                // Stride and columns by 4*j.
                byte[] bs = new byte[data.Height * data.Stride];

                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bs, 0, bs.Length);


                // The bounds start inverted so that the first opaque pixel sets all four of them.
                int minX = int.MaxValue;
                int maxX = 0;
                int minY = int.MaxValue;
                int maxY = 0;


                for (int i = 0; i < data.Height; i++)
                {
                    for (int j = 0; j < data.Width; j++)
                    {
                        // In memory a Format32bppArgb pixel is stored as B, G, R, A, so the byte
                        // at offset 3 is alpha; any nonzero alpha counts as content.
                        byte alpha = bs[i * data.Stride + 4 * j + 3];
                        if (alpha != 0)
                        {
                            if (j < minX) minX = j;
                            if (j > maxX) maxX = j;
                            if (i < minY) minY = i;
                            if (i > maxY) maxY = i;
                        }
                    }
                }
                // A fully transparent image leaves minX above maxX, so null is returned instead of
                // a MyBar; the finally block still unlocks the bitmap.
                if (maxX < minX || maxY < minY)
                    return null;

                // FromLTRB treats right and bottom as exclusive, so one is added to keep the last
                // opaque column and row. For opaque columns 2..5 the width is 4.
                rectangle = Rectangle.FromLTRB(minX, minY, maxX + 1, maxY + 1);

                // For a height of 10 and maxY 7 this gives 2, the transparent rows 8 and 9.
                bar.borderDown = data.Height - maxY - 1;
                bar.borderUp = minY;
                bar.borderLeft = minX;
                // For a width of 10 and maxX 5, columns 6 to 9 are transparent, giving 4.
                bar.borderRight = data.Width - maxX - 1;

            }
            finally
            {
                if (data != null)
                    source.UnlockBits(data);
            }


            // The new Bitmap defaults to 32bppArgb, so transparent pixels inside the box stay
            // transparent after drawing.
            Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height);
            Rectangle cropRect = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(source, cropRect, rectangle, GraphicsUnit.Pixel);
            }

            bar.bitmap = bitmap;
            return bar;
        }


        /// <summary>
        /// 获取中部的高度
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string GetMidHeight(Bitmap source)
        {

            // Scans the middle column downward; midHeight tracks the last transparent row above
            // the first opaque one. If rows 0 to 2 are transparent and row 3 is opaque, midHeight
            // is 2, and the increment below makes it "3".
            int xpos = source.Width / 2;


            int midHeight = -1;
            byte trans = 1;
            for (int i = 0; i < source.Height; i++)
            {
                Color color = source.GetPixel(xpos, i);
                trans = color.A;
                if (trans != 0)
                {
                    break;
                }
                else
                {
                    midHeight = i;
                 }
            }

            // When row 0 is already opaque the loop never assigns, so the result is 0. A fully
            // transparent column gives Height.
            midHeight += 1;

            return midHeight.ToString();
        }

        public static bool Match(int p1, int p2)
        {
            // True within two pixels either way: Match(10, 12) holds and Match(10, 13) does not.
            if (Math.Abs(p1 - p2) <= 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 获取距离上边框的像素数
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string GetPaddingUp(Bitmap source)
        {
            int resultY = 0;
            // Starts out of Match's reach of resultY, so a column with no opaque row ends no scan.
            int previousY = -3;
            // The first scan walks columns leftward from a quarter of the width down to column 6;
            // images whose quarter point is 5 or less skip it.
            int pointX = source.Width / 4;

           
            //进行横向扫描
            bool isFoundUp = false;
            for (int i = pointX; i > 5; i--)
            {
                for (int j = 0; j < source.Height; j++)
                {

                    Color color = source.GetPixel(i, j);
                    // j >= resultY only accepts a first opaque row at least as deep as any seen so
                    // far, so resultY can only grow.
                    if (color.A != 0 && j >= resultY)
                    {
                        previousY = resultY;
                        resultY = j;

                        break;
                    }
                }

                // The scan stops once two successive accepted rows are within two pixels. Example:
                // a first hit at row 8 gives previousY 0, so there is no match; a next column
                // hitting row 9 gives previousY 8 and resultY 9, which match, so "9" is returned.
                // A first hit at row 2 or less matches 0 at once.
                if (Match(previousY, resultY))
                {
                    isFoundUp = true;
                    break;
                }

            }


            if (!isFoundUp)
            {
                //进行纵向扫描
                previousY = 0;
                resultY = 0;
                // The fallback walks rightward from the quarter point and does not break inside a
                // column, so each column moves resultY to its lowest opaque row below the current
                // resultY, and previousY to the row accepted just before that.
                for (int i = pointX; i < source.Width; i++)
                {
                    for (int j = 0; j < source.Height; j++)
                    {
                        Color color = source.GetPixel(i, j);
                        if (color.A != 0 && j > resultY)
                        {
                            previousY = resultY;
                            resultY = j;
                        }
                    }
                    // Rows 3 to 20 opaque give 19 and 20, which match. If the first column has no
                    // opaque pixel below row 0, both values stay 0 and match at once, so "0" is
                    // returned; if no column matches, the last resultY is returned.
                    if (Match(previousY, resultY))
                    {
                        break;
                    }
                }

            }

            return resultY.ToString();
        }

        public static int GetFirstOpaqueRow(Bitmap source, int  x)
        {
            // Returns the first row with nonzero alpha in column x, or Height when the column is
            // fully transparent; an x outside the image makes GetPixel throw.
            int j = 0;
            for (; j < source.Height; j++)
            {

                Color color = source.GetPixel(x, j);
                 
                if (color.A != 0)
                {
                    break;
                }

            }

            return j;
            
        }


        /// <summary>
        /// 移除图片的透明边框
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Bitmap RemoveTransBorder(Bitmap source)
        {

            // Uses the same locked alpha scan and bounding box as TrimBitmap without recording the
            // margins; a fully transparent image returns null.
            BitmapData data = null;
            Rectangle rectangle;
            try
            {
                data = source.LockBits(new Rectangle(0, 0, source.Width, source.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] bs = new byte[data.Height * data.Stride];

                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bs, 0, bs.Length);


                int minX = int.MaxValue;
                int maxX = 0;
                int minY = int.MaxValue;
                int maxY = 0;


                for (int i = 0; i < data.Height; i++)
                {
                    for (int j = 0; j < data.Width; j++)
                    {
                        byte alpha = bs[i * data.Stride + 4 * j + 3];
                        if (alpha != 0)
                        {
                            if (j < minX) minX = j;
                            if (j > maxX) maxX = j;
                            if (i < minY) minY = i;
                            if (i > maxY) maxY = i;
                        }
                    }
                }
                if (maxX < minX || maxY < minY)
                    return null;

                rectangle = Rectangle.FromLTRB(minX, minY, maxX + 1, maxY + 1);

            }
            finally
            {
                if (data != null)
                    source.UnlockBits(data);
            }


            Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height);
            Rectangle cropRect = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(source, cropRect, rectangle, GraphicsUnit.Pixel);
            }

            return bitmap;
        }



        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="source"></param>
        /// <param name="up"></param>
        /// <param name="down"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static Bitmap CropBitmap(Bitmap source, int up, int down, int left, int right)
        {

            BitmapData data = null;
            Rectangle rectangle;



            try
            {
                data = source.LockBits(new Rectangle(0, 0, source.Width, source.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] bs = new byte[data.Height * data.Stride];

                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bs, 0, bs.Length);


                int minX, maxX, minY, maxY;

                // Margins are measured inward from each edge: height 50 with up 5 and down 10
                // keeps rows 5 to 39, because FromLTRB excludes maxY.
                minY = up;
                maxY = data.Height - down;


                minX = left;
                maxX = data.Width - right;

                // Overlapping margins are swapped rather than rejected: width 100 with left 70 and
                // right 50 gives maxX 50, so the box becomes columns 50 to 69.
                if (maxX < minX)
                {
                    int tmp = maxX;
                    maxX = minX;
                    minX = tmp;
                }

                if (maxY < minY)
                {
                    int tmp = maxY;
                    maxY = minY;
                    minY = tmp;
                }


                rectangle = Rectangle.FromLTRB(minX, minY, maxX, maxY);

            }
            finally
            {
                if (data != null)
                    source.UnlockBits(data);
            }


            Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height);
            Rectangle cropRect = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(source, cropRect, rectangle, GraphicsUnit.Pixel);
            }

            return bitmap;
        }



        /// <summary>
        /// 获取文字颜色
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static string GetRGB(Bitmap bitmap)
        {

            // Null input yields this six-digit default, while sampled colours are formatted from
            // the full ARGB value.
            string rgb = "ffffff";
            if (bitmap != null)
            {
                int xPos = bitmap.Width / 2;
                int yPos = bitmap.Height / 2;

                Color color = bitmap.GetPixel(xPos, yPos);
                // Convert.ToString with base 16 prints the ARGB int in two's complement without
                // leading zeros: opaque white gives "ffffffff", and red with alpha 0x01 gives
                // "1ff0000".
                rgb = Convert.ToString((color.ToArgb()), 16).Replace("0x", "");
                // Only an ARGB value of exactly zero gives "0"; a transparent pixel with nonzero
                // RGB does not reach this fallback.
                if (rgb.Equals("0"))
                {

                    // The copy is trimmed and then disposed, and the colour is read from the
                    // top-left of the trimmed image. That pixel is the corner of the opaque
                    // bounding box and need not be opaque itself.
                    Bitmap copy = new Bitmap(bitmap);
                    Bitmap trimmed = RemoveTransBorder(copy);
                    copy.Dispose();
                    // When every pixel is transparent, RemoveTransBorder returns null and "0" is
                    // returned.
                    if (trimmed != null)
                    {
                        rgb = Convert.ToString((trimmed.GetPixel(0, 0)).ToArgb(), 16).Replace("0x", "");
                        trimmed.Dispose();
                        trimmed = null;
                    }
                }
            }
            else
            {
                rgb = "ffffff";
            }


            return rgb;
        }
    }
}
