/*
 * Lets the user crop a bitmap, pick a drawing mode and add the result to a parent PanelPics as a
 * new BiPanel. The constructor keeps the full-size bitmap, and Init makes a scaled copy for the
 * crop view, places a default selection and shifts the layout by the change in height. Each
 * selection edit, whole-image toggle or mode change runs UpdateStretch. It cuts the selection out
 * of the full-size source into targetImg and fits a preview: the plain picture box shows it, or
 * the editable box shows it with a centred inner rectangle in nine-grid mode. Submit hands
 * targetImg to the panel, and the close handler frees whatever was not handed over.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace BiThemeTool
{
    public partial class PanelPicsSelectControl : Form
    {
        //共有的静态成员
        //增加底部后增加的高度
        private static int OFFSET = 0;
        //拉伸面板大小
        private static Size STRETCH_SIZE;
        //剪切面板大小
        private static Size CROP_SIZE;
        //剪切面板选择框位置
        private static int CropX;
        /// <summary>
        /// The crop selection fields, like every static field here, are shared by all instances,
        /// and each Init overwrites them.
        /// </summary>
        private static int CropY;
        private static int CropWidth;
        private static int CropHeight;
        //拉伸面板选择框位置
        private static int StretchX;
        private static int StretchY;
        private static int StretchWidth;
        private static int StretchHeight;
        //确认按钮位置
        private static Point submitPoint;

        //上次选择的框，用于选择全图的回退
        private Rectangle lastRect;
        //base图片，不可编辑
        private Bitmap baseImg;
        //九宫拉伸图片
        private Bitmap stretchImg;
        //源图片
        private Bitmap sourceImg;
        /// <summary>
        /// Set only by Submit_Click; GetFlag returns it, and the close handler reads it to decide
        /// whether targetImg is still this form's to dispose.
        /// </summary>
        private bool flag;
        //九宫的中心框
        private Rectangle _innerRec;
        //拉伸比
        private static float SCALE_STRETCH= 1;

        //父窗口
        private UserControl _parent;
        //九宫拉伸办法
        private bool isStretch;
        //拉伸图
        private Bitmap targetImg;


        /// <summary>
        /// The bitmap must not be null once the form is shown: Init skips most setup for null, but
        /// UpdateStretch still reads sourceImg.
        /// </summary>
        public PanelPicsSelectControl(UserControl parent, Bitmap bitmap)
        {
            InitializeComponent();
            _parent = parent;
            // Kept at full resolution; UpdateStretch crops from this, never from the scaled
            // baseImg.
            sourceImg = bitmap;
            Init(bitmap);
        }


        /// <summary>
        /// 初始化图片
        /// </summary>
        private void Init(Bitmap bitmap)
        {
            // Designer sizes first; when a bitmap is given, both are replaced by the scaled image
            // size below.
            STRETCH_SIZE = new Size(this.StretchImg1.Size.Width, this.StretchImg1.Height);
            CROP_SIZE = new Size(this.CropImg.Size.Width, this.CropImg.Height);
            if (bitmap != null)
            {
                baseImg = ResizeImageByScale(bitmap, CROP_SIZE);
                // The form grows or shrinks by the difference between the scaled height and the
                // 501-pixel panel. A 1000x500 source scales to 501x250, so OFFSET = 250 - 501 =
                // -251 and the controls below move up.
                OFFSET = baseImg.Size.Height - panel1.Size.Height;
                this.Height += OFFSET;
                STRETCH_SIZE = baseImg.Size;
                // CropImg fills panel1, so its width now equals baseImg's width, which the
                // coordinate ratio in UpdateStretch depends on.
                panel1.Size = baseImg.Size;
                // The default selection is 70% of each side, centred. For 501x250 that gives X 75,
                // width 350, height 175 and Y (250 - 175) / 2 = 37.
                CropX = (int)(baseImg.Size.Width * 0.15);
                CropWidth = (int)(baseImg.Size.Width * 0.7);
                CropHeight = (int)(baseImg.Size.Height * 0.7);
                CropY = (baseImg.Height - CropHeight) / 2;
                SelectWhole_Cb.Location = new Point(SelectWhole_Cb.Location.X, SelectWhole_Cb.Location.Y + OFFSET);
                CropImg.BaseImage = baseImg;
                CropImg.IsDrawOperationDot = false;
                CropImg.SetSelectRect(CropX, CropY, CropWidth, CropHeight);
                // isStretch is still false here, so this first preview goes to the plain picture
                // box.
                UpdateStretch();
                

                //调整布局
                Submit.Location = new Point(Submit.Location.X, Submit.Location.Y + OFFSET);
                Scheme_Cb.Location = new Point(Scheme_Cb.Location.X, Scheme_Cb.Location.Y + OFFSET);
                Scheme_Txt.Location = new Point(Scheme_Txt.Location.X, Scheme_Txt.Location.Y + OFFSET);

                // The handlers are attached after the first UpdateStretch, so later edits in
                // either box keep the preview and _innerRec current.
                CropImg.UpdateStretchEvent += UpdateStretch;
                StretchImg1.UpdateStretchEvent += UpdateInnerRect;

                submitPoint = new Point(0,0);
            }
            // The mode numbers from GetSchemeNum depend on these exact label strings.
            Scheme_Cb.DataSource = new string[] { "填充", "居中", "拉伸", "左上角绘制", "平铺", "九宫拉伸" };
        }



        /// <summary>
        /// 按照尺寸大小缩放图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="size"></param>
        /// <param name="preserveAspectRatio"></param>
        /// <returns></returns>
        public static Bitmap ResizeImageByScale(Bitmap image, Size size, bool preserveAspectRatio = true)
        {
            int newWidth;
            int newHeight;

            if (preserveAspectRatio)
            {
                int originalWidth = image.Width;
                int originalHeight = image.Height;
                float percentWidth = 0;
                // The scale comes from the longer side only, which fits a square target. For
                // 1000x500 into 501x501 the factor is 0.501, giving 501x250; a 500x1000 source
                // gives 250x501. Results are truncated to whole pixels.
                if (originalWidth > originalHeight)
                {
                    percentWidth = (float)size.Width / (float)originalWidth;
                }
                else
                {
                    percentWidth = (float)size.Height / (float)originalHeight;
                }
                newWidth = (int)(originalWidth * percentWidth);
                newHeight = (int)(originalHeight * percentWidth);
            }
            else
            {
                newWidth = size.Width;
                newHeight = size.Height;
                
            }
            Bitmap newImage = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(newImage))
                {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
                }
            return newImage;
        }

        /// <summary>
        /// 调整图片大小(原比例的基础上缩小图片)
        /// 同时获取拉伸比 800->510
        /// s = va/vb
        /// SCALE_STRETCH=1/s;
        /// </summary>
        /// <param name="image"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        /// 
        public static Bitmap ResizeImage(Bitmap image, Size size, bool preserveAspectRatio = true)
        {
            int newWidth;
            int newHeight;
            if (preserveAspectRatio)
            {
                int originalWidth = image.Width;
                int originalHeight = image.Height;
                float percentWidth = (float)size.Width / (float)originalWidth;
                float percentHeight = (float)size.Height / (float)originalHeight;
                // The smaller ratio makes the image fit inside both bounds. For 800x600 into
                // 510x510, 0.6375 beats 0.85, giving 510x382; a smaller source gets a factor above
                // 1 and is enlarged.
                float percent = percentHeight < percentWidth ? percentHeight : percentWidth;
                newWidth = (int)(originalWidth * percent);
                newHeight = (int)(originalHeight * percent);
                // Maps preview pixels back to source pixels (1/0.6375 ≈ 1.569 above). Submit_Click
                // reads it, so any later call to ResizeImage with the aspect ratio kept replaces
                // the value it uses.
                SCALE_STRETCH = 1/percent;
            }
            else
            {
                newWidth = size.Width;
                newHeight = size.Height;
            }
            Bitmap newImage = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }
            return newImage;
        }




        /// <summary>
        /// 获取背景图片
        /// </summary>
        /// <returns></returns>
        private Bitmap GetScreen()
        {
            // Returns a new bitmap of the whole primary screen, which the caller owns.
            Bitmap screen = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            Graphics g = Graphics.FromImage(screen);
            try
            {
                g.CopyFromScreen(0, 0, 0, 0, screen.Size);
            }
            finally
            {
                if (g != null)
                    g.Dispose();
            }
            return screen;
        }

        /// <summary>
        /// 更改选择全图状态，也是回退
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectWhole_Cb_CheckedChanged(object sender, EventArgs e)
        {
            // Only a focused checkbox counts, so a change of Checked made by code triggers
            // nothing.
            if (SelectWhole_Cb.Focused)
            {
                if (SelectWhole_Cb.Checked)
                {
                    // The current selection is copied so that unchecking can restore it.
                    lastRect = new Rectangle(CropImg.SelectedRectangle.Location, CropImg.SelectedRectangle.Size);
                    // panel1 was sized to baseImg in Init, so this selects the whole displayed
                    // image.
                    CropImg.SetSelectRect(0, 0, panel1.Width, panel1.Height);
                }
                else
                {
                    CropImg.SetSelectRect(lastRect);
                }
                UpdateStretch();
            }
        }

        /// <summary>
        /// 更新拉伸图
        /// </summary>
        private void UpdateStretch()
        {
            //计算各个图片之间的比例，保持位置关系不变
            Rectangle sourceSite = CropImg.SelectedRectangle;
            // Every value uses sourceImg.Width / CropImg.Width, because baseImg is a uniform scale
            // of the source. With a 2000-pixel-wide source and a 501-pixel view, X 75 becomes 75 *
            // 2000 / 501 = 299. Multiplying before the integer division keeps the precision.
            int x = sourceSite.X * (sourceImg.Width) / CropImg.Width;
            int y = sourceSite.Y * (sourceImg.Width) / CropImg.Width;
            int width = sourceSite.Width * (sourceImg.Width) / CropImg.Width;
            int height = sourceSite.Height * (sourceImg.Width) / CropImg.Width;
            Rectangle rect = new Rectangle(x, y, width, height);
            if (targetImg != null)
            {
                targetImg.Dispose();
            }
            // The old crop is disposed above before this one replaces it; Submit_Click hands the
            // current one to the new panel.
            targetImg = new Bitmap(rect.Width,rect.Height);


            Bitmap source = new Bitmap(sourceImg);
            Graphics g = Graphics.FromImage(targetImg);
            // Copies the selected region from the source copy to the origin of targetImg at pixel
            // scale.
            g.DrawImage(source, 0, 0, rect, GraphicsUnit.Pixel);
            g.Save();
            g.Dispose();
            source.Dispose();//释放对象

            //从图片获得统一的大小
            stretchImg = ResizeImage(targetImg, STRETCH_SIZE);
            // The preview panel takes the fitted preview's size, which never exceeds STRETCH_SIZE.
            panel2.Size = stretchImg.Size; //更改界面大小
            // When the preview spills past the content panel, the form widens to 30 pixels past
            // the preview, and Submit's right edge is moved 5 pixels inside the preview's right
            // edge.
            if (panel2.Right > ContentPanel.Right)
            {
                this.Width = panel2.Right+30;
                ContentPanel.Width = panel2.Right+30;
                submitPoint.Y = Submit.Location.Y;
                submitPoint.X = panel2.Right-5-Submit.Width;
                Submit.Location = submitPoint;
            }

            if (!isStretch)
            {
                // Each preview control disposes the picture it showed once it shows the new one;
                // the hidden control keeps its own until it is used again.
                Image lastImage = StretchImg2.Image;
                StretchImg2.Image = stretchImg;
                if (lastImage != null)
                {
                    lastImage.Dispose();
                }
                return;
            }

            //用来截取中心的框的位置，现在固定只有中心的框
            if (stretchImg.Size.Width >= 30)
            {
                // The inner box is 20 wide on previews at least 30 wide, else 75% of the width,
                // and is centred horizontally.
                StretchWidth = 20;
            }
            else
            {
                StretchWidth = (int)(stretchImg.Size.Width * 0.75);
            }
            StretchX = (stretchImg.Size.Width - StretchWidth) / 2;

            // The height is three times the width, else 75% of the preview height. For 462x300 the
            // box is X 221, Y 120, 20x60; for 25x40 the width is 18 and the height 54 exceeds 40,
            // so the height becomes 30 and Y is 5.
            StretchHeight = StretchWidth * 3;
            // A preview shorter than the box gets a box three quarters of its height.
            if (stretchImg.Size.Height <= 50 || stretchImg.Size.Height < StretchHeight)
            {
                StretchHeight = (int)(stretchImg.Size.Height * 0.75);
            }
            StretchY = (stretchImg.Size.Height - StretchHeight) / 2;

            // The rectangle is set first, and the old base image is disposed only after the new
            // one has replaced it.
            StretchImg1.SetSelectRect(StretchX, StretchY, StretchWidth, StretchHeight);
            Image lastBaseImage = StretchImg1.BaseImage;
            StretchImg1.SetBaseImg(stretchImg);
            if (lastBaseImage != null)
            {
                lastBaseImage.Dispose();
            }
            // The rectangle is captured in preview coordinates; Submit_Click scales it to
            // targetImg pixels.
            _innerRec= StretchImg1.SelectedRectangle;

        }

      
        /// <summary>
        /// 更新中心框
        /// </summary>
        private void UpdateInnerRect()
        {
            // Raised by StretchImg1 when the user moves the inner box, so Submit_Click uses the
            // latest one.
            _innerRec = StretchImg1.SelectedRectangle;
        }

        /// <summary>
        /// 点击确认按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Submit_Click(object sender, EventArgs e)
        {
            //将此croppedImg加入主题，显示在添加了bitmap的panel上
            PanelPics parent = _parent as PanelPics;
            // _parent must be a PanelPics with a Proxy; no other parent type is handled.
            string skin = parent.Proxy.Main.SkinDir;
            BiPanel pic = new BiPanel(skin);
            // The full-resolution crop is passed, not the preview; the flag set below keeps the
            // close handler from disposing it.
            pic.back = targetImg;

            //判断拉伸模式,九宫格要转换大小
            int selectNum = GetSchemeNum((String)(Scheme_Cb.SelectedItem));
            pic.P_SCALE = selectNum;
            // Only nine-grid needs the inner rectangle, rescaled by SCALE_STRETCH and truncated.
            // With 1.569, (221,120,20,60) becomes (346,188,31,94).
            if (selectNum == 9)
            {
                //图片显示位置转为实际位置
                int x = (int)(_innerRec.X*SCALE_STRETCH);
                int y = (int)(_innerRec.Y*SCALE_STRETCH);
                int width = (int)(_innerRec.Width*SCALE_STRETCH);
                int height = (int)(_innerRec.Height*SCALE_STRETCH);
                Rectangle newRect = new Rectangle(x,y,width,height);
                pic.P_INNER_RECT = newRect;
             }
            parent.Add(pic);
            flag = true; 
            this.Close();
        }
        
        /// <summary>
        /// 拉伸模式string和num之间的转化
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetSchemeNum(string value)
        {
            // An unknown label falls back to 1, the same value as the first label in the list.
            switch (value)
            {
                case "填充":
                    return 1;
                case "居中":
                    return 5;
                case "拉伸":
                    return 4;
                case "左上角绘制":
                    return 0;
                case "九宫拉伸":
                    return 9;
                case "平铺":
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Returns true only after Submit added a panel.
        /// </summary>
        public bool GetFlag()
        {
            return flag;
        }

        /// <summary>
        /// 更换模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scheme_Cb_SelectedValueChanged(object sender, EventArgs e)
        {

            // Compared by string, so the label must match the DataSource entry exactly.
            if (Scheme_Cb.SelectedItem.Equals("九宫拉伸"))
            {
                //改变成九宫拉伸，为true
                isStretch = true;
                StretchImg1.Visible = true;
                StretchImg2.Visible = false;
            }
            else 
            {
                isStretch = false;
                StretchImg1.Visible = false;
                StretchImg2.Visible = true;
            }
            // The preview is rebuilt so the box that just became visible shows the current
            // selection.
            UpdateStretch();
        }

        /// <summary>
        /// Runs on every close, both after Submit and when the user cancels.
        /// </summary>
        private void BiPanelPicSelectControl_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The bitmap passed to the constructor is disposed here, so the caller must not use it
            // after the dialog closes. targetImg is disposed only when Submit was not pressed,
            // because after Submit it is held by the new panel.
            if (sourceImg != null)
            {
                sourceImg.Dispose();
                sourceImg = null;
            }
            if (!flag && targetImg != null)
            {
                targetImg.Dispose();
                targetImg = null;
            }
        }
    }
}
