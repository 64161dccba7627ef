namespace BiThemeTool
{
    partial class SelectTab
    {
        /// <summary>

        /// Required designer variable.

        /// </summary>

        private System.ComponentModel.IContainer components = null;



        /// <summary>

        /// Clean up any resources being used.

        /// </summary>

        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)

        {

            if (disposing && (components != null))

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }



        #region Component Designer generated code



        /// <summary>

        /// Required method for Designer support - do not modify

        /// the contents of this method with the code editor.

        /// </summary>

        private void InitializeComponent()

        {
            this.SelTheme_Label = new System.Windows.Forms.Label();
            this.ImportThemes_Label = new System.Windows.Forms.LinkLabel();
            this.loadingCircle1 = new CNPOPSOFT.Controls.LoadingCircle();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SelTheme_Label
            // 
            this.SelTheme_Label.AutoSize = true;
            this.SelTheme_Label.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SelTheme_Label.Location = new System.Drawing.Point(59, 27);
            this.SelTheme_Label.Name = "SelTheme_Label";
            this.SelTheme_Label.Size = new System.Drawing.Size(74, 22);
            this.SelTheme_Label.TabIndex = 0;
            this.SelTheme_Label.Text = "选择模板";
            // 
            // ImportThemes_Label
            // 
            this.ImportThemes_Label.ActiveLinkColor = System.Drawing.Color.DimGray;
            this.ImportThemes_Label.AutoSize = true;
            this.ImportThemes_Label.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ImportThemes_Label.LinkColor = System.Drawing.Color.Black;
            this.ImportThemes_Label.Location = new System.Drawing.Point(178, 30);
            this.ImportThemes_Label.Name = "ImportThemes_Label";
            this.ImportThemes_Label.Size = new System.Drawing.Size(68, 17);
            this.ImportThemes_Label.TabIndex = 2;
            this.ImportThemes_Label.TabStop = true;
            this.ImportThemes_Label.Text = "从本地导入";
            this.ImportThemes_Label.Visible = false;
            this.ImportThemes_Label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ImportThemes_Label_LinkClicked);
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(427, 220);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 15;
            this.loadingCircle1.OuterCircleRadius = 20;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(50, 45);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = CNPOPSOFT.Controls.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 0;
            this.loadingCircle1.Text = "loadingCircle1";
            this.loadingCircle1.Visible = false;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.Controls.Add(this.loadingCircle1, 2, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(65, 55);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(848, 435);
            this.tableLayoutPanel.TabIndex = 5;
            // 
            // SelectTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.ImportThemes_Label);
            this.Controls.Add(this.SelTheme_Label);
            this.Name = "SelectTab";
            this.Size = new System.Drawing.Size(942, 542);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion



        private System.Windows.Forms.Label SelTheme_Label;
        private System.Windows.Forms.LinkLabel ImportThemes_Label;
        public CNPOPSOFT.Controls.LoadingCircle loadingCircle1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    }

}
