/*
 * Hosts the select, beautify and preview tabs in Content_panel and swaps them when a picture in
 * the top strip is clicked. The strip's background image changes to mark which tab is current. The
 * tabs are built once on Load, and the Show methods rely on those instances. The select and
 * preview tabs get this form so they can reach the other tabs and switch between them. Showing the
 * preview tab also refreshes its content each time.
 */
using System;



using System.Drawing;

using System.Windows.Forms;

namespace BiThemeTool
{
    /// <summary>

    /// 介绍：手机输入法主题制作工具项目界面类

    ///  -- 界面分为3个TAB界面; 

    /// - 包括选择Tab、美化Tab、预览Tab; 

    /// </summary>

    public partial class MainForm : Form
    {

        public SelectTab selectTab = null;
        public BeautifyTab beautifyTab = null;
        public PreviewTab previewTab = null;

        public MainForm()
        {
            InitializeComponent();

            // These three styles together make the form paint into an off-screen buffer, which
            // reduces flicker when tabs are swapped.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            Content_panel.BackColor = System.Drawing.ColorTranslator.FromHtml("#e5e4e4");
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#e5e4e4");
        }

        private void InitTabs()
        {
            // Each tab is created only when missing, so calling InitTabs again keeps the existing
            // instances and their state.
            if (selectTab == null)
            {
                selectTab = new SelectTab(this);
            }
            if (beautifyTab == null)
            {
                // Unlike the other two tabs, BeautifyTab gets no reference to this form.
                beautifyTab = new BeautifyTab();
            }
            if (previewTab == null)
            {
                previewTab = new PreviewTab(this);
            }
            // Only the select tab is shown at start, which matches the demo1 strip image set in
            // the designer.
            Content_panel.Controls.Add(selectTab);
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        private void MainForm_Load(object sender, EventArgs e)
        {
            InitTabs();
        }
        private void SelectPage_Click(object sender, EventArgs e)
        {
            ShowSelectTab();
        }
        private void BeautifyPage_Click(object sender, EventArgs e)
        {
            ShowBeautifyTab();
        }
        private void PreviewPage_Click(object sender, EventArgs e)
        {
            ShowPreviewTab();
        }
        private void Select_label_Click(object sender, EventArgs e)
        {
            ShowSelectTab();
        }
        private void Beautify_label_Click(object sender, EventArgs e)
        {
            ShowBeautifyTab();
        }
        private void Preview_label_Click(object sender, EventArgs e)
        {
            ShowPreviewTab();
        }

        public void ShowSelectTab()
        {
            // The strip image marks the current tab. Each resource read gives a new bitmap, so the
            // one it replaces is disposed. Controls.Clear removes the other tabs without disposing
            // them, so their state survives.
            this.Tab_Panel.BackgroundImage.Dispose();
            this.Tab_Panel.BackgroundImage = BiThemeTool.Properties.Resources.demo1;
            Content_panel.Controls.Clear();
            Content_panel.Controls.Add(selectTab);
        }

        public void ShowBeautifyTab()
        {
            this.Tab_Panel.BackgroundImage.Dispose();
            this.Tab_Panel.BackgroundImage = BiThemeTool.Properties.Resources.demo2;
            Content_panel.Controls.Clear();
            Content_panel.Controls.Add(beautifyTab);
        }

        public void ShowPreviewTab()
        {
            this.Tab_Panel.BackgroundImage.Dispose();
            this.Tab_Panel.BackgroundImage = BiThemeTool.Properties.Resources.demo3;
            Content_panel.Controls.Clear();
            Content_panel.Controls.Add(previewTab);
            // UpdatePreview runs on every switch and after the tab is added to the panel, so the
            // preview is rebuilt each time rather than once.
            previewTab.UpdatePreview();
        }

        
    }

}
