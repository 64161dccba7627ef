/*
 * Tests the theme tool's select tab and import paths on live Windows Forms controls. Tiles are
 * found by walking the control trees, and imported .bps and .ssf files are converted through
 * GridItem inside a separate application domain. Other tests check the helper rules these paths
 * rest on. The constructor makes the base folder current and creates the four converter folders
 * before every test, since xUnit builds a new instance per test. The tests share files under the
 * base folder, such as res/skin/classic.bdt, work/CurrentProject and the bdt folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace BiThemeTool.Tests
{
    public class SelectTabTests
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Classic = Path.Combine(Base, "res", "skin", "classic.bdt");
        static readonly string Project = Path.Combine(Base, "work", "CurrentProject");
        static readonly string Backup = Path.Combine(Base, "work", "backup", "backup.zip");
        /// <summary>
        /// The bar back colour expected once the classic theme is loaded, whether it is opened by a
        /// click or by import.
        /// </summary>
        static readonly Color ClassicBar = Color.FromArgb(unchecked((int)0xFF4A6EA5));

        public SelectTabTests()
        {
            // The tool runs from its own folder, where the converters' folders are.
            Environment.CurrentDirectory = Base;
            // GridItem and the converters write into these folders; creating one that already
            // exists does nothing.
            foreach (string dir in new[] { "ssf", "ssf2bdt", "bps", "bdt" })
            {
                Directory.CreateDirectory(Path.Combine(Base, dir));
            }
        }

        /// <summary>
        /// Depth-first, each control before its children, so First gives the earliest match in the
        /// tree.
        /// </summary>
        static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        static string TileName(GridItem tile)
        {
            // Single throws unless the tile holds exactly one label.
            return All<Label>(tile).Single().Text;
        }

        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "selecttab_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string[] Entries(string zip)
        {
            using (ZipFile zf = new ZipFile(zip))
            {
                // Names are sorted so that two archives compare equal regardless of entry order.
                return zf.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray();
            }
        }

        static void Zip(string file, Dictionary<string, byte[]> entries)
        {
            using (ZipOutputStream zs = new ZipOutputStream(File.Create(file)))
            {
                foreach (KeyValuePair<string, byte[]> e in entries)
                {
                    zs.PutNextEntry(new ZipEntry(e.Key));
                    zs.Write(e.Value, 0, e.Value.Length);
                }
            }
        }

        static byte[] Png(int w, int h, Color c)
        {
            using (Bitmap bmp = new Bitmap(w, h))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(c);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>An .ssf: skin.ini with its sections, and its two pictures when asked.</summary>
        static string Ssf(string dir, string name, bool pictures)
        {
            // The same skin.ini as the conversion tests, but the pictures are solid colours.
            string ini = "[General]\nskin_id=1\nskin_name=" + name + "\nskin_info=test\n" +
                "[Display]\npinyin_color=0xFF\nzhongwen_color=0x102030\nzhongwen_first_color=0xA0B0C0\nfont_size=20\n" +
                "[Scheme_H1]\npic=hbar.png\nlayout_horizontal=1,20,20\nlayout_vertical=1,20,10\n[Scheme_H2]\npinyin_pic=\n" +
                "[Scheme_V1]\npic=vback.png\nlayout_horizontal=1,10,10\nlayout_vertical=1,10,10\n" +
                "[Scheme_V2]\nzhongwen_pic=\n[StatusBar]\npic=status.png\n";
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]> { { "skin.ini", System.Text.Encoding.UTF8.GetBytes(ini) } };
            if (pictures)
            {
                entries.Add("hbar.png", Png(220, 60, Color.Blue));
                entries.Add("vback.png", Png(100, 80, Color.Lime));
            }
            string file = Path.Combine(dir, name + ".ssf");
            Zip(file, entries);
            return file;
        }

        /// <summary>
        /// GridItem's conversion of an imported .bps or .ssf, giving the path that the import
        /// opens. GridItem appends folder names to the base folder, which ends in a separator in
        /// the tool's own domain but not in the test runner's, so it runs in a domain like the
        /// tool's. A tool given in its place is started instead of the converter.
        /// </summary>
        public class Importer : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the tool's domain; only the two path strings cross back.
            /// </summary>
            public string Convert(string file, string tool)
            {
                GridItem item = new GridItem();
                if (tool != null)
                {
                    // The field is chosen by extension: .bps files go to the bps converter,
                    // anything else to S2B.
                    string field = file.EndsWith(".bps") ? "GRID_BPS2BDT_EXE_DIR" : "GRID_SSF2BDT_EXE_DIR";
                    typeof(GridItem).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(item, tool);
                }
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // The converter's result is appended straight after the folder name and given the
                // .bdt extension; for mybps.bps the expected path is Base/bdt/mybps.bdt.
                return file.EndsWith(".bps")
                    ? dir + "bdt" + Path.ChangeExtension(item.PC2Phone(file), ".bdt")
                    : dir + "ssf2bdt" + Path.ChangeExtension(item.Sougou2Phone(file), ".bdt");
            }
        }

        static string Convert(string file, string tool = null)
        {
            // The trailing separator makes BaseDirectory in the new domain end in one.
            AppDomain domain = AppDomain.CreateDomain("tool", null, new AppDomainSetup { ApplicationBase = Base + Path.DirectorySeparatorChar });
            try
            {
                Importer importer = (Importer)domain.CreateInstanceAndUnwrap(typeof(Importer).Assembly.FullName, typeof(Importer).FullName);
                return importer.Convert(file, tool);
            }
            finally
            {
                // Unloaded even when the conversion throws, so every call starts in a fresh
                // domain.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// The caller owns the returned form and disposes it.
        /// </summary>
        static MainForm ShownForm()
        {
            // What Program.Main does before the form, under the test runner.
            KeyboardTests.LoadSchema();
            MainForm form = new MainForm();
            form.Show();
            // DoEvents lets the shown form handle its queued messages before the test touches it.
            Application.DoEvents();
            return form;
        }

        // ---- the jobs ----

        [Fact]
        public void SelectTabShowsTheBundledThemeAndTheImportTile()
        {
            SelectTab tab = new SelectTab(new MainForm());

            GridItem[] tiles = All<GridItem>(tab).ToArray();
            // The classic folder name has seven characters, so its tile shows the first four plus
            // ..; the import tile comes last.
            Assert.Equal(new[] { "clas..", GridItem.GRID_LOCAL_TEXT }, tiles.Select(TileName).ToArray());
            PictureBox pic = All<PictureBox>(tiles[0]).Single();
            Assert.Equal(new Size(140, 126), pic.Image.Size);
            // res/skin/classic must hold css.ini once the tab is built.
            Assert.True(File.Exists(Path.Combine(Base, "res", "skin", "classic", "css.ini")));
        }

        [Fact]
        public void ClickingAThemeTileOpensItInTheBeautifyTab()
        {
            using (MainForm form = ShownForm())
            {
                GridItem tile = All<GridItem>(form.selectTab).First();
                PictureBox pic = All<PictureBox>(tile).Single();
                // OnClick is protected, so it is invoked by reflection to raise the picture's
                // Click without a mouse.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pic, new object[] { EventArgs.Empty });

                // The form swaps tabs: beautify is attached and select is detached.
                Assert.NotNull(form.beautifyTab.Parent);
                Assert.Null(form.selectTab.Parent);
                Assert.Equal(Path.Combine(Base, "res", "skin", "classic"), form.beautifyTab.SkinDir);
                Assert.Equal(ClassicBar, form.beautifyTab.Proxy.ThemeLoader.BAR.B_BACK_NM);
            }
        }

        [Fact]
        public void ImportingAZipUnpacksItBacksItUpAndOpensIt()
        {
            string zip = Path.Combine(TempDir(), "mine.zip");
            // classic.bdt is a zip, so a copy of it serves as the imported file.
            File.Copy(Classic, zip);
            Directory.CreateDirectory(Project);
            File.WriteAllText(Path.Combine(Project, "old.txt"), "from the theme before");

            using (MainForm form = ShownForm())
            {
                // What the import tile and the link do with the file chosen in their dialog.
                BiUtil.DeleteFolder(Project);
                BackEdit.ExtractZip(zip, Project);
                BiUtil.BackUp(zip, Backup);
                form.beautifyTab.SkinDir = Project;
                form.beautifyTab.Proxy.Main.InitBoard();
                form.ShowBeautifyTab();

                // The folder was cleared before extracting, so the earlier theme's old.txt is
                // gone.
                Assert.False(File.Exists(Path.Combine(Project, "old.txt")));
                // Every entry lands as a top-level file of the project, with nothing else there.
                Assert.Equal(Entries(zip), Directory.GetFiles(Project).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                // The backup is a byte-for-byte copy of the imported zip.
                Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Backup));
                Assert.Equal(ClassicBar, form.beautifyTab.Proxy.ThemeLoader.BAR.B_BACK_NM);
            }
        }

        [Fact]
        public void ImportingABpsRunsAutoAndGivesABdt()
        {
            string bps = Path.Combine(TempDir(), "mybps.bps");
            File.Copy(Classic, bps);

            // No tool is given, so the bundled bps converter runs.
            string bdt = Convert(bps);

            Assert.Equal(Path.Combine(Base, "bdt", "mybps.bdt"), bdt);
            // The bdt holds the same entries as the bps it came from.
            Assert.Equal(Entries(bps), Entries(bdt));
        }

        [Fact]
        public void ImportingAnSsfRunsS2BAndGivesABdt()
        {
            string ssf = Ssf(TempDir(), "mysogou", true);

            string bdt = Convert(ssf);

            Assert.Equal(Path.Combine(Base, "ssf2bdt", "mysogou.bdt"), bdt);
            // Assert.Subset takes the superset first: all four names must be in the bdt, which may
            // hold more.
            Assert.Subset(new HashSet<string>(Entries(bdt)), new HashSet<string> { "css.ini", "Info.txt", "back.png", "bar.png" });
        }

        [Fact]
        public void AFileThatFailsToConvertGivesNoBdt()
        {
            string dir = TempDir();
            string bps = Path.Combine(dir, "broken.bps");
            File.WriteAllText(bps, "not a zip");
            // A result of an earlier conversion of the same name does not count.
            File.Copy(Classic, Path.Combine(Base, "bdt", "broken.bdt"), true);
            // Without pictures, S2B cannot convert this skin.
            string ssf = Ssf(dir, "nopics", false);

            // Both conversions fail, and the stale broken.bdt copied in above must not exist at
            // the returned path afterwards.
            Assert.False(File.Exists(Convert(bps)));
            Assert.False(File.Exists(Convert(ssf)));
        }

        [Fact]
        public void AConverterThatPrintsMoreThanAPipeHoldsStillFinishes()
        {
            string dir = TempDir();
            string tool = Path.Combine(dir, "loud");
            // It prints far more than a pipe holds on both streams, and is ended after 20 seconds
            // if nobody reads them.
            File.WriteAllText(tool, "#!/bin/sh\nexec timeout 20 sh -c 'seq 100000; seq 100000 >&2'\n");
            // The script needs the execute bit, a POSIX shell and timeout.
            Process.Start("chmod", "+x " + tool).WaitForExit();
            string bps = Path.Combine(dir, "loud.bps");
            File.Copy(Classic, bps);

            // Both import kinds start the tool in place of their converter.
            foreach (string file in new[] { bps, Ssf(dir, "loud", true) })
            {
                Stopwatch sw = Stopwatch.StartNew();
                Convert(file, tool);
                // Ten seconds is well under the script's 20-second limit, so passing needs both
                // streams to be read while the tool runs.
                Assert.True(sw.ElapsedMilliseconds < 10000);
            }
        }

        // ---- the rules they rest on ----

        [Fact]
        public void TileNameIsCutToFourCharactersFromSixOn()
        {
            string root = TempDir();
            string five = Path.Combine(root, "abcde");
            string six = Path.Combine(root, "abcdef");
            Directory.CreateDirectory(five);
            Directory.CreateDirectory(six);
            // With GRID_IMG_NAME present, the tile shows that picture.
            File.WriteAllBytes(Path.Combine(five, GridItem.GRID_IMG_NAME), Png(14, 12, Color.Red));
            // Without demo1.png the tile shows bar.png.
            File.WriteAllBytes(Path.Combine(six, GridItem.GRID_IMG_STDBY_NAME), Png(30, 6, Color.Blue));
            MainForm form = new MainForm();

            // Five characters stay whole; six become the first four plus ..
            Assert.Equal("abcde", TileName(new GridItem(five, form)));
            GridItem cut = new GridItem(six, form);
            Assert.Equal("abcd..", TileName(cut));
            // The standby picture keeps its own 30x6 size in the tile.
            Assert.Equal(new Size(30, 6), All<PictureBox>(cut).Single().Image.Size);
            // A folder that does not exist gives the import tile's text.
            Assert.Equal(GridItem.GRID_LOCAL_TEXT, TileName(new GridItem(Path.Combine(root, "nopicture"), form)));
        }

        [Fact]
        public void RemoveTransBorderKeepsTheLastOpaqueRowAndColumn()
        {
            using (Bitmap bmp = new Bitmap(10, 10))
            {
                // Red at columns 2-4 and rows 6-7; the result counts both edges, so it is 3 wide
                // and 2 high.
                for (int x = 2; x < 5; x++)
                {
                    bmp.SetPixel(x, 6, Color.Red);
                    bmp.SetPixel(x, 7, Color.Red);
                }
                Assert.Equal(new Size(3, 2), PicUtil.RemoveTransBorder(bmp).Size);
            }
        }

        [Fact]
        public void MeasureStopsAtTheFirstColumnNotWhiteInTheBottomRow()
        {
            using (Bitmap bmp = new Bitmap(20, 5))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The bottom row is white in columns 0-14 and black from column 15, so Measure
                // gives 15.
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 15, 0, 5, 5);
                Assert.Equal(15, PicUtil.Measure(bmp));
            }
        }

        [Fact]
        public void BackUpReplacesTheBackupAndMakesItsFolder()
        {
            string dir = TempDir();
            string src = Path.Combine(dir, "a.zip");
            string dest = Path.Combine(dir, "work", "backup", "backup.zip");
            File.WriteAllText(src, "first");
            // The work/backup folders do not exist yet; the second call overwrites the first
            // backup.
            BiUtil.BackUp(src, dest);
            File.WriteAllText(src, "second");
            BiUtil.BackUp(src, dest);

            Assert.Equal("second", File.ReadAllText(dest));
            BiUtil.DeleteFolder(Path.Combine(dir, "work"));
            Assert.False(Directory.Exists(Path.Combine(dir, "work")));
            // Deleting a folder that is already gone must not throw.
            BiUtil.DeleteFolder(Path.Combine(dir, "work"));
        }

        [Fact]
        public void FileManagerListsTheBdtFilesOfAFolderByName()
        {
            string dir = TempDir();
            // c.txt and d.bdt.bak do not end in .bdt and are left out; the two bdt files are
            // written out of order yet come back sorted by name.
            foreach (string name in new[] { "b.bdt", "a.bdt", "c.txt", "d.bdt.bak" })
            {
                File.WriteAllText(Path.Combine(dir, name), "");
            }

            Assert.Equal(new[] { "a.bdt", "b.bdt" }, new FileManager().getFile(dir, ".bdt").Select(f => f.Name).ToArray());
        }
    }
}
