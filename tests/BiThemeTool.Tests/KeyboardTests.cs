/*
 * Tests the keyboard preview control and the configuration model under it, against the schema and
 * layout files in the test output folder. The constructor runs before each test: it loads the
 * schema through LoadSchema, clears the static gen.ini store and makes a fresh temporary folder,
 * and Dispose clears the store again and deletes that folder. The keyboard tests write a small
 * theme folder, load it with ThemeLoader, hand it to the control through a BiIniOPProxy and sample
 * rendered pixels. The model tests write small ini files and check how sections and values are
 * typed, rejected, merged with gen.ini and written back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BiThemeTool.Tests
{
    /// <summary>
    /// The keyboard preview on the shipped layout data, and the configuration model under it.
    /// </summary>
    public class KeyboardTests : IDisposable
    {
        /// <summary>
        /// Folder the test assembly runs from. The XMLSchema and res folders are looked up under it
        /// rather than under Application.StartupPath.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Per-test scratch folder. It holds the theme files and ini files that the tests write,
        /// and it is deleted in Dispose.
        /// </summary>
        private readonly string _dir;

        public KeyboardTests()
        {
            LoadSchema();
            // The gen.ini store is static and kept until CleanGenConf, so clearing it here stops
            // values loaded by an earlier test from reaching this one.
            BiConfFileItem.CleanGenConf();
            // A random name keeps repeated or overlapping runs from sharing files.
            _dir = Path.Combine(Path.GetTempPath(), "keyboard_" + Path.GetRandomFileName());
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            BiConfFileItem.CleanGenConf();
            // The recursive delete also removes the pictures and subfolders that some tests
            // create.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Under the test runner Application.StartupPath is the test host's folder, not this bin
        /// folder: the schema is loaded by path, [SKIN_CH] from beside it, and BiFonts (which reads
        /// res/font under StartupPath and shows a message box when it is missing) finds the folder.
        /// </summary>
        internal static void LoadSchema()
        {
            // Directory.CreateDirectory does nothing when the folder already exists, so repeated
            // calls across tests are harmless.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "res", "font"));
            string conf = Path.Combine(Bin, "XMLSchema", "conf.ini");
            try
            {
                // If the schema load ends in an IOException, the schema read so far is kept.
                // SkinCHs is then filled below from the conf.ini beside the schema.
                BiConfMgr.IniTypeInfo(Path.Combine(Bin, "XMLSchema", "Style.xml"));
            }
            catch (IOException)
            {
                // conf.ini is read from StartupPath, after the schema.
            }
            // SkinCHs is static and shared by every test; the BiConfFileItem constructors below
            // are passed this list.
            BiConfMgr.SkinCHs = new BiIni(conf).ListMainKey["SKIN_CH"].subKeys;
        }

        /// <summary>
        /// Overwrites any earlier file of the same name and returns the full path, so tests can
        /// pass it straight on as a fileName.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The caller owns the returned bitmap; only the Graphics used to fill it is disposed here.
        /// </summary>
        internal static Bitmap Solid(int w, int h, Color c)
        {
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(c);
            }
            return b;
        }

        /// <summary>
        /// Renders the control into a bitmap of its own size, so x and y are in the control's
        /// coordinates and must lie inside its bounds for GetPixel to succeed.
        /// </summary>
        private static Color Paint(Control c, int x, int y)
        {
            using (Bitmap b = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
                return b.GetPixel(x, y);
            }
        }

        private static void AssertColor(Color expected, Color actual)
        {
            // Each channel may differ by at most 7 and the pixel must be nearly opaque. For
            // example, an expected 80,90,100 accepts 86,90,95 but rejects 88,90,100.
            Assert.True(Math.Abs(expected.R - actual.R) < 8 && Math.Abs(expected.G - actual.G) < 8
                && Math.Abs(expected.B - actual.B) < 8 && actual.A > 240, expected + " != " + actual);
        }

        private static BiKeyLable Key(BiKeyboardControl kb, string section)
        {
            // Single throws unless exactly one key's Tag names the section, so a missing or
            // duplicated section fails the lookup.
            return kb.BiKeyBoardCantainer.KeyPan.Controls.OfType<BiKeyLable>()
                .Single(k => ((BiConfCategoryItem)k.Tag).categoryName == section);
        }

        [Fact]
        public void KeyboardPaintsTheThemeOnTheShippedLayout()
        {
            Color keyBack = Color.FromArgb(255, 80, 90, 100), keyHover = Color.FromArgb(255, 32, 128, 224);
            Color white = Color.FromArgb(255, 255, 255, 255), barColor = Color.FromArgb(255, 230, 120, 0);
            Color backColor = Color.FromArgb(255, 0, 128, 128), listBack = Color.FromArgb(255, 64, 72, 80);
            // The LIST and KEY colours are written from the local colours, so the pixel checks can
            // compare against the same values.
            Write("css.ini", "[PANEL]\r\nSCALE=1\r\n[CAND]\r\nBACK_NM=FFFFFF\r\nFONT_NM=000000\r\n"
                + "[LIST]\r\nBACK_NM=" + listBack.ToHexColor() + "\r\nFONT_NM=FFFFFF\r\n"
                + "[KEY]\r\nBACK_NM=" + keyBack.ToHexColor() + "\r\nBACK_HL=" + keyHover.ToHexColor()
                + "\r\nFONT_NM=FFFFFFFF\r\nFONT_HL=FFFFFF00\r\n[BAR]\r\nSCALE=1\r\n[SWITCH]\r\nTYPE=0\r\n");
            Write("Info.txt", "Name=t\r\nAuthor=a\r\nDescription=d\r\nMinImeCode=1\r\n");
            // Both pictures are one solid colour, so any pixel sampled from them has a known
            // value.
            Solid(480, 60, barColor).Save(Path.Combine(_dir, "bar.png"), ImageFormat.Png);
            Solid(32, 32, backColor).Save(Path.Combine(_dir, "back.png"), ImageFormat.Png);
            ThemeLoader theme = new ThemeLoader(_dir);
            theme.Load();
            BiIniOPProxy proxy = new BiIniOPProxy();
            proxy.ThemeLoader = theme;

            using (Form form = new Form { ClientSize = new Size(460, 420) })
            {
                // An argument of 0 loads a layout, unlike the -1 passed in
                // NoSelectionLeavesTheKeyboardEmpty.
                BiKeyboardControl kb = new BiKeyboardControl(0) { Size = new Size(452, 410) };
                form.Controls.Add(kb);
                // The form is shown before InitKeyboard, and DoEvents lets the layout and painting
                // finish before pixels are read.
                form.Show();
                kb.InitKeyboard(proxy);
                Application.DoEvents();

                // The shipped layout is expected to list exactly these two files, in this order.
                Assert.Equal(new[] { "9key.ini", "gen.ini" }, kb.confMgr.confFileList.Select(f => Path.GetFileName(f.fileName)));
                Assert.Equal(16, kb.BiKeyBoardCantainer.KeyPan.Controls.OfType<BiKeyLable>().Count());
                BiKeyLable key = Key(kb, "KEY6");
                // Fixed place of KEY6 on the shipped layout at this control size.
                Assert.Equal(new Rectangle(125, 68, 65, 68), key.Bounds);
                // The point 32,56 lies inside the 65 by 68 key, away from its label text.
                AssertColor(keyBack, Paint(key, 32, 56));
                // OnMouseHover is protected, so it is called through reflection to run the key's
                // hover painting without a real pointer.
                typeof(Control).GetMethod("OnMouseHover", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(key, new object[] { EventArgs.Empty });
                AssertColor(keyHover, Paint(key, 32, 56));

                // The bar picture under the candidate row, the candidate bar's icon in FONT_NM.
                BiBarPanel bar = kb.BiKeyBoardCantainer.BarPan;
                // Both samples lie 20 pixels above the bar's bottom: x 160 falls on the bar
                // picture and x 20 falls on the icon.
                AssertColor(barColor, Paint(bar, 160, bar.Height - 20));
                AssertColor(white, Paint(bar, 20, bar.Height - 20));
                AssertColor(backColor, Paint(kb.BiKeyBoardCantainer.KeyPan, 61, 240));
                Label[] cells = kb.BiKeyBoardCantainer.ListPan.Controls.OfType<ListLabel>().ToArray();
                // The list row is expected to hold four cells.
                Assert.Equal(4, cells.Length);
                AssertColor(listBack, Paint(cells[0], 5, 20));

                // A changed theme colour shows after the next InitKeyboard.
                Color newBack = Color.FromArgb(255, 150, 20, 20);
                theme.K_BACK_NM = newBack;
                // Clearing the bar and panel pictures makes the control paint the plain colours.
                // The assignments also update barColor and backColor for the checks after the
                // re-init.
                theme.BAR.bar = null;
                theme.BAR.B_BACK_NM = barColor = Color.FromArgb(255, 40, 160, 60);
                theme.PANEL.back = null;
                theme.PANEL.P_BACK_NM = backColor = Color.FromArgb(255, 20, 20, 120);
                // The same control and proxy are initialised again. The bar variable taken earlier
                // is reused, so BarPan is expected to stay the same object.
                kb.InitKeyboard(proxy);
                Application.DoEvents();
                // The key is looked up again rather than reusing the earlier key variable.
                AssertColor(newBack, Paint(Key(kb, "KEY6"), 32, 56));
                AssertColor(barColor, Paint(bar, 160, bar.Height - 20));
                AssertColor(backColor, Paint(kb.BiKeyBoardCantainer.KeyPan, 61, 240));
            }
        }

        [Fact]
        public void NoSelectionLeavesTheKeyboardEmpty()
        {
            using (Form form = new Form())
            {
                // With -1 the form is never shown; InitKeyboard must leave the control without a
                // file and without keys.
                BiKeyboardControl kb = new BiKeyboardControl(-1);
                form.Controls.Add(kb);
                kb.InitKeyboard(new BiIniOPProxy { ThemeLoader = new ThemeLoader(_dir) });
                Assert.Null(kb.refFileItem);
                Assert.Empty(kb.BiKeyBoardCantainer.KeyPan.Controls);
            }
        }

        [Fact]
        public void AnIconWithoutASizeTakesNoRoom()
        {
            // The style map holds only the "-1" entry.
            BiConfFileItem cand = new BiConfFileItem(new Dictionary<string, string> { { "-1", "" } }, BiConfMgr.SkinCHs);
            // The icon has an anchor and a negative position but no SIZE.
            cand.fileName = Write("c.cnd", "[CAND]\r\nICON_NUM=1\r\n[ICON1]\r\nANCHOR_TYPE=9\r\nPOS=-30,-30\r\n");
            cand.LoadConfFile();
            BiCandPanel panel = new BiCandPanel { Theme = new ThemeLoader(_dir) };
            panel.SetCand(new Size(300, 40), cand);
            // A 300 by 40 candidate area gives a 300 by 60 panel; the sizeless icon at -30,-30
            // must add nothing beyond that.
            Assert.Equal(new Size(300, 60), panel.Size);
        }

        private static BiAttrType Attr(BiType type, string desc = null)
        {
            BiXmlAttrItem item = new BiXmlAttrItem { strAttrName = "A", dataType = type };
            if (desc != null)
            {
                item.strDesc = desc;
            }
            // CreateAttr picks the subclass from dataType; RectsAndPointsConvert checks which
            // types it makes. The map holds the default style "-1" and style "1".
            return BiAttrType.CreateAttr(item, new Dictionary<string, string> { { "-1", BiAttrStyle.s_strDefStyle }, { "1", "1" } });
        }

        /// <summary>
        /// Each row pairs an accepted text with a rejected one. A rect with three parts, a point
        /// with a non-number, an int with trailing letters and a five-digit colour are rejected. A
        /// negative scale, an enum value missing from the description, a style missing from the map
        /// and an empty external name are also rejected.
        /// </summary>
        [Theory]
        [InlineData(BiType.eRect, null, "1, 2,3,4", "1,2,3")]
        [InlineData(BiType.ePoint, null, "5,6", "5,x")]
        [InlineData(BiType.eInt, null, "-12", "12a")]
        [InlineData(BiType.eColor, null, "80FF00ff", "FF00F")]
        [InlineData(BiType.eScale, null, "1.5", "-1")]
        [InlineData(BiType.eEnum, "0:USER;1:INPUTBOX", "1", "2")]
        [InlineData(BiType.eStyle, null, "1", "7")]
        [InlineData(BiType.eExternal, null, "cand", "")]
        public void ValuesAreTypedAndWrongFormsRejected(BiType type, string desc, string good, string bad)
        {
            BiAttrType attr = Attr(type, desc);
            // A new attribute starts as INVALID before any value is set.
            Assert.Equal(BiAttrType.s_strINVALID, attr.ToRawString());
            attr.Value = good;
            // The rejected value throws and must leave the accepted one in place, which the next
            // assertion checks.
            Assert.Throws<ArgumentException>(() => attr.Value = bad);
            // The raw text comes back as given; the rect row keeps its inner space.
            Assert.Equal(good, attr.ToRawString());
            attr.Value = BiAttrType.s_strINVALID;
            // Contains is used rather than Equal, so extra text around the marker is allowed.
            Assert.Contains(BiAttrType.s_strINVALID, attr.ToRawString());
        }

        [Fact]
        public void RectsAndPointsConvertAndTheirSubclassesAreMade()
        {
            BiAttrType rect = Attr(BiType.eRect);
            Assert.IsType<BiAttrRect>(rect);
            Assert.IsType<BiAttrPoint>(Attr(BiType.ePoint));
            Assert.IsType<BiAttrStyle>(Attr(BiType.eStyle));
            Assert.IsType<BiAttrExternal>(Attr(BiType.eExternal));
            // A rect that was never set converts to Rectangle.Empty.
            Assert.Equal(Rectangle.Empty, ((BiAttrRect)rect).ToRect());
            rect.Value = "1,2,3,4";
            Assert.Equal(new Rectangle(1, 2, 3, 4), ((BiAttrRect)rect).ToRect());
            BiAttrPoint point = (BiAttrPoint)Attr(BiType.ePoint);
            // Negative point coordinates are accepted.
            point.Value = "-5,6";
            Assert.Equal(new Point(-5, 6), point.ToPoint());
        }

        [Fact]
        public void SectionsAreTypedThroughTheSchemaAndNumberedOnesMapToRepeatableCategories()
        {
            BiConfFileItem item = new BiConfFileItem(new Dictionary<string, string> { { "-1", "" }, { "1", "1" } }, BiConfMgr.SkinCHs);
            // The file mixes valid, malformed, unknown and unlisted sections so that each loading
            // rule is exercised.
            item.fileName = Write("t.ini", "; 面板\r\n[PANEL]\r\nSIZE=320,x\r\nKEY_NUM=2\r\nUNKNOWN=1\r\n"
                + "[KEY1]\r\nVIEW_RECT=0,0,10,10\r\nBACK_STYLE=1\r\n[KEY2]\r\nVIEW_RECT=1,2,3\r\nBACK_STYLE=9\r\n"
                + "[PANEL2]\r\nSIZE=1,1\r\n[OTHER]\r\nA=1\r\n");
            item.LoadConfFile();

            // Only schema sections are kept, in file order. PANEL2 and OTHER are dropped, while
            // KEY1 and KEY2 map to the schema's KEY category.
            Assert.Equal(new[] { "PANEL", "KEY1", "KEY2" }, item.categoryList.Keys);
            Assert.Equal(new[] { "KEY1", "KEY2" }, item.GetCatItemList("KEY").Select(c => c.categoryName));
            // Numbered sections share the schema's one KEY category object.
            Assert.Same(item.xmlCategoryItemList["KEY"], item.categoryList["KEY2"].xmlCategoryItem);
            BiConfCategoryItem panel = item.categoryList["PANEL"];
            // A comment line directly before a section becomes that section's description.
            Assert.Equal("; 面板", panel.strDesc);
            // A malformed value loads as INVALID instead of throwing.
            Assert.Equal(BiAttrType.s_strINVALID, panel.attrList["SIZE"].ToRawString());
            Assert.Equal("2", panel.attrList["KEY_NUM"].ToRawString());
            // Keys that the schema does not define are dropped on load.
            Assert.False(panel.attrList.ContainsKey("UNKNOWN"));
            BiConfAttrList key1 = item.categoryList["KEY1"].attrList, key2 = item.categoryList["KEY2"].attrList;
            Assert.Equal(new Rectangle(0, 0, 10, 10), ((BiAttrRect)key1["VIEW_RECT"]).ToRect());
            Assert.Equal("1", key1["BACK_STYLE"].ToRawString());
            // Schema attributes absent from the file are still present, as INVALID.
            Assert.Equal(BiAttrType.s_strINVALID, key1["TOUCH_RECT"].ToRawString());
            Assert.Equal(BiAttrType.s_strINVALID, key2["VIEW_RECT"].ToRawString());
            // KEY2's three-part rect and its style 9, which is not in the style map, both load as
            // INVALID.
            Assert.Equal(BiAttrType.s_strINVALID, key2["BACK_STYLE"].ToRawString());

            // For a file outside the shipped layout, ToString gives the name without extension;
            // for the shipped gen.ini it gives a fixed display name instead.
            Assert.Equal("t", item.ToString());
            item.fileName = Path.Combine(Bin, "res", "bds", "port", "gen.ini");
            Assert.Equal("背景", item.ToString());
        }

        [Fact]
        public void SettingsBeforeTheFirstSectionAreSkipped()
        {
            // The line before the first header is skipped rather than kept under an unnamed
            // section.
            BiConfMainKeyList keys = BiConfReader.Load(Write("t.ini", "SIZE=1,1\r\n[PANEL]\r\nKEY_NUM=2\r\n"));
            Assert.Equal(new[] { "PANEL" }, keys.Keys);
            Assert.Equal("2", keys["PANEL"]["KEY_NUM"].strVal);
        }

        [Fact]
        public void EachSkinKeepsItsOwnSheetsAndStyleMaximum()
        {
            // Two skin layouts: shared keeps res directly in the skin folder, while separate keeps
            // one res folder per screen type.
            string shared = Path.Combine(_dir, "shared"), separate = Path.Combine(_dir, "separate");
            foreach (string d in new[] { Path.Combine(shared, "res"), Path.Combine(separate, "port", "res"), Path.Combine(separate, "land", "res") })
            {
                Directory.CreateDirectory(d);
            }
            File.WriteAllText(Path.Combine(shared, "res", "a.css"), "[STYLE3]\r\nFONT_SIZE=12\r\n");
            File.WriteAllText(Path.Combine(separate, "port", "res", "p.css"), "[STYLE1]\r\nFONT_SIZE=12\r\n");
            File.WriteAllText(Path.Combine(separate, "land", "res", "l.css"), "[STYLE2]\r\nFONT_SIZE=12\r\n");

            BiCss css = new BiCss { SkinDir = shared };
            css.ScreenType = ScreenType.land;
            css.GetStyleList();
            // With the shared layout, the land screen still finds a.css; its STYLE3 gives a
            // maximum of 3.
            Assert.Equal(3, css.GetMax());

            // The cache is cleared so that the shared skin's sheets do not carry over.
            css.clearCache();
            css.SkinDir = separate;
            css.ScreenType = ScreenType.port;
            // Switching from port to land must leave only the land sheet, not both.
            css.ScreenType = ScreenType.land;
            Assert.Equal("STYLE2", css.GetCssStyle().Single().styleName);
        }

        [Fact]
        public void GenValuesReachAFileAndSaveWritesBackWhatChanged()
        {
            // LoadPortGenConf reads this gen.ini from _dir.
            Write("gen.ini", "[LIST]\r\nBACK_STYLE=1\r\n[KEY]\r\nCENTER=x\r\n");
            string file = Write("t.ini", "; 列表\r\n[LIST]\r\nBACK_STYLE=-1\r\nLIST_NUM=3\r\n[KEY1]\r\nVIEW_RECT=0,0,10,10\r\n");
            string untouched = Write("u.ini", "[LIST]\r\nLIST_NUM=4\r\n");
            Dictionary<string, string> styles = new Dictionary<string, string> { { "-1", "" }, { "1", "1" } };
            BiConfFileItem item = new BiConfFileItem(styles, BiConfMgr.SkinCHs) { fileName = file };
            item.LoadConfFile();
            BiConfFileItem.LoadPortGenConf(_dir);
            // AddGenConf overlays the gen values onto the loaded file.
            item.AddGenConf();

            BiAttrType back = item.categoryList["LIST"].attrList["BACK_STYLE"];
            // The file's -1 is replaced by gen's 1, and the value is marked as owned by gen.
            Assert.Equal("1", back.ToRawString());
            Assert.Equal(BiBelongTo.eGen, back.belongTo);
            // The KEY gen value applies to the numbered KEY1 section; its malformed x arrives as
            // INVALID.
            Assert.Equal(BiAttrType.s_strINVALID, item.categoryList["KEY1"].attrList["CENTER"].ToRawString());
            // gen.ini is kept per screen until CleanGenConf, so edits to the store survive a reload.
            Write("gen.ini", "[LIST]\r\nLIST_NUM=9\r\n");
            BiConfFileItem.LoadPortGenConf(_dir);
            // The reload keeps the first gen.ini's value, because the store is only replaced after
            // CleanGenConf.
            Assert.Equal("1", BiConfFileItem.genIniMainKeyList["LIST"]["BACK_STYLE"].strVal);

            item.categoryList["KEY1"].attrList["VIEW_RECT"].Value = "5,6,20,30";
            item.Save(null, new BiIniOPProxy());
            // A file that was never loaded is saved too, to show that Save leaves it as it was.
            new BiConfFileItem(styles, BiConfMgr.SkinCHs) { fileName = untouched }.Save(null, new BiIniOPProxy());

            string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0).ToArray();
            // Blank lines are filtered out first. The gen-owned BACK_STYLE is not written back,
            // while the comment, LIST_NUM and the edited VIEW_RECT are.
            Assert.Equal(new[] { "; 列表", "[LIST]", "LIST_NUM=3", "[KEY1]", "VIEW_RECT=5,6,20,30" }, lines);
            // The unloaded file keeps its exact text.
            Assert.Equal("[LIST]\r\nLIST_NUM=4\r\n", File.ReadAllText(untouched));
            BiConfFileItem reread = new BiConfFileItem(styles, BiConfMgr.SkinCHs) { fileName = file };
            reread.LoadConfFile();
            // Reading the saved file back gives the edited rect.
            Assert.Equal(new Rectangle(5, 6, 20, 30), ((BiAttrRect)reread.categoryList["KEY1"].attrList["VIEW_RECT"]).ToRect());
        }
    }
}
