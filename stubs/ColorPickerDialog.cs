// Stand-in for the third-party colour dialog Cyotek.Windows.Forms.ColorPickerDialog: the
// Windows Forms ColorDialog, which has the Color and ShowDialog that BiThemeTool calls.
using System.Windows.Forms;

namespace Cyotek.Windows.Forms
{
    public class ColorPickerDialog : ColorDialog
    {
        public ColorPickerDialog()
        {
            FullOpen = true;
        }
    }
}
