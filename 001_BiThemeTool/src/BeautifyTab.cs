/*
 * Shows a keyboard preview beside a tab control with bar and panel pages, all sharing the one
 * BiIniOPProxy made in the constructor. LoadTheme sets SkinDir and runs InitBoard. InitBoard puts
 * a freshly loaded ThemeLoader on the proxy and then builds or refreshes the pages and the
 * keyboard. The keyboard is initialised once and only redrawn on later loads.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>
    /// 美化Tab: the keyboard preview of the theme in SkinDir, and the bar and panel pages that
    /// edit it. Every page calls RefreshKeyboard after a change.
    /// </summary>
    public class BeautifyTab : UserControl
    {
        public string _nameImport;
        private BiIniOPProxy _proxy;
        private BiKeyboardControl biKeyboardControl;
        private TabControl menuTab;
        private TabPage barPage;
        private TabPage panelPage;
        private BarPics barPics;
        private BiCustomBoxControl barBoxControl;
        private PanelControl panelControl;
        /// <summary>
        /// Set once InitKeyboard has run. It stops a second InitKeyboard, and until it is set
        /// RefreshKeyboard does nothing.
        /// </summary>
        private bool _keyboardLoaded;

        public BeautifyTab()
        {
            InitializeComponent();
            _proxy = new BiIniOPProxy();
            _proxy.Main = this;
            _proxy.ScreenType = ScreenType.port;
        }

        /// <summary>
        /// 当前编辑的主题目录
        /// </summary>
        public string SkinDir { get; set; }

        public BiIniOPProxy Proxy
        {
            get { return _proxy; }
        }

        /// <summary>
        /// Opens a bundled theme folder for editing.
        /// </summary>
        public void LoadTheme(string skinDir)
        {
            SkinDir = skinDir;
            InitBoard();
        }

        /// <summary>
        /// Loads SkinDir and brings the keyboard and both pages up to date. The pages read the
        /// theme when they are made, so they are made on the first load.
        /// </summary>
        public void InitBoard()
        {
            ThemeLoader loader = new ThemeLoader(SkinDir);
            loader.Load();
            // Set before the pages are made or updated, since they reach the theme only through
            // this proxy.
            _proxy.ThemeLoader = loader;
            _proxy.HasLoad = true;
            if (barPics == null)
            {
                InitPages();
            }
            else
            {
                barPics.UpdateConf();
                panelControl.UpdateConf();
            }
            // This comes after the first-load branch, which is what makes barBoxControl exist. The
            // palette then starts on the bar's B_BACK_NM colour of the theme just loaded.
            barBoxControl.SetCurColor(loader.BAR.B_BACK_NM);
            if (!_keyboardLoaded)
            {
                biKeyboardControl.InitKeyboard(_proxy);
                _keyboardLoaded = true;
            }
            else
            {
                RefreshKeyboard();
            }
        }

        /// <summary>
        /// Redraws the keyboard from Proxy.ThemeLoader.
        /// </summary>
        public void RefreshKeyboard()
        {
            if (_keyboardLoaded)
            {
                // Passes the keyboard its own current file item again, so that file is shown from
                // the new theme, then repaints.
                biKeyboardControl.OnFileSelectionChanged(biKeyboardControl.refFileItem);
                biKeyboardControl.Refresh();
            }
        }

        private void InitPages()
        {
            barPics = new BarPics(_proxy);
            barBoxControl = new BiCustomBoxControl(barPics);
            // barPics and its box are linked both ways before UpdateTrackBar runs: barPics gets
            // the box's palette here and the box itself below.
            barPics.biColorBoxControl = barBoxControl.biColorBoxControl;
            barBoxControl.proxy = _proxy;
            barPics.SetBarBoxControl(barBoxControl);
            barPics.UpdateTrackBar();
            barPage.Controls.Add(barBoxControl);

            panelControl = new PanelControl(_proxy);
            panelControl.UpdateConf();
            panelPage.Controls.Add(panelControl);
        }

        private void InitializeComponent()
        {
            this.biKeyboardControl = new BiKeyboardControl(0);
            this.menuTab = new TabControl();
            this.barPage = new TabPage();
            this.panelPage = new TabPage();
            this.menuTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // biKeyboardControl
            // 
            this.biKeyboardControl.Location = new Point(10, 10);
            this.biKeyboardControl.Name = "biKeyboardControl";
            this.biKeyboardControl.Size = new Size(600, 540);
            // 
            // barPage
            // 
            this.barPage.BackColor = Color.White;
            this.barPage.Name = "barPage";
            this.barPage.Text = TabMenu.Bar;
            // 
            // panelPage
            // 
            this.panelPage.BackColor = Color.White;
            this.panelPage.Name = "panelPage";
            this.panelPage.Text = TabMenu.Panel;
            // 
            // menuTab
            // 
            this.menuTab.Controls.Add(this.barPage);
            this.menuTab.Controls.Add(this.panelPage);
            this.menuTab.Location = new Point(620, 10);
            this.menuTab.Name = "menuTab";
            this.menuTab.SelectedIndex = 0;
            this.menuTab.Size = new Size(320, 540);
            // 
            // BeautifyTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = ColorTranslator.FromHtml("#e5e4e4");
            this.Controls.Add(this.menuTab);
            this.Controls.Add(this.biKeyboardControl);
            this.Name = "BeautifyTab";
            this.Size = new Size(950, 560);
            this.menuTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
