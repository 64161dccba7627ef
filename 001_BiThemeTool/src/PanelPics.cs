/*
 * Page for choosing the keyboard panel's background picture. A file picked in the open dialog is
 * loaded and handed to PanelPicsSelectControl, which calls back into Add with a finished BiPanel.
 * Add puts that panel into the theme held by the proxy and redraws the keyboard. UpdateConf
 * refills the path box from the theme, and repaints the colour bar when one has been attached; the
 * constructor runs it once, after the controls exist.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// Panel picture page: the chosen picture is cut and given a scale mode in
    /// PanelPicsSelectControl, which hands the result back through Add.
    /// </summary>
    public class PanelPics : UserControl
    {
        /// <summary>
        /// Set once in the constructor; UpdateConf, Add and the Proxy property all reach the theme
        /// and the main view through it, so Add needs a proxy whose ThemeLoader and Main are set.
        /// </summary>
        private BiIniOPProxy _proxy;
        /// <summary>
        /// Public and null until other code assigns it, so UpdateConf and Add test it before
        /// refreshing the colour bar.
        /// </summary>
        public BiColorBoxControl biColorBoxControl = null;

        public BiIniOPProxy Proxy
        {
            get { return _proxy; }
        }

        public PanelPics(BiIniOPProxy proxy)
        {
            InitializeComponent();
            _proxy = proxy;
            UpdateConf();
        }

        /// <summary>
        /// 读取当前主题的面板图片
        /// </summary>
        public void UpdateConf()
        {
            PanelPicDir_Txt.Text = "";
            // A path is shown only when a theme is loaded, its panel has a picture and the skin
            // folder is known; otherwise the box stays empty and the open dialog gets no start
            // folder.
            if (_proxy != null && _proxy.ThemeLoader != null && _proxy.ThemeLoader.PANEL.back != null
                && _proxy.Main != null && _proxy.Main.SkinDir != null)
            {
                // The box names back.png in the skin folder rather than the file first picked;
                // once a choice is confirmed, SelectPicButton_Click writes the picked file's path
                // here instead.
                PanelPicDir_Txt.Text = Path.Combine(_proxy.Main.SkinDir, "back.png");
            }
            //刷新颜色条
            if (biColorBoxControl != null)
            {
                biColorBoxControl.Update();
            }
        }

        //添加属性
        public void Add(BiPanel panel)
        {
            // The theme's panel is replaced by the given object, not merged into, and the keyboard
            // is redrawn from it.
            _proxy.ThemeLoader.PANEL = panel;
            _proxy.Main.RefreshKeyboard();
            if (biColorBoxControl != null)
            {
                biColorBoxControl.Update();
            }
        }

        /// <summary>
        /// 选择图片
        /// </summary>
        private void SelectPicButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "*.jpg,*.jpeg,*.bmp,*.gif,*.png|*.jpg;*.jpeg;*.bmp;*.gif;*.png";
                dialog.RestoreDirectory = true;
                if (!string.IsNullOrEmpty(PanelPicDir_Txt.Text))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(PanelPicDir_Txt.Text);
                }
                if (dialog.ShowDialog() != DialogResult.OK || dialog.FileName == "")
                {
                    return;
                }
                // The dialog disposes the bitmap when it closes.
                Bitmap img = (Bitmap)Bitmap.FromFile(dialog.FileName);
                using (PanelPicsSelectControl panelPicsSelectControl = new PanelPicsSelectControl(this, img))
                {
                    panelPicsSelectControl.StartPosition = FormStartPosition.CenterScreen;
                    panelPicsSelectControl.ShowDialog();
                    // GetFlag is read after the modal dialog has closed, and the path box changes
                    // only when the choice was confirmed there.
                    if (panelPicsSelectControl.GetFlag())
                    {
                        PanelPicDir_Txt.Text = dialog.FileName;
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.label5 = new Label();
            this.PanelPicDir_Txt = new TextBox();
            this.SelectPicButton = new Button();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new Point(11, 13);
            this.label5.Name = "label5";
            this.label5.Size = new Size(57, 12);
            this.label5.Text = "选择图片";
            // 
            // PanelPicDir_Txt
            // 
            this.PanelPicDir_Txt.BorderStyle = BorderStyle.FixedSingle;
            this.PanelPicDir_Txt.Location = new Point(20, 40);
            this.PanelPicDir_Txt.Name = "PanelPicDir_Txt";
            this.PanelPicDir_Txt.Size = new Size(211, 21);
            this.PanelPicDir_Txt.TabIndex = 44;
            // 
            // SelectPicButton
            // 
            this.SelectPicButton.BackColor = SystemColors.ActiveBorder;
            this.SelectPicButton.FlatAppearance.MouseDownBackColor = Color.DimGray;
            this.SelectPicButton.FlatAppearance.MouseOverBackColor = Color.DimGray;
            this.SelectPicButton.FlatStyle = FlatStyle.Popup;
            this.SelectPicButton.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.SelectPicButton.Location = new Point(230, 40);
            this.SelectPicButton.Name = "SelectPicButton";
            this.SelectPicButton.Size = new Size(46, 21);
            this.SelectPicButton.TabIndex = 45;
            this.SelectPicButton.Text = "选择";
            this.SelectPicButton.UseVisualStyleBackColor = false;
            this.SelectPicButton.Click += new EventHandler(this.SelectPicButton_Click);
            // 
            // PanelPics
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.SelectPicButton);
            this.Controls.Add(this.PanelPicDir_Txt);
            this.Controls.Add(this.label5);
            this.Name = "PanelPics";
            this.Size = new Size(279, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label5;
        private TextBox PanelPicDir_Txt;
        private Button SelectPicButton;
    }
}
