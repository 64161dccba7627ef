using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// Picture and colour box of a settings page: tabPage1 holds the page given (BarPics or
    /// PanelPics), and the palette docked below it edits the colour of that page's part.
    /// BarPics grows and shrinks the box and tabControl1 as its padding fields show or hide.
    /// </summary>
    public class BiCustomBoxControl : UserControl
    {
        public TabControl tabControl1;
        public TabPage tabPage1;
        private BiColorBoxControl _biColorBoxControl;

        public BiCustomBoxControl(UserControl owner)
        {
            InitializeComponent(owner);
            // The palette edits the bar for a BarPics page and the panel otherwise.
            _biColorBoxControl.OwnerType = owner.GetType();
        }

        public BiColorBoxControl biColorBoxControl
        {
            get { return _biColorBoxControl; }
        }

        public BiIniOPProxy proxy
        {
            set { _biColorBoxControl.proxy = value; }
        }

        public void SetCurColor(Color c)
        {
            _biColorBoxControl.CurColor = c;
        }

        private void InitializeComponent(UserControl owner)
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this._biColorBoxControl = new BiColorBoxControl();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            owner.Location = new Point(0, 0);
            this.tabPage1.BackColor = Color.White;
            this.tabPage1.Controls.Add(owner);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "图片";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Top;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(owner.Width + 12, owner.Height + 30);
            // 
            // _biColorBoxControl
            // 
            this._biColorBoxControl.BackColor = Color.White;
            this._biColorBoxControl.Dock = DockStyle.Bottom;
            this._biColorBoxControl.Name = "biColorBoxControl";
            // 
            // BiCustomBoxControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._biColorBoxControl);
            this.Controls.Add(this.tabControl1);
            this.Name = "BiCustomBoxControl";
            this.Size = new Size(this.tabControl1.Width, this.tabControl1.Height + this._biColorBoxControl.Height);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
