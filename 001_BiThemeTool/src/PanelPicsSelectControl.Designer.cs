namespace BiThemeTool
{
    partial class PanelPicsSelectControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.Scheme_Cb = new System.Windows.Forms.ComboBox();
            this.Scheme_Txt = new System.Windows.Forms.Label();
            this.Submit = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SelectWhole_Cb = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.StretchImg2 = new System.Windows.Forms.PictureBox();
            this.StretchImg1 = new ImageProcessBox();
            this.CropImg = new ImageProcessBox();
            this.ContentPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StretchImg2)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContentPanel.Controls.Add(this.Scheme_Cb);
            this.ContentPanel.Controls.Add(this.Scheme_Txt);
            this.ContentPanel.Controls.Add(this.Submit);
            this.ContentPanel.Controls.Add(this.label2);
            this.ContentPanel.Controls.Add(this.panel2);
            this.ContentPanel.Controls.Add(this.SelectWhole_Cb);
            this.ContentPanel.Controls.Add(this.panel1);
            this.ContentPanel.Controls.Add(this.label1);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Padding = new System.Windows.Forms.Padding(5);
            this.ContentPanel.Size = new System.Drawing.Size(1023, 588);
            this.ContentPanel.TabIndex = 1;
            // 
            // Scheme_Cb
            // 
            this.Scheme_Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Scheme_Cb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Scheme_Cb.FormattingEnabled = true;
            this.Scheme_Cb.Location = new System.Drawing.Point(714, 549);
            this.Scheme_Cb.Name = "Scheme_Cb";
            this.Scheme_Cb.Size = new System.Drawing.Size(112, 20);
            this.Scheme_Cb.TabIndex = 8;
            this.Scheme_Cb.SelectedValueChanged += new System.EventHandler(this.Scheme_Cb_SelectedValueChanged);
            // 
            // Scheme_Txt
            // 
            this.Scheme_Txt.AutoSize = true;
            this.Scheme_Txt.Location = new System.Drawing.Point(648, 552);
            this.Scheme_Txt.Name = "Scheme_Txt";
            this.Scheme_Txt.Size = new System.Drawing.Size(59, 12);
            this.Scheme_Txt.TabIndex = 7;
            this.Scheme_Txt.Text = "拉伸模式:";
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(522, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = "预览图";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.StretchImg2);
            this.panel2.Controls.Add(this.StretchImg1);
            this.panel2.Location = new System.Drawing.Point(510, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(462, 402);
            this.panel2.TabIndex = 4;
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
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(17, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "截取图片";
            // 
            // StretchImg2
            // 
            this.StretchImg2.Location = new System.Drawing.Point(0, 0);
            this.StretchImg2.Name = "StretchImg2";
            this.StretchImg2.Size = new System.Drawing.Size(501, 501);
            this.StretchImg2.TabIndex = 10;
            this.StretchImg2.TabStop = false;
            // 
            // StretchImg1
            // 
            this.StretchImg1.BackColor = System.Drawing.Color.Black;
            this.StretchImg1.BaseImage = null;
            this.StretchImg1.CanReset = true;
            this.StretchImg1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StretchImg1.ForeColor = System.Drawing.Color.White;
            this.StretchImg1.Location = new System.Drawing.Point(0, 0);
            this.StretchImg1.Name = "StretchImg1";
            this.StretchImg1.Size = new System.Drawing.Size(462, 402);
            this.StretchImg1.TabIndex = 2;
            this.StretchImg1.Text = "imageProcessBox2";
            this.StretchImg1.Visible = false;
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
            // PanelPicsSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1023, 588);
            this.Controls.Add(this.ContentPanel);
            this.Name = "PanelPicsSelectControl";
            this.Text = "面板背景选择";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BiPanelPicSelectControl_FormClosed);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StretchImg2)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Button Submit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private ImageProcessBox StretchImg1;
        private System.Windows.Forms.CheckBox SelectWhole_Cb;
        private System.Windows.Forms.Panel panel1;
        private ImageProcessBox CropImg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox Scheme_Cb;
        private System.Windows.Forms.Label Scheme_Txt;
        private System.Windows.Forms.PictureBox StretchImg2;
    }
}
