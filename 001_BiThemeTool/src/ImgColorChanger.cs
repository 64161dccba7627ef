/*
 * Produces recoloured copies of an image, pixel by pixel, through GetPixel and SetPixel. The two
 * ChangeColor methods replace the RGB of every pixel that is not fully zero, and either keep its
 * alpha or scale it. ChangeBackColor copies the opaque pixels and fills the gap between two opaque
 * runs in each row. Each method disposes its working copy and returns a new bitmap for the caller.
 */
using System.Drawing;
using System.Collections;

namespace BiThemeTool
{
    public class ImgColorChanger
    {

        public ImgColorChanger()
        {
        }

        public Image ChangeColor(Image image,Color newcolor)
        {
            // The working copy is disposed before returning; the result is a separate bitmap.
            Bitmap bitmap = new Bitmap(image);
            Bitmap result;
            int i, j;
            Color pixel;
            Color recoloured;
            result = new Bitmap(bitmap.Size.Width, bitmap.Size.Height);
            for (i = 0; i < bitmap.Height; i++)
            {
                for (j = 0; j < bitmap.Width; j++)
                {
                    pixel = bitmap.GetPixel(j, i);
                    // Only pixels with all four channels at zero are skipped, and those are left
                    // unset in the result.
                    if (pixel.R >0 || pixel.G > 0 || pixel.B > 0 || pixel.A > 0)
                    {
                        recoloured = Color.FromArgb(pixel.A, newcolor.R, newcolor.G, newcolor.B);
                        result.SetPixel(j, i, recoloured);
                    }
                }
            }
            bitmap.Dispose();
            return result;
        }
        /// <summary>
        /// 改变Alph通道颜色
        /// </summary>
        /// <param name="image"></param>
        /// <param name="newcolor"></param>
        /// <returns></returns>
        public Image ChangeColor_A(Image image, Color newcolor)
        {
            Bitmap bitmap = new Bitmap(image);
            Bitmap result;
            int i, j;
            Color pixel;
            Color recoloured;
            result = new Bitmap(bitmap.Size.Width, bitmap.Size.Height);
            for (i = 0; i < bitmap.Height; i++)
            {
                for (j = 0; j < bitmap.Width; j++)
                {
                    pixel = bitmap.GetPixel(j, i);
                    if (pixel.R > 0 || pixel.G > 0 || pixel.B > 0 || pixel.A > 0)
                    {
                        // Alpha is scaled by the new colour's alpha with integer division.
                        // Example: 200 * 128 / 255 = 100.
                        recoloured = Color.FromArgb(pixel.A*newcolor.A/255, newcolor.R, newcolor.G, newcolor.B);
                        result.SetPixel(j, i, recoloured);
                    }
                }
            }
            bitmap.Dispose();
            return result;
        }


        public Image ChangeBackColor(Image image, Color newcolor)
        {
            Bitmap bitmap = new Bitmap(image);
            Bitmap result;
            int i,k,C;
            bool isBack;
            ArrayList ary;
            Color pixel;
            result = new Bitmap(bitmap.Size.Width, bitmap.Size.Height);
            //第一步选出四联通区
            for (i = 0; i < bitmap.Height; i++)
            {
                // Per row, ary collects the x of each transparent-to-opaque start and each
                // opaque-to-transparent end.
                ary = new ArrayList();
                isBack = true;
                for (k = 0; k < bitmap.Width; k++)
                {
                    pixel = bitmap.GetPixel(k, i);
                    if (pixel.A > 0)
                    {
                        // Opaque pixels are copied unchanged; transparent ones are left unset
                        // unless they are filled below.
                        result.SetPixel(k, i, pixel);
                        if (isBack)
                        {
                            ary.Add(k);
                        }
                        isBack = false;
                    }
                    else
                    {
                        if (!isBack)
                        {
                            ary.Add(k);
                        }                      
                        isBack = true;
                    }
                
                }
                // Four entries means two opaque runs that both end before the right edge. Example:
                // opaque 2-4 and 8-9 in a row of width 11 give [2,5,8,10], so x 5 to 7 are filled.
                if (ary.Count == 4)
                {
                    for (C = (int)ary[1]; C < (int)ary[2]; C++)
                    {
                        result.SetPixel(C, i, newcolor);
                    }
                }
            
            }
            bitmap.Dispose();
            return result;
        }
    }
}
