/*
 * Lets the user cut a strip out of an image and mark an inner region on it, then builds a BiBar
 * from the result and hands it to the owning BarPics. The constructor keeps the full-size bitmap,
 * Init scales a copy into the left box, and every change of the crop box (through
 * UpdateStretchEvent) runs UpdateStretch. UpdateStretch copies the crop area from the full-size
 * image into targetImg and shows a scaled preview on the right, where the user draws the inner box
 * that UpdateInnerRect tracks. Submit_Click maps that box back to targetImg pixels using
 * SCALE_STRETCH. Most layout and scale values are static, so they are shared by every open
 * instance and are overwritten by each Init and resize call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// 候选条选择
    /// </summary>
    public partial class BarPicsSelectControl : Form
    {

        //备份revert属性
        private Rectangle lastRect;
        //截取图片容器的大小
        private static Size STRETCH_SIZE;
        /// <summary>
        /// Set in Init from the left box's designer size, and used as the bounding size when
        /// scaling the source image down for display.
        /// </summary>
        private static Size CROP_SIZE;
        //存储源图像
        private Bitmap baseImg;
        //截取图片的init坐标，并赋值
        private static int CropX = 0, CropY = 0, CropWidth = 0, CropHeight = 0;
        //拉伸图片的init坐标，并赋值
        private static int StretchX = 0, StretchY = 0, StretchWidth, StretchHeight;
        //图片截取后的源图像，绘制在截取的图片图像容器内
        private Bitmap targetImg;
        //图在截取图片图像容器内不断缩放后的图像，绘制在截取的图片图像容器内
        private Bitmap stretchImg;
        //拉伸图像的初始图
        private Bitmap sourceImg = null;
        //偏移量
        private static int OFFSET = 0;
        //缩放比率
        private static float SCALE_STRETCH = 1f;
        /// <summary>
        /// Factor from display pixels back to source pixels, written by ResizeImageByScale as
        /// 1/scale. For 1000 px scaled to 501 px it is about 1.996.
        /// </summary>
        private static float SCALE_CROP = 1f;

        //提交按钮的初始化坐标
        private static Point submitPoint = new Point(0, 0);
        //判定候选条是否生成
        private bool flag = false;

        /// <summary>
        /// Inner box on the right-hand preview, in preview pixels. It is kept current by
        /// UpdateStretch and UpdateInnerRect and read by Submit_Click.
        /// </summary>
        private Rectangle _innerRec;
        /// <summary>
        /// Expected to be a BarPics, because Submit_Click casts it to that type to add the new bar.
        /// </summary>
        private UserControl _parent;

        public BarPicsSelectControl(UserControl parent, Bitmap bitmap)
        {
            InitializeComponent();
            _parent = parent;

            // Must be set before Init, because UpdateStretch (called from Init) maps the crop box
            // onto this full-size image.
            sourceImg = bitmap;
            Init(bitmap);
        }
        /// <summary>
        /// 候选条选取图像初始化
        /// </summary>
        private void Init(Bitmap bitmap)
        {

            // Default taken from the right box. When a bitmap is given it is replaced by the
            // scaled image size a few lines below.
            STRETCH_SIZE = new Size(StretchImg.Size.Width, StretchImg.Height);
            CROP_SIZE = new Size(CropImg.Size.Width, CropImg.Height);
            if (bitmap != null)
            {
                //资源图
                baseImg = ResizeImageByScale(bitmap, CROP_SIZE, true);
                //调整界面宽高
                OFFSET = baseImg.Size.Height - panel1.Size.Height;
                this.Height += OFFSET;

                //截取整图
                STRETCH_SIZE = baseImg.Size;
                // Resized before the crop box is placed, so the box docked in it matches the
                // scaled image and UpdateStretch divides by that width.
                panel1.Size = baseImg.Size;
                //截取初始区域 
                CropX = (int)(baseImg.Size.Width * 0.15);
                CropWidth = (int)(baseImg.Size.Width * 0.7);
                CropHeight = (int)(CropWidth * 0.2);
                if (CropHeight > baseImg.Size.Height)
                {
                    // A box taller than the image falls back to a third of the image height.
                    CropHeight = baseImg.Size.Height / 3;
                }
                CropY = (baseImg.Height - CropHeight) / 2;

                //Point精确显示坐标的y
                SelectWhole_Cb.Location = new System.Drawing.Point(SelectWhole_Cb.Location.X, SelectWhole_Cb.Location.Y + OFFSET);
                //资源图绘制
                CropImg.BaseImage = baseImg;
                //前景截取区域的框线是否需要绘制选取的点
                CropImg.IsDrawOperationDot = false;
                //截取区域初始化
                CropImg.SetSelectRect(CropX, CropY, CropWidth, CropHeight);

                //初始拉伸,并重绘备份图像
                UpdateStretch();
                //重新布局Submit与声明combobox
                Submit.Location = new System.Drawing.Point(Submit.Location.X, Submit.Location.Y + OFFSET);
                Scheme_Cb.Location = new System.Drawing.Point(Scheme_Cb.Location.X, Scheme_Cb.Location.Y + OFFSET);
                Scheme_Txt.Location = new System.Drawing.Point(Scheme_Txt.Location.X, Scheme_Txt.Location.Y + OFFSET);

                //截取，拉伸的委托指定
                CropImg.UpdateStretchEvent += UpdateStretch;
                StretchImg.UpdateStretchEvent += UpdateInnerRect;

                //重置提交按钮坐标
                submitPoint = new Point(0, 0);
            }

            //拉伸模式初始化
            Scheme_Cb.DataSource = new string[] { "拉伸", "平铺" };
        }

        /// <summary>
        /// 保持宽高比缩放比例
        /// </summary>
        /// <param name="image">源文件</param>
        /// <param name="size">容器大小</param>
        /// <param name="preserveAspectRatio">保持宽高比与否</param>
        /// <returns></returns>
        public static Bitmap ResizeImageByScale(Bitmap image, Size size, Boolean preserveAspectRatio = true)
        {
            // preserveAspectRatio is not read here. The scale comes from the longer side only: for
            // 1000x200 into 501x501 the width decides, giving 0.501 and a 501x100 result.
            int originalWidth = image.Width;
            int originalHeight = image.Height;
            float scale = 1;

            //计算缩放比例
            if (originalHeight > originalWidth)
            {
                scale = (float)size.Height / (float)originalHeight;
            }
            else
            {
                scale = (float)size.Width / (float)originalWidth;
            }
            int newWidth = (int)(originalWidth * scale);
            int newHeight = (int)(originalHeight * scale);

            //截取绘制物理图拉伸成拉伸的倍率
            SCALE_CROP = 1f / scale;

            //初始化新的图像
            Bitmap newImage = new Bitmap(newWidth, newHeight);
            //获取拉伸类
            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                //相邻象素：邻近插值、线性插值、双立方插值
                graphics.InterpolationMode =
                  System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                //绘制图像，源文件+容器大小
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }

            image = null;
            return newImage;
        }
        /// <summary>
        /// 绘制图片
        /// </summary>
        /// <param name="image">源文件</param>
        /// <param name="size">容器大小</param>
        /// <param name="preserveAspectRatio">保持宽高比与否</param>
        /// <returns></returns>
        public static Bitmap ResizeImage(Bitmap image, Size size, Boolean preserveAspectRatio = true)
        {
            int newWidth;
            int newHeight;

            // Fits inside size on the smaller of the two ratios. For 700x140 into 501x100 the
            // ratios are about 0.716 and 0.714, giving roughly 500x100, and SCALE_STRETCH becomes
            // 1.4. The else branch leaves SCALE_STRETCH as it was.
            if (preserveAspectRatio)//如果锁定宽高比
            {
                //原图宽高
                int originalWidth = image.Width;
                int originalHeight = image.Height;
                //拉伸倍率比
                float percentWidth = (float)size.Width / (float)originalWidth;
                float percentHeight = (float)size.Height / (float)originalHeight;
                //由于使用相同的缩放比率拉伸宽高，选择最小者作为选择
                float percent = percentHeight < percentWidth ? percentHeight : percentWidth;
                //拉伸后的图片宽高
                newWidth = (int)(originalWidth * percent);
                newHeight = (int)(originalHeight * percent);
                //绘制源文件拉伸为拉伸物图像
                SCALE_STRETCH = 1 / percent;
            }
            else
            {
                newWidth = size.Width;
                newHeight = size.Height;
            }

            //绘制物理图，拉伸尺寸
            Bitmap newImage = new Bitmap(newWidth, newHeight);
            //新图绘画
            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                //图像质量模式：小文件输入不影响，高质量
                graphics.InterpolationMode =
                  System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                //绘制图像、偏移量、容器大小
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }

            image = null;
            return newImage;
        }

        /// <summary>
        /// Captures the whole primary screen into a new bitmap the size of its bounds. The caller
        /// owns and must dispose the result.
        /// </summary>
        private Bitmap GetScreen()
        {
            //定义新图
            Bitmap bitmap = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                    System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

            //绘制新图为基础图
            Graphics g = Graphics.FromImage(bitmap);
            try
            {
                g.CopyFromScreen(0, 0, 0, 0, bitmap.Size);
            }
            finally
            {
                if (g != null)
                    g.Dispose();
            }

            return bitmap;
        }

        /// <summary>
        /// 选择整个图形截取的点击
        /// </summary>
        private void SelectWhole_Cb_CheckedChanged(object sender, EventArgs e)
        {
            // Focus is required, so only a click by the user acts. Setting Checked from code does
            // not move the crop box.
            if (SelectWhole_Cb.Focused)
            {
                if (SelectWhole_Cb.Checked)
                {
                    //备份初始坐标以供复原
                    lastRect = new Rectangle(CropImg.SelectedRectangle.Location, CropImg.SelectedRectangle.Size);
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
        /// 根据截取区域更新拉伸图像
        /// </summary>
        private void UpdateStretch()
        {
            //截取区域缩放的转化
            Rectangle bmpSelectRect = CropImg.SelectedRectangle;
            int x = bmpSelectRect.X * sourceImg.Width / CropImg.Width;
            int y = bmpSelectRect.Y * sourceImg.Width / CropImg.Width;
            int width = bmpSelectRect.Width * sourceImg.Width / CropImg.Width;
            int height = bmpSelectRect.Height * sourceImg.Width / CropImg.Width;

            Rectangle rect = new Rectangle(x, y, width, height);

            //定义bmp容器绘制拉伸的主图
            if (targetImg != null)
            {
                targetImg.Dispose();
            }
            targetImg = new Bitmap(rect.Width, rect.Height);
            //绘制基础图
            Bitmap resource = new Bitmap(sourceImg);
            Graphics g = Graphics.FromImage(targetImg);
            //绘制源文件拉伸为Bmp容器的图像
            g.DrawImage(resource, 0, 0, rect, GraphicsUnit.Pixel);
            g.Save();
            g.Dispose();
            resource.Dispose();

            //进行不断缩放的拉伸,最大化拉伸区域,获取拉伸主要图像
            // The previous preview is shown until SetBaseImg below, and disposed after it.
            Bitmap lastStretchImg = stretchImg;
            stretchImg = ResizeImage(targetImg, STRETCH_SIZE, true);

            //拉伸图像宽高检测判定
            panel2.Size = stretchImg.Size;
            // A wide preview can run past the content panel. The form and panel then grow to 30 px
            // past it, and Submit is right-aligned 5 px inside the preview's right edge.
            if (panel2.Right > ContentPanel.Right)
            {
                this.Width = panel2.Right + 30;
                ContentPanel.Width = panel2.Right + 30;
                submitPoint.Y = Submit.Location.Y;
                submitPoint.X = panel2.Right - 5 - Submit.Width;
                Submit.Location = submitPoint;
            }

            // The default inner box is 20 wide once the preview is at least 30 wide, otherwise
            // three quarters of it. Its height is three times the width, or three quarters of the
            // preview height when that is 50 or less, or less than the box's height. For a 462x92
            // preview it is (221,16,20,60).
            if (stretchImg.Size.Width >= 30)
            {
                StretchWidth = 20;
            }
            else
            {
                StretchWidth = (int)(stretchImg.Size.Width * 0.75);
            }

            StretchX = (stretchImg.Size.Width - StretchWidth) / 2;
            StretchHeight = StretchWidth * 3;   //默认拉伸高度
            if (stretchImg.Size.Height <= 50 || stretchImg.Size.Height < StretchHeight)    //如果拉伸图像高度不超过50或低于默认拉伸高度
            {
                StretchHeight = (int)(stretchImg.Size.Height * 0.75);
            }

            StretchY = (stretchImg.Size.Height - StretchHeight) / 2;
            // Replaces any box the user drew earlier, so each crop change resets the inner box to
            // its default.
            StretchImg.SetSelectRect(StretchX, StretchY, StretchWidth, StretchHeight);
            StretchImg.SetBaseImg(stretchImg);
            if (lastStretchImg != null)
            {
                lastStretchImg.Dispose();
            }

            // Read again from the control rather than taken from the values passed in, so it holds
            // whatever the control accepted.
            _innerRec = StretchImg.SelectedRectangle;
        }

        /// <summary>
        /// Runs on each inner-box change reported by the right-hand box.
        /// </summary>
        private void UpdateInnerRect()
        {
            _innerRec = StretchImg.SelectedRectangle;
        }

        /// <summary>
        /// 确定按钮，生成候选条并添加
        /// </summary>
        private void Submit_Click(object sender, EventArgs e)
        {
            BarPics parent = this._parent as BarPics;

            string skinDir = parent.Proxy.Main.SkinDir;

            // Scales the preview box back to targetImg pixels. With SCALE_STRETCH 1.4,
            // (240,12,20,60) becomes (336,16,28,84). Truncation can lose up to one pixel per
            // value.
            int x = (int)(_innerRec.X * SCALE_STRETCH);
            int y = (int)(_innerRec.Y * SCALE_STRETCH);
            int width = (int)(_innerRec.Width * SCALE_STRETCH);
            int height = (int)(_innerRec.Height * SCALE_STRETCH);
            Rectangle rec = new Rectangle(x, y, width, height);

            //按拉伸比率换算回截取图像的内部区域
            BiBar bar = new BiBar(skinDir);
            bar.B_SCALE = GetSchemeNum((String)Scheme_Cb.SelectedItem);
            // The bar takes over targetImg. flag records this so FormClosed leaves it undisposed.
            bar.bar = targetImg;
            bar.B_INNER = rec;
            // The top padding comes from PicUtil.GetBulgeHeight on the cropped image. The other
            // three padding values are zero.
            int bulgeHeight = PicUtil.GetBulgeHeight(targetImg);
            bar.B_PADDING = new int[] { 0, bulgeHeight, 0, 0 };
            //添加候选部件到
            parent.Add(bar);
            flag = true;

            this.Close();
        }

        /// <summary>
        /// "拉伸" and any other value, including null, give 9. Only "平铺" gives 3.
        /// </summary>
        public int GetSchemeNum(String value)
        {
            switch (value)
            {
                case "拉伸":
                    return 9;
                case "平铺":
                    return 3;
                default:
                    return 9;
            }
        }
        /// <summary>
        /// Lets the owner check, after the dialog has closed, whether Submit added a bar.
        /// </summary>
        public bool GetFlag()
        {
            return this.flag;
        }

        private void Scheme_Cb_SelectedValueChanged(object sender, EventArgs e)
        {
            string selecedItemText = (String)Scheme_Cb.SelectedItem;
            // Every item other than "拉伸" is treated as tiling. A null selection throws here.
            if (selecedItemText.Equals("拉伸"))
            {
                Region_Txt.Text = "第二步:选择拉伸区域";
            }
            else
            {
                Region_Txt.Text = "第二步:选择平铺区域";
            }
        }

        /// <summary>
        /// The bitmap passed to the constructor is disposed here, so the caller must not use it
        /// after close. targetImg is disposed only when Submit was not pressed, because after
        /// Submit it is held by the new element.
        /// </summary>
        private void BiBarPicSelectControl_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sourceImg != null)
            {
                sourceImg.Dispose();
                sourceImg = null;
            }
            if (baseImg != null)
            {
                baseImg.Dispose();
                baseImg = null;
            }
            if (stretchImg != null)
            {
                stretchImg.Dispose();
                stretchImg = null;
            }
            // stretchImg may still be shown by StretchImg, but it is disposed here along with the
            // form's other bitmaps.
            if (!flag && targetImg != null)
            {
                targetImg.Dispose();
                targetImg = null;
            }
        }
    }
}
