namespace BiThemeTool
{
    partial class OpenUSBDebugForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenUSBDebugForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.Btn_Close = new System.Windows.Forms.PictureBox();
            this.Btn_Next = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pic_container = new System.Windows.Forms.PictureBox();
            this.Txt_Next = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Btn_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_container)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.Txt_Next);
            this.panel1.Controls.Add(this.Btn_Close);
            this.panel1.Controls.Add(this.Btn_Next);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pic_container);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(716, 426);
            this.panel1.TabIndex = 0;
            // 
            // Btn_Close
            // 
            this.Btn_Close.Image = global::BiThemeTool.Properties.Resources.close;
            this.Btn_Close.Location = new System.Drawing.Point(686, 4);
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Size = new System.Drawing.Size(25, 20);
            this.Btn_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.Btn_Close.TabIndex = 10;
            this.Btn_Close.TabStop = false;
            this.Btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // Btn_Next
            // 
            this.Btn_Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Next.Location = new System.Drawing.Point(606, 393);
            this.Btn_Next.Name = "Btn_Next";
            this.Btn_Next.Size = new System.Drawing.Size(96, 23);
            this.Btn_Next.TabIndex = 5;
            this.Btn_Next.Text = "已打开,下一步";
            this.Btn_Next.UseVisualStyleBackColor = true;
            this.Btn_Next.Click += new System.EventHandler(this.Btn_Next_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(14, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(188, 26);
            this.label1.TabIndex = 4;
            this.label1.Text = "如何打开[USB调试]?";
            // 
            // pic_container
            // 
            this.pic_container.Image = ((System.Drawing.Image)(resources.GetObject("pic_container.Image")));
            this.pic_container.Location = new System.Drawing.Point(11, 52);
            this.pic_container.Name = "pic_container";
            this.pic_container.Size = new System.Drawing.Size(700, 336);
            this.pic_container.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic_container.TabIndex = 3;
            this.pic_container.TabStop = false;
            // 
            // Txt_Next
            // 
            this.Txt_Next.AutoSize = false;
            this.Txt_Next.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Txt_Next.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Txt_Next.Location = new System.Drawing.Point(290, 19);
            this.Txt_Next.Name = "Txt_Next";
            this.Txt_Next.Size = new System.Drawing.Size(130, 21);
            this.Txt_Next.TabIndex = 11;
            this.Txt_Next.Text = "教程不对，换一个?";
            this.Txt_Next.Click += new System.EventHandler(this.Txt_Next_Click);
            // 
            // OpenUSBDebugForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(716, 426);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OpenUSBDebugForm";
            this.Text = "OpenUSBDebugForm";
            this.Load += new System.EventHandler(this.OpenUSBDebugForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Btn_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_container)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion



        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Button Btn_Next;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.PictureBox pic_container;

        private System.Windows.Forms.PictureBox Btn_Close;

        private System.Windows.Forms.Label Txt_Next;
    }

}
