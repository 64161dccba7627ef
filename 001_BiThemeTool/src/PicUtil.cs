/*
 * Bitmap helpers built on GDI+: two trimming overloads, and three scans that read alpha or colour
 * to size an image. GetBulgeHeight and RemoveTransBorder copy the locked pixel data into a byte
 * array and read the alpha byte of each pixel. Both unlock the bitmap in a finally block.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace BiThemeTool
{
    class PicUtil
    {
        public static Bitmap Crop(Bitmap bitmap, int left, int right, int bottom)
        {
            // Keeps the top edge; e.g. a 100x50 source with left 10, right 5, bottom 3 yields the
            // region (10, 0, 85, 47).
            Rectangle rect = new Rectangle(left, 0, bitmap.Width - left - right, bitmap.Height - bottom);
            Bitmap destinationBitmap = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);

            Graphics graphicsObject = Graphics.FromImage(destinationBitmap);
            graphicsObject.DrawImage(bitmap, 0, 0, rect, GraphicsUnit.Pixel);
            graphicsObject.Dispose();

            // The source is disposed here, so callers must not use it afterwards; the
            // five-argument overload leaves it alive.
            bitmap.Dispose();
            return destinationBitmap;
        }

        public static Bitmap Crop(Bitmap bitmap, int left, int right, int bottom, int up)
        {
            // Also trims 'up' rows from the top; the source stays owned by the caller.
            Rectangle rect = new Rectangle(left, up, bitmap.Width - left - right, bitmap.Height - bottom - up);
            Bitmap destinationBitmap = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);

            Graphics graphicsObject = Graphics.FromImage(destinationBitmap);
            graphicsObject.DrawImage(bitmap, 0, 0, rect, GraphicsUnit.Pixel);
            graphicsObject.Dispose();
            return destinationBitmap;
        }

        /// <summary>
        /// 判断图片向上凸出的高度
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        static public int GetBulgeHeight(Bitmap source)
        {
            BitmapData sourceData = null;

            // start ends as the first row holding any visible pixel, and end as the first row that
            // is nearly fully visible.
            int start = int.MaxValue, end = 0;
            int width = 0;
            try
            {
                sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] pixelBuffer = new byte[sourceData.Stride * sourceData.Height];
                Marshal.Copy(sourceData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
                for (int y = 0; y < sourceData.Height; ++y)
                {
                    for (int x = 0; x < sourceData.Width; ++x)
                    {
                        // Format32bppArgb stores bytes as B, G, R, A, so offset 3 is alpha; rows
                        // are indexed by Stride, which may include padding.
                        byte alpha = pixelBuffer[y * sourceData.Stride + 4 * x + 3];
                        if (alpha != 0)
                        {
                            width += 1;
                            if (y < start)
                            {
                                start = y;
                            }
                        }

                    }
                    // A row counts as full when at most 5 of its pixels are transparent; e.g. on a
                    // 40-pixel-wide image, rows 0-4 empty, rows 5-11 holding a narrow tab and row
                    // 12 full give start 5 and end 12.
                    if (width >= (sourceData.Width - 5))
                    {
                        end = y;
                        break;
                    }

                    width = 0;
                }
            }
            finally
            {
                if (sourceData != null)
                    source.UnlockBits(sourceData);
            }
            // With the example above h is 7. If the first visible row is already full, h is 0. If
            // no row is full, end stays 0 and h is not positive. Both cases are reported as 0.
            int h = end - start;
            if (h > 0 && h < sourceData.Height)
                return h;
            else
                return 0; //不是凸出图片
        }
        /// <summary>
        /// 移除透明边框
        /// </summary>
        /// <param name="source"></param>
        static public Bitmap RemoveTransBorder(Bitmap source)
        {
            Rectangle rect = new Rectangle();
            BitmapData sourceData = null;
            try
            {
                sourceData = source.LockBits(
                    new Rectangle(0, 0, source.Width, source.Height),
                    ImageLockMode.ReadOnly,
                    PixelFormat.Format32bppArgb);
                byte[] pixelBuffer = new byte[sourceData.Stride * sourceData.Height];
                Marshal.Copy(sourceData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
                // Bounds of all pixels with nonzero alpha, as inclusive indices.
                int left = int.MaxValue, right = 0, top = int.MaxValue, bottom = 0;
                for (int y = 0; y < sourceData.Height; ++y)
                {
                    for (int x = 0; x < sourceData.Width; ++x)
                    {
                        byte alpha = pixelBuffer[y * sourceData.Stride + 4 * x + 3];
                        if (alpha != 0)
                        {
                            if (x < left)
                                left = x;
                            if (x > right)
                                right = x;
                            if (y < top)
                                top = y;
                            if (y > bottom)
                                bottom = y;
                        }
                    }
                }

                if (right < left || bottom < top)
                    return null;
                // Adding 1 turns the inclusive right and bottom into exclusive edges; visible
                // pixels at x 3..7 and y 2..4 give a 5x3 rectangle at (3, 2).
                rect = Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
            }
            finally
            {
                if (sourceData != null)
                    source.UnlockBits(sourceData);
            }
            // The source is not disposed; the caller keeps ownership of both bitmaps.
            Bitmap result = new Bitmap(rect.Width, rect.Height);
            Rectangle targetRect = new Rectangle(0, 0, rect.Width, rect.Height);
            Graphics graphics = Graphics.FromImage(result);
            try
            {
                graphics.DrawImage(source, targetRect, rect, GraphicsUnit.Pixel);
            }
            finally
            {
                if (graphics != null)
                    graphics.Dispose();
            }
            return result;
        }

        static public int Measure(Bitmap bitmap)
        {
            // 从左往右数x个像素，在Y = height - 1坐标处的颜色值不为白色开始，到底图片有多宽
            System.Drawing.Color color;
            // The first 10 columns are never examined. If Width is 10 or less, 10 is returned, and
            // if the bottom row is white from there on, Width is returned.
            int w = 10;
            
            for (; w < bitmap.Width; w++)
            {
                color = bitmap.GetPixel(w, bitmap.Height - 1);
                // ToArgb compares alpha too, so a transparent pixel counts as not white.
                if (color.ToArgb() != System.Drawing.Color.White.ToArgb())
                    break;
            }

            return w;
        }

    }
}
