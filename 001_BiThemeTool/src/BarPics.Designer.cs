using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using XComponent.SliderBar;
namespace BiThemeTool
{
	partial class BarPics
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

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.PADDING1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.PADDING3 = new System.Windows.Forms.TextBox();
            this.PADDING0 = new System.Windows.Forms.TextBox();
            this.PADDING2 = new System.Windows.Forms.TextBox();
            this.Advancedlabel = new System.Windows.Forms.Label();
            this.PaddingPanel = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.BarPicDir_Txt = new System.Windows.Forms.TextBox();
            this.SelectPicButton = new System.Windows.Forms.Button();
            this.AlphaTrackBar = new XComponent.SliderBar.MACTrackBar();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.PaddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PADDING1
            // 
            this.PADDING1.Location = new System.Drawing.Point(68, 13);
            this.PADDING1.Name = "PADDING1";
            this.PADDING1.Size = new System.Drawing.Size(34, 21);
            this.PADDING1.TabIndex = 32;
            this.PADDING1.Text = "0";
            this.PADDING1.TextChanged += new System.EventHandler(this.PADDING1_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "上边距：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 35;
            this.label2.Text = "下边距：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(147, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 36;
            this.label3.Text = "左边距：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(147, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 37;
            this.label4.Text = "右边距：";
            // 
            // PADDING3
            // 
            this.PADDING3.Location = new System.Drawing.Point(68, 45);
            this.PADDING3.Name = "PADDING3";
            this.PADDING3.Size = new System.Drawing.Size(34, 21);
            this.PADDING3.TabIndex = 38;
            this.PADDING3.Text = "0";
            this.PADDING3.TextChanged += new System.EventHandler(this.PADDING3_TextChanged);
            // 
            // PADDING0
            // 
            this.PADDING0.Location = new System.Drawing.Point(201, 13);
            this.PADDING0.Name = "PADDING0";
            this.PADDING0.Size = new System.Drawing.Size(32, 21);
            this.PADDING0.TabIndex = 39;
            this.PADDING0.Text = "0";
            this.PADDING0.TextChanged += new System.EventHandler(this.PADDING0_TextChanged);
            // 
            // PADDING2
            // 
            this.PADDING2.Location = new System.Drawing.Point(202, 45);
            this.PADDING2.Name = "PADDING2";
            this.PADDING2.Size = new System.Drawing.Size(32, 21);
            this.PADDING2.TabIndex = 40;
            this.PADDING2.Text = "0";
            this.PADDING2.TextChanged += new System.EventHandler(this.PADDING2_TextChanged);
            // 
            // Advancedlabel
            // 
            this.Advancedlabel.AutoSize = true;
            this.Advancedlabel.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Advancedlabel.Location = new System.Drawing.Point(12, 154);
            this.Advancedlabel.Name = "Advancedlabel";
            this.Advancedlabel.Size = new System.Drawing.Size(57, 12);
            this.Advancedlabel.TabIndex = 41;
            this.Advancedlabel.Text = "高级属性";
            this.Advancedlabel.Click += new System.EventHandler(this.Advancedlabel_Click);
            // 
            // PaddingPanel
            // 
            this.PaddingPanel.Controls.Add(this.label1);
            this.PaddingPanel.Controls.Add(this.PADDING1);
            this.PaddingPanel.Controls.Add(this.PADDING2);
            this.PaddingPanel.Controls.Add(this.label2);
            this.PaddingPanel.Controls.Add(this.PADDING0);
            this.PaddingPanel.Controls.Add(this.label3);
            this.PaddingPanel.Controls.Add(this.PADDING3);
            this.PaddingPanel.Controls.Add(this.label4);
            this.PaddingPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PaddingPanel.Location = new System.Drawing.Point(0, 169);
            this.PaddingPanel.Name = "PaddingPanel";
            this.PaddingPanel.Size = new System.Drawing.Size(279, 73);
            this.PaddingPanel.TabIndex = 42;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(11, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 12);
            this.label5.TabIndex = 43;
            this.label5.Text = "选择图片";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(11, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 12);
            this.label6.TabIndex = 43;
            this.label6.Text = "透明度";
            // 
            // BarPicDir_Txt
            // 
            this.BarPicDir_Txt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BarPicDir_Txt.Location = new System.Drawing.Point(20, 40);
            this.BarPicDir_Txt.Name = "BarPicDir_Txt";
            this.BarPicDir_Txt.Size = new System.Drawing.Size(211, 21);
            this.BarPicDir_Txt.TabIndex = 44;
            // 
            // SelectPicButton
            // 
            this.SelectPicButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.SelectPicButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.SelectPicButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.SelectPicButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SelectPicButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SelectPicButton.Location = new System.Drawing.Point(230, 40);
            this.SelectPicButton.Name = "SelectPicButton";
            this.SelectPicButton.Size = new System.Drawing.Size(46, 21);
            this.SelectPicButton.TabIndex = 45;
            this.SelectPicButton.Text = "选择";
            this.SelectPicButton.UseVisualStyleBackColor = false;
            this.SelectPicButton.Click += new System.EventHandler(this.SelectPicButton_Click);
            // 
            // AlphaTrackBar
            // 
            this.AlphaTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.AlphaTrackBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.AlphaTrackBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AlphaTrackBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.AlphaTrackBar.IndentHeight = 4;
            this.AlphaTrackBar.IndentWidth = 4;
            this.AlphaTrackBar.Location = new System.Drawing.Point(27, 111);
            this.AlphaTrackBar.Maximum = 10;
            this.AlphaTrackBar.Minimum = 0;
            this.AlphaTrackBar.Name = "AlphaTrackBar";
            this.AlphaTrackBar.Size = new System.Drawing.Size(206, 25);
            this.AlphaTrackBar.TabIndex = 46;
            this.AlphaTrackBar.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.AlphaTrackBar.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.AlphaTrackBar.TickHeight = 2;
            this.AlphaTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.AlphaTrackBar.TrackerColor = System.Drawing.Color.Gray;
            this.AlphaTrackBar.TrackerSize = new System.Drawing.Size(14, 14);
            this.AlphaTrackBar.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(93)))), ((int)(((byte)(90)))));
            this.AlphaTrackBar.TrackLineHeight = 3;
            this.AlphaTrackBar.Value = 10;
            this.AlphaTrackBar.ValueChanged += new XComponent.SliderBar.ValueChangedHandler(this.AlphaTrackBar_ValueChanged);
            this.AlphaTrackBar.Scroll += new System.EventHandler(this.AlphaTrackBar_Scroll);
            this.AlphaTrackBar.Enter += new System.EventHandler(this.AlphaTrackBar_Enter);
            this.AlphaTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaTrackBar_MouseUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(18, 115);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 47;
            this.label7.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(233, 116);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(23, 12);
            this.label8.TabIndex = 47;
            this.label8.Text = "100";
            // 
            // BarPicSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.AlphaTrackBar);
            this.Controls.Add(this.SelectPicButton);
            this.Controls.Add(this.BarPicDir_Txt);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.PaddingPanel);
            this.Controls.Add(this.Advancedlabel);
            this.Name = "BarPicSelectControl";
            this.Size = new System.Drawing.Size(279, 242);
            this.Load += new System.EventHandler(this.BarPicSelectControl_Load);
            this.PaddingPanel.ResumeLayout(false);
            this.PaddingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox PADDING1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox PADDING3;
		private System.Windows.Forms.TextBox PADDING0;
		private System.Windows.Forms.TextBox PADDING2;
        private System.Windows.Forms.Label Advancedlabel;
        private System.Windows.Forms.Panel PaddingPanel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox BarPicDir_Txt;
		private System.Windows.Forms.Button SelectPicButton;
        private MACTrackBar AlphaTrackBar;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
	}
}
