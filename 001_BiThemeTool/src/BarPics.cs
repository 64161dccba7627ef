/*
 * Lets the user pick a bar image, set its four padding values and fade its opacity, and writes the
 * result into the theme held by the proxy. UpdateConf loads the current bar from the proxy's
 * ThemeLoader into the text boxes and slider. User edits then go through SubmitChanges, which
 * validates the padding in UpdatePic and, if it passes, stores the bar back and refreshes the
 * keyboard. The collapsed state of the padding panel is a persisted setting. Showing or hiding the
 * panel resizes this control and the host box control passed to SetBarBoxControl by a fixed step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using XComponent.SliderBar;
using CNPOPSOFT.Controls;
using Cyotek.Windows.Forms;

namespace BiThemeTool
{
  public partial class BarPics : UserControl
    {
		/// <summary>
		/// Height step used to grow or shrink this control and the host box; Init recomputes it, so
		/// it is only valid after construction. The field is static, so every instance shares it.
		/// </summary>
		private static int HEIGHT = 80;
		private float AlphaValue = 255;
		/// <summary>
		/// Static, so the host set by the last SetBarBoxControl call is used by every instance;
		/// IncreaseHeight and DecreaseHeight use it without a null check.
		/// </summary>
		private static BiCustomBoxControl _barBoxControl = null;

		private BiIniOPProxy _proxy;
        public BiIniOPProxy Proxy
        {
            get
            {
                return _proxy;
            }
            set
            {
                _proxy = value;
            }

        }

		/// <summary>
		/// UpdateConf needs _proxy, so it must run after the assignment; Init only reads the
		/// persisted hide flag.
		/// </summary>
		public BarPics(BiIniOPProxy proxy)
        {
            InitializeComponent();
			Init();
            _proxy = proxy;
			UpdateConf();
        }

		/// <summary>
		/// When the panel starts collapsed, the saved space can only be removed once the host is
		/// known, so the shrink happens here rather than in Init.
		/// </summary>
		public void SetBarBoxControl(BiCustomBoxControl barBoxControl)
		{
			_barBoxControl = barBoxControl;
			if (this.IsHide())
			{
				this.DecreaseHeight();
			}
		}

		private void Init()
		{
			if (this.IsHide())
			{
				PaddingPanel.Visible = false;
				PaddingPanel.Enabled = false;
			}
			else
			{
				PaddingPanel.Visible = true;
				PaddingPanel.Enabled = true;
			}
			// With the designer panel height of 73 the step is 63, and the same step is used for
			// both growing and shrinking.
			HEIGHT = PaddingPanel.Height - 10;

		}

		/// <summary>
		/// Toggles the persisted flag first so IsHide reflects the new state, then resizes and
		/// shows or hides the panel to match.
		/// </summary>
		private void Advancedlabel_Click(object sender, EventArgs e)
		{
			if (this.IsHide())
			{
				this.SetHide(false);
				this.IncreaseHeight();
				PaddingPanel.Visible = true;
				PaddingPanel.Enabled = true;
			}

			else
			{
				this.SetHide(true);
				this.DecreaseHeight();
				PaddingPanel.Visible = false;
				PaddingPanel.Enabled = false;
			}
			
		}

		/// <summary>
		/// Backed by application user settings, so the collapsed state outlives the session and is
		/// shared by every instance.
		/// </summary>
		public bool IsHide()
		{
			return Properties.Settings.Default.Hide;
		}

		/// <summary>
		/// Saved immediately so the flag survives even if the application exits without a normal
		/// settings save.
		/// </summary>
		public void SetHide(bool isHide)
		{
			Properties.Settings.Default.Hide = isHide;
			Properties.Settings.Default.Save();
		}

		//増高
		public void IncreaseHeight()
		{
			this.SuspendLayout();

			// Grows the host, its tab control and this control by the same step so the panel fits
			// without scrolling.
			_barBoxControl.Height += HEIGHT;
			_barBoxControl.tabControl1.Height += HEIGHT;
			this.Height += HEIGHT;

			this.ResumeLayout(false);
		}

		//減高
		public void DecreaseHeight()
		{
			this.SuspendLayout();

			// Also shrinks tabPage1, which IncreaseHeight does not grow back.
			this.Height -= HEIGHT;
			_barBoxControl.Height -= HEIGHT;
			_barBoxControl.tabControl1.Height -= HEIGHT;
			_barBoxControl.tabPage1.Height -= HEIGHT;

			this.ResumeLayout(false);
		}


		private void BarPicSelectControl_Load(object sender, EventArgs e)
		{
			
			
		}

		private void AlphaTrackBar_Enter(object sender, EventArgs e)
		{
			label6.Focus();
		}

	
	


		/// <summary>
		/// 选择图片
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectPicButton_Click(object sender, EventArgs e)
		{
			Bitmap img = null;
			OpenFileDialog dialog = new OpenFileDialog();

			dialog.Filter = "*.jpg,*.jpeg,*.bmp,*.gif,*.png|*.jpg;*.jpeg;*.bmp;*.gif;*.png";
			dialog.RestoreDirectory = true;


			// Opens the dialog in the folder of the current path, e.g. "C:\img\bar.png" gives
			// index 6 and "C:\img". A result of -1, meaning no separator, or 0 leaves the default
			// folder.
			if (!string.IsNullOrEmpty(BarPicDir_Txt.Text))
			{
				int last = BarPicDir_Txt.Text.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
				if (last > 0)
				{
					string dir = BarPicDir_Txt.Text.Substring(0, last);
					dialog.InitialDirectory = dir;
				}

			}
			dialog.ShowDialog();
			// Skips the image step when the dialog returned no file, checked by its FileName.
			if (dialog.FileName != "openFileDialog1" && dialog.FileName != "")
			{
				// Bitmap.FromFile keeps the file open until the image is disposed further down.
				img = (Bitmap)Bitmap.FromFile(dialog.FileName);

				BarPicsSelectControl barPicsSelectControl = new BarPicsSelectControl(this, img);
				barPicsSelectControl.StartPosition = FormStartPosition.CenterScreen;
				barPicsSelectControl.ShowDialog();

				// The path and slider update only when the selection form reports success through
				// GetFlag; otherwise the old path stays.
				if (!(string.IsNullOrEmpty(dialog.FileName))&&barPicsSelectControl.GetFlag())
				{
					BarPicDir_Txt.Text = dialog.FileName;
					UpdateTrackBar();

				}
				// The form only borrows this bitmap, so it is disposed after the modal form
				// closes.
				img.Dispose();
				img = null;
				barPicsSelectControl.Dispose();
				barPicsSelectControl = null;
			}
			dialog.Dispose();
			dialog = null;

		}


		public void Clear()
		{
			PADDING0.Text = "0";
			PADDING1.Text = "0";
			PADDING2.Text = "0";
			PADDING3.Text = "0";
			// A slider value of 10 means full opacity, because ChangeOpacity divides by 10.
			AlphaTrackBar.Value = 10;
			BarPicDir_Txt.Text = "";
		}


		private void ClearConf()
		{

			// The path and slider reset only when the proxy now holds a different ThemeLoader.
			// Reloading the same theme keeps the user's path and fade.
			if (lastThemeLoader == null || !(lastThemeLoader.Equals(_proxy.ThemeLoader)))//删除输入框
			{
				BarPicDir_Txt.Text = "";
				lastThemeLoader = _proxy.ThemeLoader;
				AlphaTrackBar.Value = 10;
			}

			// Padding is always reset, and _bar is dropped so edits made before the reload cannot
			// be submitted to the new theme.
			PADDING0.Text = "0";
			PADDING1.Text = "0";
			PADDING2.Text = "0";
			PADDING3.Text = "0";
			_bar = null;

		}
		/// <summary>
		/// 如果已经有属性，读取属性
		/// </summary>
		public void UpdateConf()
		{
			ClearConf();
			if (_proxy != null)
			{
				_bar = _proxy.ThemeLoader.BAR;
				// barImg keeps the unfaded image that every later opacity change starts from.
				barImg = _bar.bar;
				if (barImg != null && String.IsNullOrEmpty(BarPicDir_Txt.Text))
				{
					// An existing bar with no known source path is shown as the backup copy under
					// the application's work folder.
					BarPicDir_Txt.Text = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "backup", "backup", "bar.png");
				}

				// Setting Text here fires TextChanged, but the handlers submit only when the box
				// is focused, so loading does not write back.
				if (_bar.B_PADDING != null)
				{
					PADDING0.Text = _bar.B_PADDING[0].ToString();
					PADDING1.Text = _bar.B_PADDING[1].ToString();
					PADDING2.Text = _bar.B_PADDING[2].ToString();
					PADDING3.Text = _bar.B_PADDING[3].ToString();
				}
				// Runs the same checks as user edits, so padding that is out of range for the
				// image shows the error message at load time.
				UpdatePic();
				UpdateTrackBar();

			}
		}



		//添加属性
		public void Add(BiBar bar)
		{
			// Mirrors the bar's padding into the boxes, then makes it the theme's bar and redraws
			// the keyboard.
			_bar = bar;
			PADDING0.Text = bar.B_PADDING[0] + "";
			PADDING1.Text = bar.B_PADDING[1] + "";
			PADDING2.Text = bar.B_PADDING[2] + "";
			PADDING3.Text = bar.B_PADDING[3] + "";

			if (_bar != null)
			{
				_proxy.ThemeLoader.BAR = _bar;
				_proxy.Main.RefreshKeyboard();
				barImg = _bar.bar;
			}

		}


		private void SubmitChanges()
		{
			// Nothing reaches the theme unless UpdatePic accepts all four padding values.
			if (_bar != null)
			{
				if (UpdatePic())
				{
					_proxy.ThemeLoader.BAR = _bar;
					_proxy.Main.RefreshKeyboard();
				}
			}

		}

		/// <summary>
		/// 更新图片
		/// </summary>
		private bool UpdatePic()
		{
			if (_bar != null && _bar.bar != null)
			{
				int PAD0 = 0;
				// An empty box counts as 0, because TryParse is skipped and PAD0 keeps its initial
				// value; text that is not an integer aborts.
				if (PADDING0.Text != "" && (!int.TryParse(PADDING0.Text.Trim(), out PAD0)))
				{

					return ShowMessage();
				}



				int PAD1 = 0;
				if (PADDING1.Text != "" && (!int.TryParse(PADDING1.Text.Trim(), out PAD1)))
				{

					return ShowMessage();
				}

				int PAD2 = 0;
				if (PADDING2.Text != "" && (!int.TryParse(PADDING2.Text.Trim(), out PAD2)))
				{

					return ShowMessage();
				}

				int PAD3 = 0;
				if (PADDING3.Text != "" && (!int.TryParse(PADDING3.Text.Trim(), out PAD3)))
				{

					return ShowMessage();
				}


				// Example: a 100x50 image with PAD0 30 and PAD2 80 gives barWidth -10 and is
				// rejected. So is PAD3 10 with PAD1 45, since 45 exceeds the 40 left above the
				// bottom padding.
				int width = _bar.bar.Width;
				int height = _bar.bar.Height;
				int barWidth = width - PAD0 - PAD2;//减去左右2边的水平边距，获得可行宽度
				int barHeight = height - PAD3;//只减去下边距，获得可行高度
		

				//不允许超出图片边界
				if (PAD0 < 0 || PAD1 < 0 || PAD2 < 0 || PAD3 < 0 ||
					barWidth < 0 || barHeight < 0 || PAD0 - width > 0 || PAD1 - (height - PAD3) > 0)
				{
					return ShowMessage();
				}
				// Values are written only after every check passes, so a rejected edit leaves the
				// whole stored padding unchanged.
				if (_bar.B_PADDING == null)
				{
					_bar.B_PADDING = new int[4];
				}

				_bar.B_PADDING[0] = PAD0;
				_bar.B_PADDING[1] = PAD1;
				_bar.B_PADDING[2] = PAD2;
				_bar.B_PADDING[3] = PAD3;
				return true;
			}
			return false;
		}


		/// <summary>
		/// Returns false so callers can report and fail in one return statement.
		/// </summary>
		private bool ShowMessage()
		{
			MessageBox.Show("PADDING值有错误。");
			return false;
		}

		private void PADDING0_TextChanged(object sender, EventArgs e)
		{
			// Focus tells a user keystroke from a programmatic Text change. Each keystroke is
			// validated, so partial input such as "-" shows the error.
			if (PADDING0.Focused)
			{
				SubmitChanges();
			}
		}

		private void PADDING1_TextChanged(object sender, EventArgs e)
		{
				if (PADDING1.Focused)
				{
					SubmitChanges();
				}
			
		}

		private void PADDING2_TextChanged(object sender, EventArgs e)
		{

			if (PADDING2.Focused)
			{
				SubmitChanges();
			}
		}

		private void PADDING3_TextChanged(object sender, EventArgs e)
		{
			if (PADDING3.Focused)
			{
				SubmitChanges();
			}
		}




		//TrackBar的Value改变事件
		private void AlphaTrackBar_ValueChanged(object sender, decimal value)
		{
		}



		private void ChangeOpacity()
		{
			if (_bar != null)
			{
				// Example: slider value 7 gives 0.7, so every pixel's alpha is scaled to 70
				// percent.
				AlphaValue = this.AlphaTrackBar.Value / 10f;
				// Always starts from barImg, the untouched source, so moving the slider again does
				// not compound the fade. The faded copy it replaces is disposed; barImg is kept.
				if (_bar.bar != null && _bar.bar != barImg)
				{
					_bar.bar.Dispose();
				}
				_bar.bar = ChangeOpacity(barImg, AlphaValue);
			}
		}


		/// <summary>
		/// Draws the image into a new bitmap of the same size through a color matrix whose alpha
		/// factor is opacityvalue. The source is left untouched, and the caller owns the returned
		/// bitmap.
		/// </summary>
		public static Bitmap ChangeOpacity(Image img, float opacityvalue)
		{
			Bitmap bmp = new Bitmap(img.Width, img.Height); // Determining Width and Height of Source Image  
			Graphics graphics = Graphics.FromImage(bmp);
			System.Drawing.Imaging.ColorMatrix colormatrix = new System.Drawing.Imaging.ColorMatrix();
			colormatrix.Matrix33 = opacityvalue;
			System.Drawing.Imaging.ImageAttributes imgAttribute = new System.Drawing.Imaging.ImageAttributes();
			imgAttribute.SetColorMatrix(colormatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
			graphics.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imgAttribute);
			imgAttribute.Dispose();
			graphics.Dispose();   // Releasing all resource used by graphics   
			return bmp;
		}




		
		private const int bytesPerPixel =4;

		/// <summary>
		/// Scales each pixel's alpha byte in a 32-bit ARGB copy, e.g. alpha 200 at opacity 0.5
		/// becomes 100. Indexed-color images come back as they are.
		/// </summary>
		public static Image ChangeImageOpacity(Image originalImage, float opacity)
		{
			if ((originalImage.PixelFormat & PixelFormat.Indexed) == PixelFormat.Indexed)
			{
				// Cannot modify an image with indexed colors
				return originalImage;
			}
			Bitmap bmp = (Bitmap)originalImage.Clone();
			// Specify a pixel format.
			PixelFormat pxf = PixelFormat.Format32bppArgb;
			// Lock the bitmap's bits.
			Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
			BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, pxf);
			// Get the address of the first line.
			IntPtr ptr = bmpData.Scan0;
			// Declare an array to hold the bytes of the bitmap.
			int numBytes = bmp.Width * bmp.Height * bytesPerPixel;
			byte[] argbValues = new byte[numBytes];
			// Copy the ARGB values into the array.
			Marshal.Copy(ptr, argbValues, 0, numBytes);
			// Manipulate the bitmap,
			for (int counter = 0; counter < argbValues.Length; counter += bytesPerPixel)
			{
				// In Format32bppArgb the alpha is the fourth byte of each pixel; fully transparent
				// pixels are left alone.
				if (argbValues[counter + bytesPerPixel - 1] != 0)
				{
					argbValues[counter + bytesPerPixel - 1] = (byte)(argbValues[counter + bytesPerPixel - 1] * opacity);
				}
			}
			// Copy the ARGB values back to the bitmap
			Marshal.Copy(argbValues, 0, ptr, numBytes);
			bmp.UnlockBits(bmpData);
			// The original is disposed here, so callers must use only the returned image
			// afterwards.
			originalImage.Dispose();
			originalImage = null;
			return bmp;
		}






		private void AlphaTrackBar_Scroll(object sender, EventArgs e)
		{

		}

		private void AlphaTrackBar_MouseUp(object sender, MouseEventArgs e)
		{


			// Applies the fade on release rather than during the drag. Any failure in the fade or
			// the submit is shown in a message box instead of escaping the event.
			try
			{
				this.ChangeOpacity();
				SubmitChanges();
		
			}
			catch (Exception ex)
			{
	
				MessageBox.Show("异常： " + ex.ToString());

			}

		}


        /// <summary>
        /// Static, so the unfaded source is shared across instances and replaced by each UpdateConf
        /// or Add.
        /// </summary>
        private static Image barImg = null;
		private ThemeLoader lastThemeLoader = null;
		public BiColorBoxControl biColorBoxControl = null;

		public void UpdateTrackBar()
		{
			//刷新颜色条
			if (biColorBoxControl != null)
			{
				biColorBoxControl.Update();
			}
			// The slider is usable only while the theme's current bar has an image; the blue
			// versus gray tracker color shows which state it is in.
			if (_proxy != null && _proxy.ThemeLoader.BAR.bar != null)
			{
				AlphaTrackBar.Enabled = true;
				AlphaTrackBar.TrackerColor = Color.FromArgb(24, 130, 198);

			}
			else
			{
				AlphaTrackBar.Enabled = false;
				AlphaTrackBar.TrackerColor = Color.DimGray;

			}

		}

		private BiBar _bar;
    }
}
