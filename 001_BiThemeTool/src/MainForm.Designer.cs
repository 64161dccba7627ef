namespace BiThemeTool
{
    partial class MainForm
    {
        /// <summary>

        /// 必需的设计器变量。

        /// </summary>

        private System.ComponentModel.IContainer components = null;



        /// <summary>

        /// 清理所有正在使用的资源。

        /// </summary>

        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>

        protected override void Dispose(bool disposing)

        {

            if (disposing && (components != null))

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }



        #region Windows 窗体设计器生成的代码



        /// <summary>

        /// 设计器支持所需的方法 - 不要

        /// 使用代码编辑器修改此方法的内容。

        /// </summary>

        private void InitializeComponent()

        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.Content_panel = new System.Windows.Forms.Panel();
            this.Tab_Panel = new System.Windows.Forms.Panel();
            this.PreviewPage = new System.Windows.Forms.PictureBox();
            this.BeautifyPage = new System.Windows.Forms.PictureBox();
            this.SelectPage = new System.Windows.Forms.PictureBox();
            this.Tab_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BeautifyPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectPage)).BeginInit();
            this.SuspendLayout();
            // 
            // Content_panel
            // 
            this.Content_panel.Location = new System.Drawing.Point(3, 76);
            this.Content_panel.Name = "Content_panel";
            this.Content_panel.Size = new System.Drawing.Size(963, 581);
            this.Content_panel.TabIndex = 0;
            // 
            // Tab_Panel
            // 
            this.Tab_Panel.BackColor = System.Drawing.Color.Transparent;
            this.Tab_Panel.BackgroundImage = global::BiThemeTool.Properties.Resources.demo1;
            this.Tab_Panel.Controls.Add(this.PreviewPage);
            this.Tab_Panel.Controls.Add(this.BeautifyPage);
            this.Tab_Panel.Controls.Add(this.SelectPage);
            this.Tab_Panel.Location = new System.Drawing.Point(3, 3);
            this.Tab_Panel.Name = "Tab_Panel";
            this.Tab_Panel.Size = new System.Drawing.Size(963, 71);
            this.Tab_Panel.TabIndex = 4;
            // 
            // PreviewPage
            // 
            this.PreviewPage.BackColor = System.Drawing.Color.Transparent;
            this.PreviewPage.Location = new System.Drawing.Point(652, 0);
            this.PreviewPage.Name = "PreviewPage";
            this.PreviewPage.Size = new System.Drawing.Size(308, 67);
            this.PreviewPage.TabIndex = 3;
            this.PreviewPage.TabStop = false;
            this.PreviewPage.Click += new System.EventHandler(this.PreviewPage_Click);
            // 
            // BeautifyPage
            // 
            this.BeautifyPage.BackColor = System.Drawing.Color.Transparent;
            this.BeautifyPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BeautifyPage.Location = new System.Drawing.Point(329, 0);
            this.BeautifyPage.Name = "BeautifyPage";
            this.BeautifyPage.Size = new System.Drawing.Size(325, 67);
            this.BeautifyPage.TabIndex = 3;
            this.BeautifyPage.TabStop = false;
            this.BeautifyPage.Click += new System.EventHandler(this.BeautifyPage_Click);
            // 
            // SelectPage
            // 
            this.SelectPage.BackColor = System.Drawing.Color.Transparent;
            this.SelectPage.Location = new System.Drawing.Point(0, 0);
            this.SelectPage.Name = "SelectPage";
            this.SelectPage.Size = new System.Drawing.Size(329, 67);
            this.SelectPage.TabIndex = 3;
            this.SelectPage.TabStop = false;
            this.SelectPage.Click += new System.EventHandler(this.SelectPage_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(969, 658);
            this.Controls.Add(this.Content_panel);
            this.Controls.Add(this.Tab_Panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "星河手机输入法主题制作工具";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Tab_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PreviewPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BeautifyPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectPage)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion



        private System.Windows.Forms.Panel Content_panel;

        private System.Windows.Forms.PictureBox SelectPage;

        private System.Windows.Forms.PictureBox BeautifyPage;

        private System.Windows.Forms.PictureBox PreviewPage;

        public System.Windows.Forms.Panel Tab_Panel;
    }

}
