/*
 * A Bitmap plus separate width and height values that nothing keeps in sync.
 */
using System.Drawing;

namespace Sougou2Baidu
{
    public class MyPanel
    {
        public Bitmap bitmap { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }
}
