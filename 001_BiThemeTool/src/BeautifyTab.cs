using System;
using System.Windows.Forms;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 7)
    public class BeautifyTab : UserControl
    {
        public string _nameImport;
        public string SkinDir { get; set; }
        public BiIniOPProxy Proxy { get; private set; }
        public void LoadTheme(string skinDir) { throw new NotImplementedException(); }
        public void InitBoard() { throw new NotImplementedException(); }
        public void RefreshKeyboard() { throw new NotImplementedException(); }
    }
}
