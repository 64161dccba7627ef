/*
 * xUnit tests that drive BeautifyTab through its pages on theme folders built in the temp
 * directory. Each test builds a folder with MakeTheme and opens it in a shown form with Open. It
 * then clicks, types and raises mouse events as a user would, and checks both the ThemeLoader
 * values and the pixels the keyboard paints. Messages closes modal boxes from a timer, so code
 * that blocks on them can run. Dispose removes the form, puts back the Hide setting and deletes
 * every folder made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BiThemeTool.Properties;
using Xunit;

namespace BiThemeTool.Tests
{
    /// <summary>
    /// The Beautify tab's jobs, driven through its pages as a user does, on themes made here.
    /// </summary>
    public class BeautifyTabTests : IDisposable
    {
        /// <summary>
        /// The colours MakeTheme writes for the bar and the panel; tests compare them with what
        /// ThemeLoader reads and with the painted pixels.
        /// </summary>
        static readonly Color BarColor = Color.FromArgb(255, 200, 0, 0);
        static readonly Color PanelColor = Color.FromArgb(255, 0, 160, 0);
        private Form _form;
        /// <summary>
        /// Read when the test class is created, because tests change and save this persisted
        /// setting; Dispose writes it back.
        /// </summary>
        private readonly bool _hide = Settings.Default.Hide;
        /// <summary>
        /// Every folder MakeTheme creates, deleted with its contents in Dispose.
        /// </summary>
        private readonly List<string> _dirs = new List<string>();

        public void Dispose()
        {
            if (_form != null)
            {
                _form.Dispose();
            }
            Settings.Default.Hide = _hide;
            Settings.Default.Save();
            _dirs.ForEach(d => Directory.Delete(d, true));
        }

        /// <summary>
        /// A theme folder as S2B writes it: css.ini, Info.txt and, if asked, bar.png and back.png.
        /// </summary>
        private string MakeTheme(bool pictures)
        {
            // A random name keeps each test's folder apart from the others.
            string dir = Path.Combine(Path.GetTempPath(), "beautify_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            _dirs.Add(dir);
            // Only the picture variant gets SCALE lines and a bar PADDING, to go with the bar.png
            // and back.png written below.
            string css = "[PANEL]\r\nBACK_NM=" + PanelColor.ToHexColor() + "\r\n" + (pictures ? "SCALE=1\r\n" : "")
                + "[CAND]\r\nBACK_NM=FFFFFF\r\nFONT_NM=000000\r\n[LIST]\r\nBACK_NM=FFFFFF\r\nFONT_NM=000000\r\n"
                + "[INPUT]\r\nBACK_NM=FFFFFF\r\nFONT_NM=000000\r\n[KEY]\r\nBACK_NM=FF3050A0\r\nFONT_NM=FFFFFF\r\n"
                + "[MORE]\r\nFONT_NM=000000\r\n[BAR]\r\nBACK_TT=" + BarColor.ToHexColor() + "\r\n"
                + (pictures ? "SCALE=9\r\nPADDING=0,0,0,0\r\n" : "") + "[LINE]\r\nFONT_NM=808080\r\n[SWITCH]\r\nTYPE=0\r\n";
            File.WriteAllText(Path.Combine(dir, "css.ini"), css);
            File.WriteAllText(Path.Combine(dir, "Info.txt"), "Name=t\r\nAuthor=a\r\nDescription=d\r\nMinImeCode=1\r\n");
            if (pictures)
            {
                // The 240 by 40 bar size is checked again after a save and reload in
                // ColoursPicturesAndModesRoundTripThroughCssIni.
                KeyboardTests.Solid(240, 40, Color.Orange).Save(Path.Combine(dir, "bar.png"), ImageFormat.Png);
                KeyboardTests.Solid(60, 40, Color.Teal).Save(Path.Combine(dir, "back.png"), ImageFormat.Png);
            }
            return dir;
        }

        private BeautifyTab Open(string dir)
        {
            KeyboardTests.LoadSchema();
            // The padding fields start shown.
            Settings.Default.Hide = false;
            _form = new Form { ClientSize = new Size(960, 580) };
            BeautifyTab tab = new BeautifyTab();
            _form.Controls.Add(tab);
            // The form is shown before LoadTheme, so pages built while loading are laid out on a
            // visible window; DoEvents then lets the queued layout and paint messages run.
            _form.Show();
            tab.LoadTheme(dir);
            Application.DoEvents();
            return tab;
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches nested controls by Name; indexing the result throws when nothing matches,
            // which stops the test at the lookup.
            return (T)root.Controls.Find(name, true)[0];
        }

        private static T Find<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                // Depth first in control order: a control that is itself a T is returned before
                // its children are searched.
                T found = c as T ?? Find<T>(c);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Raises a control's event as Windows Forms does, through its protected On... method.
        /// </summary>
        private static void Raise(Control c, string onMethod, EventArgs e)
        {
            // GetMethod with the exact argument type picks the overload, so a MouseEventArgs
            // reaches OnMouseDown(MouseEventArgs); NonPublic finds the protected methods,
            // including ones that are inherited.
            c.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(c, new object[] { e });
        }

        private static MouseEventArgs At(Point p)
        {
            // A single left click with no wheel movement.
            return new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
        }

        /// <summary>
        /// Runs act and closes every modal box it opens, returning their texts.
        /// </summary>
        private static List<string> Messages(Action act)
        {
            List<string> seen = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and it keeps ticking inside the
            // message loop of a modal box, so it can close boxes while act is blocked on them.
            using (Timer timer = new Timer { Interval = 30 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // A form with a private msgbox_text field reports that text; any other
                        // modal form reports its title.
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                        // Closing ends the modal loop, so act carries on from where it was
                        // blocked.
                        f.Close();
                    }
                };
                timer.Start();
                act();
            }
            return seen;
        }

        /// <summary>
        /// Types into a box that has the focus, as the padding fields only take typed text.
        /// </summary>
        private static void Type(TextBox box, string text)
        {
            box.Focus();
            Application.DoEvents();
            // The focus only lands on a box whose form is shown, after pending messages have run;
            // this assert stops the test before any untyped text is checked.
            Assert.True(box.Focused);
            box.Text = text;
        }

        private static BiKeyBoardCantainer Keyboard(BeautifyTab tab)
        {
            return Find<BiKeyboardControl>(tab).BiKeyBoardCantainer;
        }

        /// <summary>
        /// c as it paints itself.
        /// </summary>
        private static Bitmap Shot(Control c)
        {
            // DrawToBitmap asks the control to paint into the bitmap; callers dispose it.
            Bitmap b = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
            return b;
        }

        /// <summary>
        /// How many pixels of c, as it paints itself, are within a few steps of the colour.
        /// </summary>
        private static int Count(Control c, Color color)
        {
            using (Bitmap b = Shot(c))
            {
                int n = 0;
                for (int y = 0; y < b.Height; y++)
                    for (int x = 0; x < b.Width; x++)
                    {
                        Color p = b.GetPixel(x, y);
                        // Each channel may differ by at most 7: for Color.Orange (255, 165, 0), a
                        // pixel of (250, 170, 3) counts and one of (240, 165, 0) does not.
                        if (Math.Abs(p.R - color.R) < 8 && Math.Abs(p.G - color.G) < 8 && Math.Abs(p.B - color.B) < 8)
                            n++;
                    }
                return n;
            }
        }

        /// <summary>
        /// Clicks 确定 with the tab's window disabled, as it is under the modal dialog.
        /// </summary>
        private void Submit(Form dialog)
        {
            // Show gives the dialog a window before its button is clicked; the tab's form is
            // re-enabled afterwards, so later steps can type into it.
            dialog.Show();
            _form.Enabled = false;
            Find<Button>(dialog, "Submit").PerformClick();
            _form.Enabled = true;
        }

        [Fact]
        public void OpeningAThemeShowsItsBarPanelAndKeyColours()
        {
            BeautifyTab tab = Open(MakeTheme(false));
            ThemeLoader theme = tab.Proxy.ThemeLoader;
            // The tab serves as the proxy's main view itself.
            Assert.Same(tab, tab.Proxy.Main);
            Assert.Equal(BarColor.ToArgb(), theme.BAR.B_BACK_NM.ToArgb());
            Assert.Equal(PanelColor.ToArgb(), theme.PANEL.P_BACK_NM.ToArgb());
            Assert.True(Count(Keyboard(tab).BarPan, BarColor) > 1000);
            Assert.True(Count(Keyboard(tab).KeyPan, PanelColor) > 1000);
            // At least one key label must paint more than 1000 pixels in the theme's key colour.
            Assert.True(Keyboard(tab).KeyPan.Controls.OfType<BiKeyLable>().Max(k => Count(k, theme.K_BACK_NM)) > 1000);
            // The bar page, made while the tab is shown, has its palette below the picture chooser.
            BiCustomBoxControl box = Find<BiCustomBoxControl>(tab);
            Assert.True(box.biColorBoxControl.Top >= box.tabControl1.Bottom);
        }

        [Fact]
        public void BarPictureIsCroppedPaddedHiddenAndFaded()
        {
            BeautifyTab tab = Open(MakeTheme(false));
            BarPics barPics = Find<BarPics>(tab);
            // A 400 by 100 picture, so the cropped width can be checked against the source width
            // below.
            BarPicsSelectControl dialog = new BarPicsSelectControl(barPics, KeyboardTests.Solid(400, 100, Color.Orange));
            dialog.Show();
            // Drag the crop's right edge 100 pixels to the left.
            ImageProcessBox crop = Find<ImageProcessBox>(dialog, "CropImg");
            Rectangle sel = crop.SelectedRectangle;
            Raise(crop, "OnMouseDown", At(new Point(sel.Right, sel.Y + 5)));
            Raise(crop, "OnMouseMove", At(new Point(sel.Right - 100, sel.Y + 5)));
            Raise(crop, "OnMouseUp", At(new Point(sel.Right - 100, sel.Y + 5)));
            Assert.Equal(sel.Width - 100, crop.SelectedRectangle.Width);
            Submit(dialog);
            barPics.UpdateTrackBar();
            BiBar bar = tab.Proxy.ThemeLoader.BAR;
            Assert.True(dialog.GetFlag());
            Assert.Equal(9, bar.B_SCALE);
            // The selection is in on-screen pixels and is scaled to picture pixels: with the crop
            // box 200 wide and a 200-wide selection, dragging 100 leaves 100 × 400 / 200 = 200
            // picture pixels.
            Assert.Equal((sel.Width - 100) * 400 / crop.Width, bar.bar.Width);
            Assert.True(Count(Keyboard(tab).BarPan, Color.Orange) > 100);
            // The middle of the bar, stretched one way only, is filled too.
            BiBarPanel barPan = Keyboard(tab).BarPan;
            using (Bitmap shot = Shot(barPan))
            {
                // Samples the horizontal middle of the bar, half the bar_n height above the bottom
                // edge.
                Assert.Equal(Color.Orange.ToArgb(), shot.GetPixel(barPan.Width / 2, barPan.Height - bar.bar_n.Height / 2).ToArgb());
            }

            // PADDING fields: a typed number goes into the theme, a wrong one is refused.
            Type(Find<TextBox>(barPics, "PADDING0"), "5");
            Assert.Equal(5, bar.B_PADDING[0]);
            // A non-number brings exactly one message, and the value typed before it is kept.
            Assert.Equal(new[] { "PADDING值有错误。" }, Messages(() => Type(Find<TextBox>(barPics, "PADDING0"), "x")));
            Assert.Equal(5, bar.B_PADDING[0]);
            Type(Find<TextBox>(barPics, "PADDING0"), "5");

            // 高级属性 hides the fields and shrinks the box; the choice holds at the next start.
            BiCustomBoxControl box = Find<BiCustomBoxControl>(tab);
            int height = box.Height;
            Raise(Find<Label>(barPics, "Advancedlabel"), "OnClick", EventArgs.Empty);
            // Reload reads the stored settings back, showing that the click saved Hide.
            Settings.Default.Reload();
            Assert.True(Settings.Default.Hide);
            Assert.False(Find<Panel>(barPics, "PaddingPanel").Enabled);
            Assert.True(box.Height < height);
            // A newly built page reads the saved setting, so its padding panel also starts
            // disabled.
            Assert.False(Find<Panel>(new BarPics(tab.Proxy), "PaddingPanel").Enabled);
            Raise(Find<Label>(barPics, "Advancedlabel"), "OnClick", EventArgs.Empty);
            Assert.False(Settings.Default.Hide);
            Assert.Equal(height, box.Height);

            // The opacity slider fades the picture from the untouched crop.
            Control slider = Find<Control>(barPics, "AlphaTrackBar");
            Assert.True(slider.Enabled);
            ((XComponent.SliderBar.MACTrackBar)slider).Value = 5;
            Raise(slider, "OnMouseUp", At(Point.Empty));
            // Step 5 of 10 is half of 255, so alpha lands between 126 and 128; the test checks
            // alpha only.
            Assert.InRange(((Bitmap)tab.Proxy.ThemeLoader.BAR.bar).GetPixel(1, bar.bar.Height - 2).A, 126, 128);
        }

        [Fact]
        public void BarColourAndTransparencyComeFromThePalette()
        {
            BeautifyTab tab = Open(MakeTheme(true));
            BiColorBoxControl palette = Find<BiColorBoxControl>(Find<TabPage>(tab, "barPage"));
            // The click lands 5 pixels inside cell 13 of the palette, so it hits that cell and not
            // its border.
            ColorLabel cell = palette.arrKeys[13];
            Raise(palette, "OnMouseClick", At(new Point(cell.Bounds.X + 5, cell.Bounds.Y + 5)));
            BiBar bar = tab.Proxy.ThemeLoader.BAR;
            // Choosing a colour removes the bar picture, and the colour is stored fully opaque.
            Assert.Null(bar.bar);
            Assert.Equal(Color.FromArgb(255, cell.Color).ToArgb(), bar.B_BACK_NM.ToArgb());
            Assert.True(Count(Keyboard(tab).BarPan, cell.Color) > 100);

            TrackBar alpha = Find<TrackBar>(palette, "trackBar1");
            alpha.Value = 5;
            Raise(alpha, "OnMouseUp", At(Point.Empty));
            // Step 5 gives 255 × 5 / 10 = 127.5, stored as 128, while the colour channels are
            // kept.
            Assert.Equal(128, tab.Proxy.ThemeLoader.BAR.B_BACK_NM.A);
            Assert.Equal(cell.Color.B, tab.Proxy.ThemeLoader.BAR.B_BACK_NM.B);
        }

        [Fact]
        public void PanelPictureTakesEachScaleMode()
        {
            BeautifyTab tab = Open(MakeTheme(false));
            PanelPics panelPics = Find<PanelPics>(tab);
            string[] modes = { "填充", "居中", "拉伸", "左上角绘制", "平铺", "九宫拉伸" };
            // The scale numbers expected for the modes, in the same order as the names.
            int[] numbers = { 1, 5, 4, 0, 3, 9 };
            for (int i = 0; i < modes.Length; i++)
            {
                PanelPicsSelectControl dialog = new PanelPicsSelectControl(panelPics, KeyboardTests.Solid(300, 200, Color.Teal));
                dialog.Show();
                Find<ComboBox>(dialog, "Scheme_Cb").SelectedItem = modes[i];
                Submit(dialog);
                BiPanel panel = tab.Proxy.ThemeLoader.PANEL;
                Assert.Equal(numbers[i], panel.P_SCALE);
                // The cut picture is smaller than the 300 by 200 source.
                Assert.True(panel.back.Width < 300 && panel.back.Height < 200);
                // Only nine-patch mode (9) sets an inner rectangle of non-zero width.
                Assert.Equal(numbers[i] == 9, panel.P_INNER_RECT.Width > 0);
                Assert.True(Count(Keyboard(tab).KeyPan, Color.Teal) > 100, modes[i]);
                if (numbers[i] == 9)
                {
                    // The top and right edges of the nine-patch are stretched over the panel.
                    BiKeyboardPanel keyPan = Keyboard(tab).KeyPan;
                    Rectangle inner = panel.P_INNER_RECT;
                    using (Bitmap shot = Shot(keyPan))
                    {
                        // These points fall in the top margin and in the right margin of the
                        // nine-patch, outside the inner rectangle.
                        Assert.Equal(Color.Teal.ToArgb(), shot.GetPixel(keyPan.Width * 3 / 4, inner.Y / 2).ToArgb());
                        Assert.Equal(Color.Teal.ToArgb(), shot.GetPixel(keyPan.Width - (panel.back.Width - inner.Right) / 2, keyPan.Height * 3 / 4).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void PanelColourAndTransparencyComeFromThePalette()
        {
            BeautifyTab tab = Open(MakeTheme(true));
            BiColorBoxControl palette = Find<BiColorBoxControl>(Find<TabPage>(tab, "panelPage"));
            // The opacity slider stays disabled while the panel has a picture, and becomes enabled
            // once a plain colour has been chosen.
            Assert.False(Find<TrackBar>(palette, "trackBar1").Enabled);
            ColorLabel cell = palette.arrKeys[5];
            Raise(palette, "OnMouseClick", At(new Point(cell.Bounds.X + 5, cell.Bounds.Y + 5)));
            BiPanel panel = tab.Proxy.ThemeLoader.PANEL;
            Assert.Null(panel.back);
            Assert.Equal(Color.FromArgb(255, cell.Color).ToArgb(), panel.P_BACK_NM.ToArgb());
            Assert.True(Count(Keyboard(tab).KeyPan, cell.Color) > 100);

            TrackBar alpha = Find<TrackBar>(palette, "trackBar1");
            Assert.True(alpha.Enabled);
            alpha.Value = 3;
            Raise(alpha, "OnMouseUp", At(Point.Empty));
            Assert.Equal(77, tab.Proxy.ThemeLoader.PANEL.P_BACK_NM.A);
        }

        [Fact]
        public void PaddingMustBeNumbersInsideThePicture()
        {
            BeautifyTab tab = Open(MakeTheme(false));
            BarPics barPics = Find<BarPics>(tab);
            // A 100 by 40 bar with nine-patch scaling and zero padding is added directly, so the
            // padding limits below are measured against it.
            BiBar bar = new BiBar(tab.SkinDir) { bar = KeyboardTests.Solid(100, 40, Color.Orange), B_SCALE = 9, B_PADDING = new int[4] };
            barPics.Add(bar);
            // (field, text) typed in turn; the last text is wrong and leaves the theme's padding as it was.
            string[][] bad = {
                new[] { "0", "a" }, new[] { "0", "-1" }, new[] { "0", "60", "2", "50" },
                new[] { "3", "41" }, new[] { "1", "26", "3", "15" } };
            // Fields 0 and 2 are checked against the width of 100 (60 and then 50 make 110, which
            // fails), and fields 1 and 3 against the height of 40 (41 alone, or 26 and then 15,
            // fails).
            foreach (string[] steps in bad)
            {
                List<string> shown = Messages(() =>
                {
                    int[] before = null;
                    for (int i = 0; i < steps.Length; i += 2)
                    {
                        // The padding is copied before each step, so the check after the loop
                        // compares the result with the state just before the last, wrong text.
                        before = (int[])tab.Proxy.ThemeLoader.BAR.B_PADDING.Clone();
                        Type(Find<TextBox>(barPics, "PADDING" + steps[i]), steps[i + 1]);
                    }
                    Assert.Equal(before, tab.Proxy.ThemeLoader.BAR.B_PADDING);
                    for (int i = 3; i >= 0; i--)
                        Type(Find<TextBox>(barPics, "PADDING" + i), "0");
                });
                Assert.Equal(new[] { "PADDING值有错误。" }, shown);
            }
            List<string> none = Messages(() =>
            {
                Type(Find<TextBox>(barPics, "PADDING0"), "10");
                Type(Find<TextBox>(barPics, "PADDING1"), "20");
                // An empty field is taken as 0 and brings no message.
                Type(Find<TextBox>(barPics, "PADDING2"), "");
                Type(Find<TextBox>(barPics, "PADDING3"), "15");
            });
            Assert.Empty(none);
            Assert.Equal(new[] { 10, 20, 0, 15 }, tab.Proxy.ThemeLoader.BAR.B_PADDING);
        }

        [Fact]
        public void ScaleModeNamesGiveTheNumbersTheKeyboardDraws()
        {
            // GetSchemeNum works without a page; an unknown name gives 9 for the bar and 1 for the
            // panel.
            using (BarPicsSelectControl bar = new BarPicsSelectControl(null, KeyboardTests.Solid(40, 20, Color.Red)))
            {
                Assert.Equal(9, bar.GetSchemeNum("拉伸"));
                Assert.Equal(3, bar.GetSchemeNum("平铺"));
                Assert.Equal(9, bar.GetSchemeNum("?"));
            }
            using (PanelPicsSelectControl panel = new PanelPicsSelectControl(null, KeyboardTests.Solid(40, 20, Color.Red)))
            {
                Assert.Equal(new[] { 1, 5, 4, 0, 3, 9, 1 },
                    new[] { "填充", "居中", "拉伸", "左上角绘制", "平铺", "九宫拉伸", "?" }.Select(panel.GetSchemeNum));
            }
        }

        [Fact]
        public void OpacityStepsRoundTripAndFadeByTenths()
        {
            for (int step = 0; step <= 10; step++)
            {
                // Every step from 0 to 10 maps to an alpha and back unchanged; the faded pixel may
                // be 1 off 255 × step / 10.
                Assert.Equal(step, AlphaTrackBar.GetTrackBarValue(AlphaTrackBar.GetAlphaValue(step)));
                Assert.InRange(BarPics.ChangeOpacity(KeyboardTests.Solid(4, 4, Color.Red), step / 10f).GetPixel(1, 1).A, 255 * step / 10 - 1, 255 * step / 10 + 1);
            }
            // Out-of-range inputs are clamped: a negative step gives alpha 255, and alpha 300
            // gives step 10.
            Assert.Equal(255, AlphaTrackBar.GetAlphaValue(-1));
            Assert.Equal(10, AlphaTrackBar.GetTrackBarValue(300));
        }

        [Fact]
        public void ColoursPicturesAndModesRoundTripThroughCssIni()
        {
            string dir = MakeTheme(true);
            ThemeLoader theme = new ThemeLoader(dir);
            theme.Load();
            Assert.Equal(Color.White.ToArgb(), theme.C_BACK_NM.ToArgb());
            theme.BAR.B_BACK_NM = Color.FromArgb(0x80, 1, 2, 3);
            theme.BAR.B_PADDING = new[] { 1, 2, 3, 4 };
            theme.PANEL.P_BACK_NM = Color.FromArgb(0, 10, 20, 30);
            theme.PANEL.P_SCALE = 9;
            theme.PANEL.P_INNER_RECT = new Rectangle(5, 6, 7, 8);
            theme.K_BACK_HL = Color.FromArgb(0x7F, 0xAB, 0xCD, 0xEF);
            theme.Save();
            // BAR's BACK_TT is written as eight hex digits with the alpha first.
            Assert.Contains("BACK_TT=80010203", File.ReadAllText(Path.Combine(dir, "css.ini"), Encoding.UTF8));

            ThemeLoader again = new ThemeLoader(dir);
            again.Load();
            Assert.Equal(0x80010203, (uint)again.BAR.B_BACK_NM.ToArgb());
            Assert.Equal(new[] { 1, 2, 3, 4 }, again.BAR.B_PADDING);
            Assert.Equal(9, again.BAR.B_SCALE);
            Assert.Equal(new Size(240, 40), again.BAR.bar.Size);
            // An alpha of 0 survives the round trip; it is not treated as opaque.
            Assert.Equal(0x000A141E, again.PANEL.P_BACK_NM.ToArgb());
            Assert.Equal(9, again.PANEL.P_SCALE);
            Assert.Equal(new Rectangle(5, 6, 7, 8), again.PANEL.P_INNER_RECT);
            Assert.Equal(theme.K_BACK_HL.ToArgb(), again.K_BACK_HL.ToArgb());
            Assert.Equal(Color.White.ToArgb(), again.C_BACK_NM.ToArgb());
            // Saving a theme also writes demo.png into its folder.
            Assert.True(File.Exists(Path.Combine(dir, "demo.png")));

            // Without pictures the files go and only the colours stay.
            again.BAR.bar = null;
            again.PANEL.back = null;
            again.Save();
            // With the pictures cleared, saving deletes bar.png and back.png and leaves no PADDING
            // line in css.ini.
            Assert.False(File.Exists(Path.Combine(dir, "bar.png")) || File.Exists(Path.Combine(dir, "back.png")));
            Assert.DoesNotContain("PADDING", File.ReadAllText(Path.Combine(dir, "css.ini")));
        }
    }
}
