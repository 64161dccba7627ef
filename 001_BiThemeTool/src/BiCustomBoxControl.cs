using System;
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 7)
    public class BiCustomBoxControl : UserControl
    {
        public BiCustomBoxControl(UserControl owner) { }
        public TabControl tabControl1 = new TabControl();
        public TabPage tabPage1 = new TabPage();
        public BiColorBoxControl biColorBoxControl { get; private set; }
        public BiIniOPProxy proxy { set { } }
        public void SetCurColor(Color c) { throw new NotImplementedException(); }
    }
}
