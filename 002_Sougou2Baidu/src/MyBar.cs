/*
 * Result of TrimBitmap: the cropped Bitmap plus how many transparent pixels were cut from each
 * side.
 */
using System.Drawing;

namespace Sougou2Baidu
{
    public class MyBar
    {
        /// <summary>
        /// 裁剪后的
        /// </summary>
        public Bitmap bitmap { get; set; }
        public int borderLeft { get; set; }
        public int borderRight { get; set; }
        public int borderUp { get; set; }
        public int borderDown { get; set; }
    }
}
