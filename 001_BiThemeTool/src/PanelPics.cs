using System;
using System.Windows.Forms;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 7)
    public class PanelPics : UserControl
    {
        public PanelPics(BiIniOPProxy proxy) { Proxy = proxy; }
        public BiIniOPProxy Proxy { get; private set; }
        public BiColorBoxControl biColorBoxControl;
        public void UpdateConf() { throw new NotImplementedException(); }
        public void Add(BiPanel panel) { throw new NotImplementedException(); }
    }
}
