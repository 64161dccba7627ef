using System;
using System.Windows.Forms;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 6)
    public class PreviewTab : UserControl
    {
        public PreviewTab(MainForm content) { }
        public void UpdatePreview() { throw new NotImplementedException(); }
    }
}
