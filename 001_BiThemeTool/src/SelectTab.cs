/*
 * Builds the template picker. Every .bdt file under res/skin beside the executable is unzipped
 * into a folder named like the file without its extension. Each folder gets a GridItem, and one
 * more GridItem is added for local import. Show then places the items row by row in four columns.
 * The import link unzips a chosen archive into work/CurrentProject and copies it to
 * work/backup/backup.zip. It then points the beautify tab at that folder and switches to it
 * through the MainForm reference.
 */
using System;

using System.Collections.Generic;



using System.Windows.Forms;

using System.IO;

using System.Drawing;

namespace BiThemeTool
{
    public partial class SelectTab : UserControl
    {
        Dictionary<string, GridItem> gridItems;
        public SelectTab(MainForm _content)
        {
            InitializeComponent();
            this.SelTheme_Label.ForeColor = System.Drawing.ColorTranslator.FromHtml("#717171");
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#e5e4e4");
            Init(_content);
            Show();
        }
        MainForm content;
        private void Init(MainForm _content)
        {
            content = _content;
            if (gridItems == null)
            {
                gridItems = new Dictionary<string, GridItem>();
            }
            string bdtDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res", "skin");
            FileManager fileManager = new FileManager();

            List<FileInfo> skinFileInfos = fileManager.getFile(bdtDir, ".bdt");
            foreach (var file in skinFileInfos)
            {
                var filePath = file.FullName;
                // Cuts the path at the last dot, so C:\app\res\skin\blue.bdt becomes
                // C:\app\res\skin\blue. That folder is both the unzip target and the dictionary
                // key.
                var themeDir = filePath.Substring(0, filePath.LastIndexOf("."));
                BackEdit.ExtractZip(filePath, themeDir);
                // Dictionary.Add throws ArgumentException if the same folder key comes up a second
                // time.
                gridItems.Add(themeDir, GetGrid(themeDir, _content));
            }
            // The local-import entry is keyed by GRID_LOCAL_TEXT but built from GRID_LOCAL.
            gridItems.Add(GridItem.GRID_LOCAL_TEXT, GetGrid(GridItem.GRID_LOCAL, _content));
        }
        private void Show()
        {
            if (gridItems.Count > 0)
            {
                var curCol = 0;
                var curRow = 0;
                foreach (GridItem gridItem in gridItems.Values)
                {
                    // curCol always stays between 0 and 3, so only curRow limits placement. Only
                    // the first sixteen items get a cell, and later ones are skipped. For example,
                    // the fifth item lands at column 0, row 1.
                    if (curCol <= 3 && curRow <= 3)
                    {
                        tableLayoutPanel.Controls.Add(gridItem, curCol, curRow);
                    }
                    // Moves one column to the right. After column 3 it wraps to column 0 of the
                    // next row.
                    switch (curCol)
                    {
                        case 0:
                            curCol = 1;
                            break;
                        case 1:
                            curCol = 2;
                            break;
                        case 2:
                            curCol = 3;
                            break;
                        case 3:
                            curCol = 0;
                            curRow++;
                            break;
                    }
                }
            }
        }
        //本地导入
        private void ImportThemes_Label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "*.zip,*.bdt|*.zip;*.bdt";
            // The dialog result is not checked. A cancel is detected by FileName still being
            // empty.
            ofd.ShowDialog();
            if (ofd.FileName != "")
            {
                string backupFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "backup", "backup.zip");
                string projectDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "CurrentProject");
                var filePath = ofd.FileName;
                // The project folder is cleared before extraction, so no files from an earlier
                // project mix with the imported ones.
                BiUtil.DeleteFolder(projectDir);
                BackEdit.ExtractZip(filePath, projectDir);
                BiUtil.BackUp(filePath, backupFile);
                // The imported file name and SkinDir are set before InitBoard is called, and only
                // then does the view switch to the beautify tab.
                content.beautifyTab._nameImport = ofd.SafeFileName;
                content.beautifyTab.SkinDir = projectDir;
                content.beautifyTab.Proxy.Main.InitBoard();
                content.ShowBeautifyTab();
            }
            ofd.Dispose();
        }
        /// <summary>
        /// Every grid cell uses the same fixed size and name. Anchoring to all four sides makes the
        /// item stretch to fill its table cell.
        /// </summary>
        public GridItem GetGrid(string _bdtDir, MainForm _content) 
        {
            return new GridItem(_bdtDir, _content)
            {
                AccessibleRole = System.Windows.Forms.AccessibleRole.IpAddress,
                Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)),
                Location = new System.Drawing.Point(186, 3),
                Name = "gridItem",
                Size = new System.Drawing.Size(192, 208),
                TabIndex = 1,
            };
        }
    }
}
