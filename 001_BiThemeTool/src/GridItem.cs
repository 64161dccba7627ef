/*
 * A tile for a theme picker: each instance shows a preview image and a short caption for one theme
 * folder, or a "local import" tile when no preview is found. Clicking the image or the caption
 * resets the font settings and either opens that folder in the main form's beautify tab or, for
 * the local tile, asks for a file. Chosen .bps and .ssf files first go through an external
 * converter, which writes a .bdt into a work folder. The resulting archive is then extracted into
 * the current-project folder and backed up before the beautify tab is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Sougou2Baidu;

namespace BiThemeTool
{
    public partial class GridItem : UserControl
    {
        //皮肤预览图片名
        public const string GRID_IMG_NAME = "demo1.png";
        public const string GRID_IMG_STDBY_NAME = "bar.png";
        //本地导入标志
        public const string GRID_LOCAL = "_local";
        public const string GRID_LOCAL_TEXT = "本地导入";
        //格式转换路径
        private String GRID_BPS2BDT_BDT_DIR = AppDomain.CurrentDomain.BaseDirectory + "bdt";
        private String GRID_BPS2BDT_BPS_DIR = AppDomain.CurrentDomain.BaseDirectory + "bps";
        private String GRID_BPS2BDT_EXE_DIR = AppDomain.CurrentDomain.BaseDirectory + "auto.exe";
        private String GRID_SSF2BDT_SSF_DIR = AppDomain.CurrentDomain.BaseDirectory + "ssf";
        private String GRID_SSF2BDT_BDT_DIR = AppDomain.CurrentDomain.BaseDirectory + "ssf2bdt";
        private String GRID_SSF2BDT_EXE_DIR = AppDomain.CurrentDomain.BaseDirectory + "S2B.exe";

        /// <summary>
        /// Holds either a theme folder path or the GRID_LOCAL marker; both click handlers branch on
        /// an exact match with that marker.
        /// </summary>
        private String bdtDir;
        private MainForm content;

        public GridItem()
        {
            InitializeComponent();
            this.Classic_label.ForeColor = System.Drawing.ColorTranslator.FromHtml("#717171");
        }

        /// <summary>
        /// The fields are set before InitializeComponent, and LoadPic runs after it because LoadPic
        /// needs bdtDir and the designer-made picBox and label.
        /// </summary>
        public GridItem(String _bdtDir, MainForm _content)
        {
            this.bdtDir = _bdtDir;
            this.content = _content;
            InitializeComponent();
            this.Classic_label.ForeColor = System.Drawing.ColorTranslator.FromHtml("#717171");
            LoadPic();
        }

        /// <summary>
        /// Only stores the path; the preview and caption already shown are not reloaded.
        /// </summary>
        public void SetBdtDir(String _bdtDir)
        {
            this.bdtDir = _bdtDir;
        }

        /// <summary>
        /// Tries demo1.png, then bar.png, in the theme folder; if neither exists it shows the
        /// built-in local image and the local-import caption.
        /// </summary>
        private void LoadPic()
        {
            String picurl = Path.Combine(bdtDir, GRID_IMG_NAME);
            if (!File.Exists(picurl))
            {
                picurl = Path.Combine(bdtDir, GRID_IMG_STDBY_NAME);
            }

            if (File.Exists(picurl))
            {
                picBox.Image = Image.FromFile(picurl);
                int separatorIndex = bdtDir.LastIndexOf(Path.DirectorySeparatorChar);
                String folderName = bdtDir.Substring(separatorIndex + 1);
                // Names of six or more characters are cut to four plus "..": "Ocean01" becomes
                // "Ocea..", while "Ocean" stays whole.
                if (folderName.Length >= 6)
                {
                    folderName = folderName.Substring(0, 4) + "..";
                }
                this.Classic_label.Text = folderName;
            }
            else
            {
                picBox.Image = Properties.Resources.local;
                picBox.Dock = System.Windows.Forms.DockStyle.Fill;
                this.Classic_label.Text = GRID_LOCAL_TEXT;
            }
            // The text is measured to centre the caption. For example, with the designer width 192
            // and text 60 wide, the offset is 66 and the label X is Location.X + 69.
            Graphics g = this.CreateGraphics();
            SizeF sf = g.MeasureString(this.Classic_label.Text, this.Classic_label.Font);
            g.Dispose();
            Int32 offset = (this.Width - sf.ToSize().Width) / 2;
            this.Classic_label.Location = new Point(this.Location.X + offset + 3, this.Classic_label.Location.Y);
        }

        private void picBox_Click(object sender, EventArgs e)
        {
            // For a theme folder, the fonts are reset before the beautify tab loads the theme, so
            // the theme is shown with the default font values.
            if (!bdtDir.Equals(GRID_LOCAL))
            {
                InitBiFonts();
                content.beautifyTab.LoadTheme(bdtDir);
                content.ShowBeautifyTab();
            }
            else
            {
                LoadThemeFromLocal();
            }
        }

        private void GridItem_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does the same as picBox_Click, so the caption and the image act as one button.
        /// </summary>
        private void Classic_label_Click(object sender, EventArgs e)
        {
            if (!bdtDir.Equals(GRID_LOCAL))
            {
                InitBiFonts();
                content.beautifyTab.LoadTheme(bdtDir);
                content.ShowBeautifyTab();
            }
            else
            {
                LoadThemeFromLocal();
            }
        }

        /// <summary>
        /// 读取本地皮肤
        /// </summary>
        public void LoadThemeFromLocal()
        {
            // FileName stays empty when the dialog is cancelled, which is the only case that skips
            // the load.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "*.zip,*.bdt,*.bps,*ssf|*.zip;*.bdt;*.bps;*.ssf";
            ofd.RestoreDirectory = true;
            ofd.ShowDialog();
            if (ofd.FileName != "")
            {
                ShowLoadingCircle();
                String themeFile = null;
                if (ofd.FileName.EndsWith(".bps", StringComparison.OrdinalIgnoreCase))
                {
                    // For C:\a\Blue.bps, PC2Phone returns "\Blue.bps", so the path checked is
                    // BaseDirectory + "bdt\Blue.bdt". If the source is missing, the null name
                    // leaves just the bdt folder path, and File.Exists is false for that.
                    themeFile = GRID_BPS2BDT_BDT_DIR + Path.ChangeExtension(PC2Phone(ofd.FileName), ".bdt");
                }
                else if (ofd.FileName.EndsWith(".ssf", StringComparison.OrdinalIgnoreCase))
                {
                    // When the conversion throws, Sougou2Phone returns ".ssf", which becomes
                    // ".bdt". The path checked is then the ssf2bdt folder path with ".bdt"
                    // appended.
                    themeFile = GRID_SSF2BDT_BDT_DIR + Path.ChangeExtension(Sougou2Phone(ofd.FileName), ".bdt");
                }
                else
                {
                    themeFile = ofd.FileName;
                }
                String backup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "backup", "backup.zip");
                String project = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "CurrentProject");

                // The project folder is deleted and refilled from the archive before the backup
                // copy is made. The beautify tab gets its name and folder before InitBoard runs.
                if (File.Exists(themeFile))
                {
                    BiUtil.DeleteFolder(project);
                    BackEdit.ExtractZip(themeFile, project);
                    BiUtil.BackUp(themeFile, backup);
                    InitBiFonts();
                    content.beautifyTab._nameImport = ofd.SafeFileName;
                    content.beautifyTab.SkinDir = project;
                    content.beautifyTab.Proxy.Main.InitBoard();
                    HideLoadingCircle();
                    this.content.ShowBeautifyTab();
                }
                else
                {
                    HideLoadingCircle();
                    MessageBox.Show("主题转化失败");
                }
            }
            ofd.Dispose();
        }

        /// <summary>
        /// 显示加载
        /// </summary>
        private void ShowLoadingCircle()
        {
            // Works on the select tab's spinner, so content must already have that tab built.
            content.selectTab.loadingCircle1.Visible = true;
            content.selectTab.loadingCircle1.Active = true;
            content.selectTab.loadingCircle1.BringToFront();
        }

        /// <summary>
        /// 隐藏加载
        /// </summary>
        private void HideLoadingCircle()
        {
            content.selectTab.loadingCircle1.Active = false;
            content.selectTab.loadingCircle1.Visible = false;
        }

        /// <summary>
        /// PC-bps转换为手机-bdt
        /// </summary>
        /// <param name="bpsFile">bps路径</param>
        /// <returns>bdt文件名</returns>
        public String PC2Phone(String bpsFile)
        {
            // Substring(separatorIndex) keeps the leading separator, so appending the name to a
            // folder path needs no extra separator.
            int separatorIndex = bpsFile.LastIndexOf(Path.DirectorySeparatorChar);
            // The leading separator is kept, so a name like "\Blue.bps" can be appended straight
            // onto a folder path.
            String bdtName = bpsFile.Substring(separatorIndex);

            String bpsPath = GRID_BPS2BDT_BPS_DIR;
            String bdtPath = GRID_BPS2BDT_BDT_DIR;

            //将原来的主题复制到指定文件夹下
            if (File.Exists(bpsFile))
            {
                // Both work folders are emptied first, so one .bps and the .bdt made from it are
                // the only files there when the converter runs.
                FileUtils.ClearFolder(bpsPath);
                FileUtils.ClearFolder(bdtPath);
                File.Copy(bpsFile, bpsPath + Path.ChangeExtension(bdtName, ".bps"), true);
            }
            else
            {
                return null;
            }
            //调用BPER自动将bps转换为bdt
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.CreateNoWindow = true;
            myProcess.StartInfo.RedirectStandardInput = true;
            myProcess.StartInfo.RedirectStandardError = true;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.StartInfo.FileName = GRID_BPS2BDT_EXE_DIR;
            myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                myProcess.Start();
                // Its output is read and dropped, so a full pipe never stops the tool.
                myProcess.BeginOutputReadLine();
                myProcess.BeginErrorReadLine();
                // Blank lines are sent to standard input so the converter can get past any prompts
                // without a person at the keyboard.
                myProcess.StandardInput.WriteLine("\n\n");
                // Blocks the UI thread until the converter exits. The spinner shown by the caller
                // does not animate during this wait.
                myProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                // An error is only reported here, and the name is still returned. The caller then
                // finds out whether a .bdt was made through File.Exists.
                System.Windows.Forms.MessageBox.Show("转化主题出错:" + ex.ToString());
            }
            finally
            {
                if (myProcess != null)
                {
                    myProcess.Close();
                    myProcess.Dispose();
                    myProcess = null;
                }
            }


            // Returns the name with its .bps extension; the caller swaps it for .bdt.
            return bdtName;
        }

        /// <summary>
        /// Follows the same copy, run and return steps as PC2Phone, using the ssf folders and
        /// S2B.exe. A missing source returns the name rather than null, and a failed start returns
        /// ".ssf".
        /// </summary>
        public String Sougou2Phone(String ssfFile)
        {
            int separatorIndex = ssfFile.LastIndexOf(Path.DirectorySeparatorChar);
            String bdtName = ssfFile.Substring(separatorIndex);

            String ssfPath = GRID_SSF2BDT_SSF_DIR;
            String bdtPath = GRID_SSF2BDT_BDT_DIR;

            //将原来的主题复制到指定文件夹下
            if (File.Exists(ssfFile))
            {
                FileUtils.ClearFolder(ssfPath);
                FileUtils.ClearFolder(bdtPath);
                File.Copy(ssfFile, ssfPath + Path.ChangeExtension(bdtName, ".ssf"), true);
            }
            else
            {
                return bdtName;
            }
            //调用转换程序将ssf转换为bdt
            Process myProcess = new Process();
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.CreateNoWindow = true;
            myProcess.StartInfo.RedirectStandardInput = true;
            myProcess.StartInfo.RedirectStandardError = true;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.StartInfo.FileName = GRID_SSF2BDT_EXE_DIR;
            myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                myProcess.Start();
                myProcess.BeginOutputReadLine();
                myProcess.BeginErrorReadLine();
                myProcess.StandardInput.WriteLine("\n\n");
                myProcess.WaitForExit();
            }
            catch (Exception)
            {
                // Here the process is cleaned up inside the catch block itself, because this path
                // returns early and skips the cleanup after the try.
                if (myProcess != null)
                {
                    myProcess.Close();
                    myProcess.Dispose();
                    myProcess = null;
                }
                return ".ssf";
            }
            if (myProcess != null)
            {
                myProcess.Close();
                myProcess.Dispose();
                myProcess = null;
            }

            return bdtName;
        }

        /// <summary>
        /// 初始化字体改变状态
        /// </summary>
        private void InitBiFonts()
        {
            // Resets the key, list and candidate fonts to index 0 and sets the sizes to 17, 12 and
            // 20. Both load paths call this before a theme is opened.
            BiFonts.SetKeyFont(0);
            BiFonts.SetKeyFontSize(17);
            BiFonts.SetListFont(0);
            BiFonts.SetListFontSize(12);
            BiFonts.SetCandFont(0);
            BiFonts.SetCandSize(20);
        }
    }
}
