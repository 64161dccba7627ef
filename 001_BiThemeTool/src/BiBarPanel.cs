/*
 * Paints the keyboard's bar strip and stores the bar's theme settings as text. BiBarPanel draws
 * its bar background through BiKeyLable.DrawBarImg with the theme and candidate size given to
 * Init. It then has its parent container draw the candidates on the same Graphics. BiBar holds the
 * bar image, scale, inner rectangle, padding and back colour, and writes them out as a [BAR]
 * section.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BiThemeTool
{
    public class BiBarPanel : Panel
    {
        private ThemeLoader _theme;
        /// <summary>
        /// Candidate area size from Init, passed through to DrawBarImg with the theme.
        /// </summary>
        private Size _candRect;
        public BiBarPanel()
        {
        }
		
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Mono repaints the panel while the container has taken it out (ClearGra under a
            // modal dialog), when there is no container to draw the candidates.
            if (_theme != null && keyBoardCantainer != null)
            {
                DrawStyles(e.Graphics);
                keyBoardCantainer.DrawCandAndList(e.Graphics, this);
            }
        }

        /// <summary>
        /// Until this is called _theme is null, so OnPaint does only the base painting.
        /// </summary>
        public void Init(ThemeLoader theme, Size candRect)
        {
            _theme = theme;
            _candRect = candRect;
        }
        public void DrawStyles(Graphics g)
        {

            // Bounds is in the parent's coordinates; zeroing X and Y gives a rectangle of the same
            // size in the panel's own space.
            Rectangle r = this.Bounds;
            r.X = r.Y = 0;
            BiKeyLable.DrawBarImg(g, r, _theme, _candRect);         
        }
        private BiKeyBoardCantainer keyBoardCantainer
        {
            get
            {
                // Null when the panel sits in any other kind of parent, which OnPaint checks for.
                return Parent as BiKeyBoardCantainer;
            }
        }
    }

     public class BiBar
    {
        
        private string _dir;
        public Image bar;
        public Image bar_n;
         //-1 表示没有设置
        //较特殊,可移动
        public int B_SCALE = -1;
        //按键栏内宽区域
        public Rectangle B_INNER;
        public Rectangle B_INNER_n;
        //color of bar
        public Color B_BACK_NM = Color.Empty;

        public int[] B_PADDING;
        public BiBar(string dir)
        {
            _dir = dir;
        }
        /// <summary>
        /// Writing the section also changes disk: bar.png in _dir is saved from bar, or deleted
        /// when bar is null. For example, SCALE 2 and INNER (1,2,30,40) give
        /// "[BAR]\r\nSCALE=2\r\nINNER_RECT=1,2,30,40\r\n".
        /// </summary>
        public string ToString()
        {
            string content = "[BAR]\r\n";

            string sFile = System.IO.Path.Combine(_dir, "bar.png");
            if (bar != null)
            {
                bar.Save(sFile);
                if (B_SCALE!=-1)
                {
                    content += "SCALE=" + B_SCALE + "\r\n";
                }

                // INNER_RECT is written only when width and height are both non-zero, and PADDING
                // only with exactly four values.
                if (B_INNER.Width != 0 && B_INNER.Height != 0)
                {
                    content += "INNER_RECT=" + B_INNER.X + "," + B_INNER.Y + "," + B_INNER.Width + "," + B_INNER.Height + "\r\n";
                }
                if (B_PADDING != null && B_PADDING.Length == 4)
                {
                    content += "PADDING=" + B_PADDING[0] + "," + B_PADDING[1] + "," + B_PADDING[2] + "," + B_PADDING[3] + "\r\n";
                }
            }
            else
            {
                // 文件存在则删除
                if (System.IO.File.Exists(sFile))
                {
                    System.IO.File.Delete(sFile);
                }
            }

            // 用来设置按键栏背景色, 文字在出的主题编辑工具没有使用,
            // 输入法会调用该设置, 所以仍然需要写入
            if (B_BACK_NM != Color.Empty)
            {
                content += "BACK_TT=" + Ex.ToHexColor(B_BACK_NM) + "\r\n";
            }
            return content;
        }
    }
}
