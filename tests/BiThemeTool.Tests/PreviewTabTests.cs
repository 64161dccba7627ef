/*
 * Tests the preview tab, theme export and the install-to-phone form, reaching the form's private
 * fields and handlers through reflection. MyAdb.exe from the test output is given a temporary
 * folder through MYADB_PHONES. Each subfolder there is a phone whose getprop.txt answers property
 * queries, whose sdcard/MyThemes receives pushed files and whose shell.log records shell commands,
 * as the assertions read them. Edit extracts the bundled classic.bdt and opens it in a MainForm's
 * BeautifyTab. The install tests export to PreviewTab.TempFile before opening the form. WaitFor
 * pumps the message loop so that the form's updates can run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace BiThemeTool.Tests
{
    /// <summary>
    /// Preview tab, export and install. The MyAdb stand-in's phones are subfolders of a temp
    /// folder named by MYADB_PHONES.
    /// </summary>
    public class PreviewTabTests : IDisposable
    {
        /// <summary>
        /// A fresh root per test instance; Dispose deletes it with everything under it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "preview_" + Path.GetRandomFileName());
        readonly string phones;

        public PreviewTabTests()
        {
            phones = Path.Combine(root, "phones");
            Directory.CreateDirectory(phones);
            // The variable is process-wide, so processes started after this point see the per-test
            // phones folder.
            Environment.SetEnvironmentVariable("MYADB_PHONES", phones);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MYADB_PHONES", null);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The folder name acts as the phone's serial.
        /// </summary>
        string AddPhone(string serial, string props)
        {
            string dir = Path.Combine(phones, serial);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "getprop.txt"), props);
            return dir;
        }

        static object Field(object o, string name)
        {
            // Throws a NullReferenceException when no private instance field has that name.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Call(object o, string name)
        {
            // Invokes a private event handler with a null sender and empty arguments, as a click
            // would.
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The form as its constructor with the main form makes it, with the bridge taken from the
        /// test output (Application.StartupPath is the test host's folder here).
        /// </summary>
        static Install2PhoneForm NewForm(bool connect)
        {
            Install2PhoneForm form = new Install2PhoneForm();
            form.GetType().GetField("ExeFilePATH", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res", "MyAdb.exe"));
            form.GetType().GetField("content", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new MainForm());
            if (connect)
            {
                // Only the connecting forms are shown and initialised, which starts the phone
                // search.
                form.Show();
                form.Init();
            }
            return form;
        }

        static bool WaitFor(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Polls for at most 20 seconds, pumping messages and sleeping 20 ms between checks.
            while (!done() && sw.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The final check is returned so that the caller can assert on it.
            return done();
        }

        static string[] Pushed(string phone)
        {
            string dir = Path.Combine(phone, "sdcard", "MyThemes");
            // An empty array when nothing was pushed lets tests assert emptiness without a
            // missing-folder error.
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).ToArray() : new string[0];
        }

        /// <summary>
        /// The main form with its Beautify tab editing a copy of the bundled theme.
        /// </summary>
        MainForm Edit(out string skinDir)
        {
            skinDir = Path.Combine(root, "skin");
            BackEdit.ExtractZip(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res", "skin", "classic.bdt"), skinDir);
            // The schema must be loaded before MainForm opens the theme.
            KeyboardTests.LoadSchema();
            MainForm main = new MainForm();
            main.beautifyTab = new BeautifyTab();
            main.previewTab = new PreviewTab(main);
            main.beautifyTab.LoadTheme(skinDir);
            return main;
        }

        static string[] Entries(string bdt)
        {
            using (ZipFile zip = new ZipFile(bdt))
            {
                // Ordinal order puts upper case first, so Info.txt sorts before bar.png.
                return zip.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
        }

        [Fact]
        public void PreviewShowsTheBeautifyEdits()
        {
            string skinDir;
            MainForm main = Edit(out skinDir);
            // Without the bar picture, the bar is painted in plain red.
            main.beautifyTab.Proxy.ThemeLoader.BAR.bar = null;
            main.beautifyTab.Proxy.ThemeLoader.BAR.B_BACK_NM = Color.Red;
            main.beautifyTab.RefreshKeyboard();
            main.ShowPreviewTab();
            Bitmap shot = (Bitmap)((PictureBox)Field(main.previewTab, "Preview_Pic")).Image;
            BiKeyBoardCantainer box = (BiKeyBoardCantainer)main.beautifyTab.Controls.Find("biKeyBoardCantainer", true)[0];
            // The preview picture must match the keyboard container's size.
            Assert.Equal(box.Size, shot.Size);
            // The bar sits on top of the keys.
            Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(box.KeyPan.Left + box.KeyPan.Width / 2, box.KeyPan.Top - 5).ToArgb());
            // A key is in the picture as it paints itself, at its place on the keyboard.
            BiKeyLable key = box.KeyPan.Controls.OfType<BiKeyLable>().First();
            using (Bitmap own = new Bitmap(key.Width, key.Height))
            {
                key.DrawToBitmap(own, new Rectangle(Point.Empty, key.Size));
                int same = 0;
                for (int y = 0; y < key.Height; y++)
                    for (int x = 0; x < key.Width; x++)
                        if (own.GetPixel(x, y) == shot.GetPixel(box.KeyPan.Left + key.Left + x, box.KeyPan.Top + key.Top + y))
                            same++;
                // More than 90% of the key's pixels must match. A 65 by 68 key, for example, has
                // 4420 pixels, so at least 3979 must match.
                Assert.True(same > key.Width * key.Height * 9 / 10);
            }
        }

        [Fact]
        public void SnapshotOfAScrolledPanelDrawsTheChildrenInPlace()
        {
            using (Form form = new Form())
            {
                Panel pnl = new Panel { AutoScroll = true, Size = new Size(200, 200), BackColor = Color.White };
                pnl.Controls.Add(new Label { BackColor = Color.Blue, Location = new Point(10, 300), Size = new Size(50, 50) });
                form.Controls.Add(pnl);
                form.Show();
                // The panel is scrolled down by 150 before the snapshot is taken.
                pnl.AutoScrollPosition = new Point(0, 150);
                Bitmap map = (Bitmap)BackEdit.GetMap(pnl);
                // The label is drawn at its content position, y 300 to 350, not at its scrolled
                // place. The area at y 170 stays white.
                Assert.Equal(Color.Blue.ToArgb(), map.GetPixel(30, 320).ToArgb());
                Assert.Equal(Color.White.ToArgb(), map.GetPixel(30, 170).ToArgb());
            }
        }

        [Fact]
        public void ExportedThemeImportsAsTheSameTheme()
        {
            string skinDir;
            MainForm main = Edit(out skinDir);
            main.beautifyTab.Proxy.ThemeLoader.BAR.B_BACK_NM = Color.FromArgb(255, 200, 30, 40);
            string bdt = Path.Combine(root, "out", "mine.bdt");
            // Export must succeed and mark the proxy as exported.
            Assert.True(new PreviewTab(main).Export(bdt));
            Assert.True(main.beautifyTab.Proxy.HasExport);

            ThemeLoader edited = main.beautifyTab.Proxy.ThemeLoader;

            // Imported again as the Select tab does.
            main.beautifyTab.SkinDir = Path.Combine(root, "again");
            BackEdit.ExtractZip(bdt, main.beautifyTab.SkinDir);
            // Reloading from the new SkinDir gives a new ThemeLoader, which is compared with the
            // edited one.
            main.beautifyTab.Proxy.Main.InitBoard();
            ThemeLoader loaded = main.beautifyTab.Proxy.ThemeLoader;
            Assert.NotSame(edited, loaded);
            Assert.Equal(Color.FromArgb(255, 200, 30, 40).ToArgb(), loaded.BAR.B_BACK_NM.ToArgb());
            Assert.Equal(edited.PANEL.P_BACK_NM.ToArgb(), loaded.PANEL.P_BACK_NM.ToArgb());
            // Pictures are compared by size only.
            Assert.Equal(edited.BAR.bar.Size, loaded.BAR.bar.Size);
        }

        [Fact]
        public void ExportPackageHoldsTheThemeFilesAndItsPictures()
        {
            string skinDir;
            MainForm main = Edit(out skinDir);
            // A panel without a picture leaves no back.png behind; the tile picture is not packed.
            main.beautifyTab.Proxy.ThemeLoader.PANEL.back = null;
            string bdt = Path.Combine(root, "p.bdt");
            new PreviewTab(main).Export(bdt);
            // Entries come back in ordinal order. No back.png is packed, because the panel picture
            // was cleared above.
            Assert.Equal(new[] { "Info.txt", "bar.png", "css.ini", "demo.png" }, Entries(bdt));
            string css = File.ReadAllText(Path.Combine(skinDir, "css.ini"));
            // Export writes the css.ini sections in PANEL, BAR, SWITCH order.
            Assert.True(css.IndexOf("[PANEL]") < css.IndexOf("[BAR]") && css.IndexOf("[BAR]") < css.IndexOf("[SWITCH]"));
        }

        [Fact]
        public void InstallWithOnePhonePushesAndOpensTheTheme()
        {
            string phone = AddPhone("A100", "[ro.product.brand]: [Xiaomi]\n[ro.product.model]: [MI 6]\n");
            string skinDir;
            Assert.True(new PreviewTab(Edit(out skinDir)).Export(PreviewTab.TempFile));
            Install2PhoneForm form = NewForm(true);
            Label name = (Label)Field(form, "Txt_PhoneName");
            // The model "MI 6" shows as "MI6" because inner spaces are dropped.
            Assert.True(WaitFor(() => name.Text == "Xiaomi MI6"));
            // With only one phone, the chooser stays hidden.
            Assert.False(((ComboBox)Field(form, "comboBox")).Visible);
            form.Save2Phone();
            PictureBox btn = (PictureBox)Field(form, "Btn_Save2Phone");
            // Waits until the install button shows its success text.
            Assert.True(WaitFor(() => btn.Text == "导出成功"));
            form.Close();
            string pushed = Pushed(phone).Single();
            // The pushed name is digits followed by .bdt.
            Assert.Matches(@"^\d+\.bdt$", pushed);
            Assert.Equal(File.ReadAllBytes(PreviewTab.TempFile), File.ReadAllBytes(Path.Combine(phone, "sdcard", "MyThemes", pushed)));
            // After the push, the phone is woken with a key event and then asked to open the file.
            Assert.Equal(new[] { "input keyevent 1", "am start -a android.intent.action.VIEW -d file:///sdcard/MyThemes/" + pushed },
                File.ReadAllLines(Path.Combine(phone, "shell.log")));
        }

        [Fact]
        public void InstallWithTwoPhonesSendsToTheChosenOne()
        {
            string a = AddPhone("A100", "[ro.product.brand]: [Xiaomi]\n[ro.product.model]: [MI 6]\n");
            string b = AddPhone("B200", "[ro.product.brand]: [HUAWEI]\n[ro.product.model]: [P10]\n");
            string skinDir;
            new PreviewTab(Edit(out skinDir)).Export(PreviewTab.TempFile);
            Install2PhoneForm form = NewForm(true);
            ComboBox combo = (ComboBox)Field(form, "comboBox");
            // A second phone makes the chooser appear, listing names in serial order.
            Assert.True(WaitFor(() => combo.Visible));
            Assert.Equal(new[] { "Xiaomi MI6", "HUAWEI P10" }, combo.Items.Cast<string>());
            // Choosing the second entry must send the theme to B200 only.
            combo.SelectedIndex = 1;
            form.Save2Phone();
            PictureBox btn = (PictureBox)Field(form, "Btn_Save2Phone");
            Assert.True(WaitFor(() => btn.Text == "导出成功"));
            form.Close();
            Assert.Empty(Pushed(a));
            Assert.Single(Pushed(b));
        }

        [Fact]
        public void InstallWithNoPhoneKeepsSearchingUntilOneIsAttached()
        {
            Install2PhoneForm form = NewForm(true);
            Label name = (Label)Field(form, "Txt_PhoneName");
            Stopwatch sw = Stopwatch.StartNew();
            // Pumps messages for 1.5 seconds with no phone attached.
            while (sw.ElapsedMilliseconds < 1500)
            {
                Application.DoEvents();
            }
            // The label keeps its searching text and the install button stays disabled.
            Assert.Equal("查找中...", name.Text);
            Assert.False(((PictureBox)Field(form, "Btn_Save2Phone")).Enabled);
            AddPhone("C300", "[ro.product.brand]: [OPPO]\n[ro.product.model]: [R9]\n");
            // The search keeps running, so a phone added later is found.
            Assert.True(WaitFor(() => name.Text == "OPPO R9"));
            form.Close();
        }

        [Fact]
        public void UsbGuideStepsThroughItsPicturesAndReturns()
        {
            Install2PhoneForm form = NewForm(false);
            form.Show();
            List<Image> shown = new List<Image>();
            bool formHidden = false;
            // The guide is modal and blocks the click call. The timer's tick runs inside the
            // guide's message loop and drives it from there.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                OpenUSBDebugForm guide = Application.OpenForms.OfType<OpenUSBDebugForm>().Single();
                formHidden = !form.Visible;
                for (int i = 0; i < 4; i++)
                {
                    // Four clicks on Next: the fourth picture repeats the first, so the guide
                    // cycles through three pictures.
                    Call(guide, "Txt_Next_Click");
                    shown.Add(((PictureBox)Field(guide, "pic_container")).Image);
                }
                // This closes the guide, which lets the blocked click call return.
                Call(guide, "Btn_Next_Click");
            };
            timer.Start();
            // Returns when the modal guide closes.
            Call(form, "Txt_OpenUSB_Click");
            // The form was hidden while the guide was open and must be visible again afterwards.
            Assert.True(formHidden);
            Assert.Equal(3, shown.Distinct().Count());
            Assert.Same(shown[0], shown[3]);
            Assert.True(form.Visible);
            form.Close();
        }

        [Fact]
        public void GetpropGivesBrandAndModelWithTheirFallbacks()
        {
            AddPhone("P1", "[ro.build.product]: [sagit]\n[ro.product.manufacturer]: [Xiaomi Inc]\n[ro.product.brand]: [Xiaomi]\n[ro.product.model]: [MI 6]\n");
            AddPhone("P2", "[ro.product.manufacturer]: [samsung]\n[ro.build.product]: [j7]\n[ro.product.device]: [j7elte]\n");
            AddPhone("P3", "[ro.product.brand]: [Meizu]\n[ro.build.product]: [m2]\n");
            Install2PhoneForm form = NewForm(false);
            // Brand before manufacturer, model before build.product; inner spaces are dropped.
            Assert.Equal("Xiaomi MI6", form.GetMobileName("P1"));
            // Without a brand the manufacturer is used, and ro.product.device is preferred over
            // ro.build.product.
            Assert.Equal("samsung j7elte", form.GetMobileName("P2"));
            Assert.Equal("Meizu m2", form.GetMobileName("P3"));
            // An unknown serial answers on stderr.
            Assert.Equal("", form.GetMobileName("NONE"));
            // A key that is not in the text gives an empty string.
            Assert.Equal("", form.GetContent("[ro.product.brand]: [x]", "[ro.product.model]"));
        }

        [Fact]
        public void DevicesListingGivesTheSerials()
        {
            Install2PhoneForm form = NewForm(false);
            // With no phones the listing returns false.
            Assert.False(form.GetSerialNames());
            AddPhone("B2", "");
            AddPhone("A1", "");
            Assert.True(form.GetSerialNames());
            // The serials are expected as A1 then B2, although B2 was created first.
            Assert.Equal(new[] { "A1", "B2" }, (string[])Field(form, "serialNames"));
        }
    }
}
