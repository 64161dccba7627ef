using System;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 7)
    public class ImageProcessBox : Control
    {
        public Image BaseImage { get; set; }
        public bool CanReset { get; set; }
        public bool IsDrawOperationDot { get; set; }
        public Rectangle SelectedRectangle { get; private set; }
        public event Action UpdateStretchEvent;
        public void SetSelectRect(int x, int y, int width, int height) { throw new NotImplementedException(); }
        public void SetSelectRect(Rectangle r) { throw new NotImplementedException(); }
        public void SetBaseImg(Bitmap img) { throw new NotImplementedException(); }
    }
}
