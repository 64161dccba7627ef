/*
 * Preview tab: draws a picture of the Beautify tab's keyboard, exports the theme as a .bdt
 * archive, and sends it to a phone. Both buttons go through Export, which shows a message and
 * returns false when no theme is loaded. Otherwise Export saves the ThemeLoader into the skin
 * folder, zips that folder and marks the proxy as exported. Install exports to the fixed TempFile,
 * and opens the install window only if that export worked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// 预览Tab：显示美化后的键盘，导出主题文件，安装到手机
    /// </summary>
    public class PreviewTab : UserControl
    {
        /// <summary>
        /// The file that Install2PhoneForm pushes to the phone.
        /// </summary>
        public static readonly string TempFile = AppDomain.CurrentDomain.BaseDirectory + "temp//" + "Baidu.bdt";
        /// <summary>
        /// The main window; every method here reaches the Beautify tab, and through it the theme,
        /// via this reference.
        /// </summary>
        private MainForm content;
        private Label Preview_Label;
        private PictureBox Preview_Pic;
        private Button Export_Btn;
        private Button Install_Btn;

        public PreviewTab(MainForm _content)
        {
            InitializeComponent();
            this.Preview_Label.ForeColor = ColorTranslator.FromHtml("#717171");
            this.BackColor = ColorTranslator.FromHtml("#e5e4e4");
            content = _content;
        }

        /// <summary>
        /// Draws the Beautify tab's keyboard container as it now stands.
        /// </summary>
        public void UpdatePreview()
        {
            // Find searches all nested controls by name and returns an empty array when none
            // matches, so the length is checked below.
            Control[] cantainer = content.beautifyTab.Controls.Find("biKeyBoardCantainer", true);
            // Without a loaded theme or a container the call does nothing, and whatever picture
            // was shown before stays.
            if (content.beautifyTab.Proxy.ThemeLoader != null && cantainer.Length > 0)
            {
                Preview_Pic.Image = BackEdit.GetMap((Panel)cantainer[0]);
            }
        }

        /// <summary>
        /// Writes the edits back into the theme folder and packs it into bdtFile.
        /// </summary>
        public bool Export(string bdtFile)
        {
            BiIniOPProxy proxy = content.beautifyTab.Proxy;
            if (proxy.ThemeLoader == null)
            {
                MessageBox.Show("请先创建一个主题");
                return false;
            }
            // Saving must come before zipping, or the archive would hold the folder's old files
            // without the current edits.
            proxy.ThemeLoader.Save();
            // GetFullPath turns a bare file name into a full path, so GetDirectoryName never
            // returns an empty string here; for TempFile this creates the temp folder.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(bdtFile)));
            BackEdit.ZipDir(content.beautifyTab.SkinDir, bdtFile);
            // Set only after the zip has been written.
            proxy.HasExport = true;
            return true;
        }

        private void Export_Btn_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.bdt|*.bdt";
            sfd.ShowDialog();
            // A cancelled dialog leaves FileName empty.
            if (sfd.FileName != "" && Export(sfd.FileName))
            {
                MessageBox.Show("导出成功");
            }
        }

        private void Install_Btn_Click(object sender, EventArgs e)
        {
            if (Export(TempFile))
            {
                Install2PhoneForm install2PhoneForm = new Install2PhoneForm(content);
                install2PhoneForm.StartPosition = FormStartPosition.Manual;
                // Centres the window over the main form: with the main form at X 100 and 960 wide,
                // and the window 400 wide, X becomes 100 + 280 = 380.
                install2PhoneForm.Location = new Point(content.Location.X + (content.Width - install2PhoneForm.Width) / 2,
                    content.Location.Y + (content.Height - install2PhoneForm.Height) / 2);
                // Shown modeless but owned by the main form, so it stays above it.
                install2PhoneForm.Show(content);
            }
        }

        private void InitializeComponent()
        {
            this.Preview_Label = new Label();
            this.Preview_Pic = new PictureBox();
            this.Export_Btn = new Button();
            this.Install_Btn = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.Preview_Pic)).BeginInit();
            this.SuspendLayout();
            // 
            // Preview_Label
            // 
            this.Preview_Label.AutoSize = true;
            this.Preview_Label.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.Preview_Label.Location = new Point(59, 27);
            this.Preview_Label.Name = "Preview_Label";
            this.Preview_Label.Size = new Size(74, 22);
            this.Preview_Label.TabIndex = 0;
            this.Preview_Label.Text = "预览主题";
            // 
            // Preview_Pic
            // 
            this.Preview_Pic.BackColor = Color.White;
            this.Preview_Pic.Location = new Point(65, 60);
            this.Preview_Pic.Name = "Preview_Pic";
            this.Preview_Pic.Size = new Size(600, 430);
            this.Preview_Pic.SizeMode = PictureBoxSizeMode.Zoom;
            this.Preview_Pic.TabIndex = 1;
            this.Preview_Pic.TabStop = false;
            // 
            // Export_Btn
            // 
            this.Export_Btn.FlatStyle = FlatStyle.Flat;
            this.Export_Btn.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.Export_Btn.Location = new Point(720, 200);
            this.Export_Btn.Name = "Export_Btn";
            this.Export_Btn.Size = new Size(150, 36);
            this.Export_Btn.TabIndex = 2;
            this.Export_Btn.Text = "导出主题";
            this.Export_Btn.UseVisualStyleBackColor = true;
            this.Export_Btn.Click += new EventHandler(this.Export_Btn_Click);
            // 
            // Install_Btn
            // 
            this.Install_Btn.FlatStyle = FlatStyle.Flat;
            this.Install_Btn.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.Install_Btn.Location = new Point(720, 260);
            this.Install_Btn.Name = "Install_Btn";
            this.Install_Btn.Size = new Size(150, 36);
            this.Install_Btn.TabIndex = 3;
            this.Install_Btn.Text = "安装到手机";
            this.Install_Btn.UseVisualStyleBackColor = true;
            this.Install_Btn.Click += new EventHandler(this.Install_Btn_Click);
            // 
            // PreviewTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Install_Btn);
            this.Controls.Add(this.Export_Btn);
            this.Controls.Add(this.Preview_Pic);
            this.Controls.Add(this.Preview_Label);
            this.Name = "PreviewTab";
            this.Size = new Size(942, 542);
            ((System.ComponentModel.ISupportInitialize)(this.Preview_Pic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
