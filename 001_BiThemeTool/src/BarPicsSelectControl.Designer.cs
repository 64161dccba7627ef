namespace BiThemeTool
{

    partial class BarPicsSelectControl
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
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.Scheme_Cb = new System.Windows.Forms.ComboBox();
            this.Scheme_Txt = new System.Windows.Forms.Label();
            this.Submit = new System.Windows.Forms.Button();
            this.Region_Txt = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.StretchImg = new ImageProcessBox();
            this.SelectWhole_Cb = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CropImg = new ImageProcessBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContentPanel.Controls.Add(this.Scheme_Cb);
            this.ContentPanel.Controls.Add(this.Scheme_Txt);
            this.ContentPanel.Controls.Add(this.Submit);
            this.ContentPanel.Controls.Add(this.Region_Txt);
            this.ContentPanel.Controls.Add(this.panel2);
            this.ContentPanel.Controls.Add(this.SelectWhole_Cb);
            this.ContentPanel.Controls.Add(this.panel1);
            this.ContentPanel.Controls.Add(this.label1);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(5, 5);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Padding = new System.Windows.Forms.Padding(5);
            this.ContentPanel.Size = new System.Drawing.Size(970, 578);
            this.ContentPanel.TabIndex = 0;
            // 
            // Scheme_Cb
            // 
            this.Scheme_Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Scheme_Cb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Scheme_Cb.FormattingEnabled = true;
            this.Scheme_Cb.Location = new System.Drawing.Point(666, 548);
            this.Scheme_Cb.Name = "Scheme_Cb";
            this.Scheme_Cb.Size = new System.Drawing.Size(112, 20);
            this.Scheme_Cb.TabIndex = 10;
            this.Scheme_Cb.SelectedValueChanged += new System.EventHandler(this.Scheme_Cb_SelectedValueChanged);
            // 
            // Scheme_Txt
            // 
            this.Scheme_Txt.AutoSize = true;
            this.Scheme_Txt.Location = new System.Drawing.Point(600, 551);
            this.Scheme_Txt.Name = "Scheme_Txt";
            this.Scheme_Txt.Size = new System.Drawing.Size(35, 12);
            this.Scheme_Txt.TabIndex = 9;
            this.Scheme_Txt.Text = "模式:";
            // 
            // Submit
            // 
            this.Submit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Submit.Location = new System.Drawing.Point(884, 541);
            this.Submit.Name = "Submit";
            this.Submit.Size = new System.Drawing.Size(80, 32);
            this.Submit.TabIndex = 6;
            this.Submit.Text = "确定";
            this.Submit.UseVisualStyleBackColor = true;
            this.Submit.Click += new System.EventHandler(this.Submit_Click);
            // 
            // Region_Txt
            // 
            this.Region_Txt.AutoSize = true;
            this.Region_Txt.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Region_Txt.Location = new System.Drawing.Point(522, 14);
            this.Region_Txt.Name = "Region_Txt";
            this.Region_Txt.Size = new System.Drawing.Size(150, 14);
            this.Region_Txt.TabIndex = 5;
            this.Region_Txt.Text = "第二步:选择拉伸区域";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.StretchImg);
            this.panel2.Location = new System.Drawing.Point(510, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(462, 402);
            this.panel2.TabIndex = 4;
            // 
            // StretchImg
            // 
            this.StretchImg.BackColor = System.Drawing.Color.Black;
            this.StretchImg.BaseImage = null;
            this.StretchImg.CanReset = true;
            this.StretchImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StretchImg.ForeColor = System.Drawing.Color.White;
            this.StretchImg.Location = new System.Drawing.Point(0, 0);
            this.StretchImg.Name = "StretchImg";
            this.StretchImg.Size = new System.Drawing.Size(462, 402);
            this.StretchImg.TabIndex = 2;
            this.StretchImg.Text = "imageProcessBox2";
            // 
            // SelectWhole_Cb
            // 
            this.SelectWhole_Cb.AutoSize = true;
            this.SelectWhole_Cb.Location = new System.Drawing.Point(6, 552);
            this.SelectWhole_Cb.Name = "SelectWhole_Cb";
            this.SelectWhole_Cb.Size = new System.Drawing.Size(72, 16);
            this.SelectWhole_Cb.TabIndex = 3;
            this.SelectWhole_Cb.Text = "选择全图";
            this.SelectWhole_Cb.UseVisualStyleBackColor = true;
            this.SelectWhole_Cb.CheckedChanged += new System.EventHandler(this.SelectWhole_Cb_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CropImg);
            this.panel1.Location = new System.Drawing.Point(3, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(501, 501);
            this.panel1.TabIndex = 2;
            // 
            // CropImg
            // 
            this.CropImg.BackColor = System.Drawing.Color.Black;
            this.CropImg.BaseImage = null;
            this.CropImg.CanReset = true;
            this.CropImg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CropImg.ForeColor = System.Drawing.Color.White;
            this.CropImg.Location = new System.Drawing.Point(0, 0);
            this.CropImg.Name = "CropImg";
            this.CropImg.Padding = new System.Windows.Forms.Padding(10);
            this.CropImg.Size = new System.Drawing.Size(501, 501);
            this.CropImg.TabIndex = 1;
            this.CropImg.Text = "CropImg";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(17, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "第一步:截取图片";
            // 
            // BiBarPicSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(980, 588);
            this.Controls.Add(this.ContentPanel);
            this.Name = "BiBarPicSelectControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "候选条选择";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BiBarPicSelectControl_FormClosed);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private ImageProcessBox CropImg;
        private System.Windows.Forms.CheckBox SelectWhole_Cb;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label Region_Txt;
        private ImageProcessBox StretchImg;
        private System.Windows.Forms.Button Submit;
        private System.Windows.Forms.ComboBox Scheme_Cb;
        private System.Windows.Forms.Label Scheme_Txt;
    }
}
