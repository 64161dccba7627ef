/*
 * Entry point: sets visual styles and text rendering before any window exists, runs
 * BiConfMgr.IniTypeInfo, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace BiThemeTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            BiConfMgr.IniTypeInfo();
            Application.Run(new MainForm());
        }
    }
}
