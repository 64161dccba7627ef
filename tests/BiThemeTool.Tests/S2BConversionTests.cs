/*
 * Exercises the Sogou-to-Baidu skin converter three ways: end to end by running S2B.exe over a
 * folder of generated .ssf skins, through ConversionCore one skin at a time, and through the
 * picture and unzip helpers directly. Each skin is built in memory and written as a zip. Ini
 * composes the skin.ini text, Fill paints rectangles, Png encodes a bitmap, and Zip writes the
 * entries. Each test works in its own random temporary folder and deletes it as its last step.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Sougou2Baidu;
using Xunit;

namespace BiThemeTool.Tests
{
    public class S2BConversionTests
    {
        /// <summary>
        /// Format string for the scheme sections; {0} is replaced by Ini's v2 text, so it must hold
        /// no other braces. Scheme_H1 and Scheme_V1 share the keys pic, layout_horizontal and
        /// layout_vertical, and StatusBar has its own pic, which lets the reading test check that
        /// sections stay apart.
        /// </summary>
        const string Sections =
            "[Scheme_H1]\npic=hbar.png\nlayout_horizontal=1,20,20\nlayout_vertical=1,20,10\n" +
            "[Scheme_H2]\npinyin_pic=\n" +
            "[Scheme_V1]\npic=vback.png\nlayout_horizontal=1,10,10\nlayout_vertical=1,10,10\n" +
            "[Scheme_V2]\n{0}\n[StatusBar]\npic=status.png\n";

        /// <summary>
        /// v2 becomes the body of [Scheme_V2]: by default an empty zhongwen_pic, while an empty
        /// string leaves that section with no keys at all. The colours are hex in blue-green-red
        /// order.
        /// </summary>
        static string Ini(string name, string v2 = "zhongwen_pic=")
        {
            return "[General]\nskin_id=1\nskin_name=" + name + "\nskin_info=about " + name + "\n" +
                "[Display]\npinyin_color=0xFF\nzhongwen_color=0x102030\nzhongwen_first_color=0xA0B0C0\nfont_size=20\n" +
                string.Format(Sections, v2);
        }

        static string TempDir(string tag)
        {
            // A random name per call keeps parallel tests and reruns from sharing a folder.
            string dir = Path.Combine(Path.GetTempPath(), "s2b_" + tag + "_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        static void Fill(Bitmap bmp, Color c, int x, int y, int w, int h)
        {
            // Paints columns x to x+w-1 and rows y to y+h-1, so a width of 210 from x=5 ends at
            // column 214.
            for (int i = x; i < x + w; i++)
                for (int j = y; j < y + h; j++)
                    bmp.SetPixel(i, j, c);
        }

        static byte[] Png(Bitmap bmp)
        {
            // Takes ownership: the bitmap is disposed once encoded, so callers pass a fresh one
            // and never use it again.
            using (bmp)
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>Writes a zip whose entries are the given names and contents.</summary>
        static void Zip(string file, params KeyValuePair<string, byte[]>[] entries)
        {
            // The archive is complete only once the stream is disposed at the end of this block.
            using (ZipOutputStream zs = new ZipOutputStream(File.Create(file)))
            {
                foreach (KeyValuePair<string, byte[]> e in entries)
                {
                    zs.PutNextEntry(new ZipEntry(e.Key));
                    zs.Write(e.Value, 0, e.Value.Length);
                }
            }
        }

        static KeyValuePair<string, byte[]> Entry(string name, string text)
        {
            return new KeyValuePair<string, byte[]>(name, System.Text.Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// An .ssf with skin.ini and, when asked, its pictures: a 220x60 bar whose body is
        /// (5,15)-(214,54) with a tab (160,5)-(200,14) on top, and a 100x80 red panel with a lime
        /// inside from (10,10) to (89,69).
        /// </summary>
        static string Skin(string dir, string name, string ini, bool pictures)
        {
            string file = Path.Combine(dir, name + ".ssf");
            List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>> { Entry("skin.ini", ini) };
            // Without pictures, skin.ini still names hbar.png and vback.png, which is what makes
            // the Broken skin fail.
            if (pictures)
            {
                Bitmap bar = new Bitmap(220, 60);
                // Transparent except the body and the tab, so the opaque box spans columns 5-214
                // and rows 5-54 (210x50), while the left part only starts at row 15.
                Fill(bar, Color.Blue, 5, 15, 210, 40);
                Fill(bar, Color.Blue, 160, 5, 41, 10);
                Bitmap panel = new Bitmap(100, 80);
                // The panel is opaque all over: a red frame 10 pixels wide around an 80x60 lime
                // inside.
                Fill(panel, Color.Red, 0, 0, 100, 80);
                Fill(panel, Color.Lime, 10, 10, 80, 60);
                entries.Add(new KeyValuePair<string, byte[]>("hbar.png", Png(bar)));
                entries.Add(new KeyValuePair<string, byte[]>("vback.png", Png(panel)));
            }
            Zip(file, entries.ToArray());
            return file;
        }

        [Fact]
        public void S2BConvertsGoodSkinsAndCountsTheBrokenOne()
        {
            string dir = TempDir("job");
            string ssf = Path.Combine(dir, "ssf");
            Directory.CreateDirectory(ssf);
            // S2B looks for skins in the ssf folder under its working directory.
            Skin(ssf, "Blue", Ini("Blue"), true);
            Skin(ssf, "Broken", Ini("Broken"), false);
            Skin(ssf, "Gold", Ini("Gold"), true);

            string output = S2BStartTests.RunS2B(dir, 60000);
            // Two converted and one failed. One expected line has a full-width colon and the other
            // an ASCII colon, matched exactly.
            Assert.Contains("转化成功的主题个数：2", output);
            Assert.Contains("转化失败的主题个数: 1", output);

            string outDir = Path.Combine(dir, "ssf2bdt");
            // Output goes to ssf2bdt beside ssf, and the failed skin leaves nothing there.
            Assert.Equal(new[] { "Blue.bdt", "Gold.bdt" },
                Directory.GetFileSystemEntries(outDir).Select(Path.GetFileName).OrderBy(n => n).ToArray());

            string blue = Path.Combine(dir, "Blue");
            new FastZip().ExtractZip(Path.Combine(outDir, "Blue.bdt"), blue, null);
            Assert.Equal(new[] { "Info.txt", "Token.txt", "back.png", "bar.png", "css.ini" },
                Directory.GetFiles(blue).Select(Path.GetFileName).OrderBy(n => n, System.StringComparer.Ordinal).ToArray());
            Assert.Contains("Name=Blue", File.ReadAllLines(Path.Combine(blue, "Info.txt")));

            string[] css = File.ReadAllLines(Path.Combine(blue, "css.ini"));
            // Only the section headers are compared, in file order.
            Assert.Equal(new[] { "[PANEL]", "[CAND]", "[LIST]", "[INPUT]", "[KEY]", "[MORE]", "[BAR]", "[LINE]", "[SWITCH]" },
                css.Where(l => l.StartsWith("[")).ToArray());
            // Panel colour from the vertical picture's inside, bar from the horizontal picture.
            Assert.Equal("BACK_NM=ff00ff00", css[2]);
            // The converted Display colours (see the next test) reach css.ini as they are.
            Assert.Contains("FONT_NM=ffFF0000", css);
            Assert.Contains("FONT_NM=ff302010", css);
            Assert.Contains("INNER_RECT=15,15,180,30", css);
            // In the trimmed bar the left body starts 15-5=10 rows below the top.
            Assert.Contains("PADDING=0,10,0,0", css);
            // bar.png is the opaque box of hbar.png: columns 5-214 and rows 5-54.
            using (Image bar = Image.FromFile(Path.Combine(blue, "bar.png")))
                Assert.Equal(new Size(210, 50), bar.Size);
            // back.png is vback.png's lime inside without the red frame.
            using (Image back = Image.FromFile(Path.Combine(blue, "back.png")))
                Assert.Equal(new Size(80, 60), back.Size);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ReadsEachSectionIntoItsOwnFieldsAndTurnsBgrColoursIntoArgb()
        {
            string dir = TempDir("ini");
            // One conversion in process, so the parsed fields can be read back.
            ConversionCore core = new ConversionCore();
            core.SetDesDir(dir);
            // The source is the .ssf file itself; the destination is the same temporary folder.
            core.SetSrcDir(Skin(dir, "Blue", Ini("Blue"), true));
            core.Sougou2Baidu();

            Assert.Equal("Blue", core.GetGeneral().skin_name);
            Assert.Equal("20", core.GetDisplay().font_size);
            // The same keys in two schemes stay apart; [StatusBar]'s pic changes neither.
            Assert.Equal("hbar.png", core.GetScheme_H1().pic);
            Assert.Equal("1,20,10", core.GetScheme_H1().layout_vertical);
            Assert.Equal("vback.png", core.GetScheme_V1().pic);
            Assert.Equal("1,10,10", core.GetScheme_V1().layout_vertical);
            // 0xFF is padded to 0000FF (blue 00, green 00, red FF) before it turns into ARGB.
            Assert.Equal("ffFF0000", core.GetDisplay().pinyin_color);
            // 0x102030 reads as blue 10, green 20, red 30, so the ARGB form is ff302010.
            Assert.Equal("ff302010", core.GetDisplay().zhongwen_color);
            Assert.Equal("ffC0B0A0", core.GetDisplay().zhongwen_first_color);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AFailedSkinIsRemovedAndLeavesNothingToTheNext()
        {
            string dir = TempDir("fail");
            // The first skin names a vertical picture that it lacks; the second has no such key.
            string broken = Skin(dir, "A", Ini("A", "zhongwen_pic=gone.png\nzhongwen_layout_horizontal=1,10,10\nzhongwen_layout_vertical=1,10,10"), true);
            string good = Skin(dir, "B", Ini("B", ""), true);
            ConversionCore core = new ConversionCore();
            core.SetDesDir(dir);
            core.SetSrcDir(broken);
            // The same ConversionCore is reused. B's [Scheme_V2] has no keys, so B succeeds only
            // if nothing read from A, such as gone.png, is still there.
            core.Sougou2Baidu();
            core.SetSrcDir(good);
            core.Sougou2Baidu();

            // Results accumulate across runs, listed by skin name.
            Assert.Equal(new[] { "A" }, core.GetFailThemes());
            Assert.Equal(new[] { "B" }, core.GetSuccessThemes());
            // The failed skin's unpacked folder is deleted from the destination.
            Assert.False(Directory.Exists(Path.Combine(dir, "A")));
            Assert.True(File.Exists(Path.Combine(dir, "B.bdt")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TrimKeepsEveryOpaquePixelAndMeasuresTheBorders()
        {
            Bitmap src = new Bitmap(10, 10);
            // The opaque block covers columns 2-5 and rows 3-6.
            Fill(src, Color.Red, 2, 3, 4, 4);
            MyBar bar = PicUtils.TrimBitmap(src);
            Assert.Equal(new Size(4, 4), bar.bitmap.Size);
            Assert.Equal(Color.Red.ToArgb(), bar.bitmap.GetPixel(3, 3).ToArgb());
            // The borders are the transparent widths: left 2, right 10-6=4, top 3, bottom 10-7=3.
            Assert.Equal(new[] { 2, 4, 3, 3 }, new[] { bar.borderLeft, bar.borderRight, bar.borderUp, bar.borderDown });
            Assert.Equal(new Size(4, 4), PicUtils.RemoveTransBorder(src).Size);

            // A fully transparent bitmap has nothing to keep, so TrimBitmap gives null.
            Assert.Null(PicUtils.TrimBitmap(new Bitmap(5, 5)));
        }

        [Theory]
        [InlineData(0, "0")]
        [InlineData(10, "10")]
        public void BarTopPaddingIsTheFirstOpaqueRowOfTheLeftPart(int top, string padding)
        {
            // A tab on the right reaches row 0; the body on the left starts at row top.
            Bitmap bar = new Bitmap(100, 40);
            // The body spans the whole width from row top. The tab at columns 70-89 reaches row 0,
            // so only the left part shows where the body starts.
            Fill(bar, Color.Blue, 0, top, 100, 40 - top);
            Fill(bar, Color.Blue, 70, 0, 20, 40);
            Assert.Equal(padding, PicUtils.GetPaddingUp(bar));
        }

        [Fact]
        public void UnzipWritesNoEntryOutsideTheFolder()
        {
            string dir = TempDir("zip");
            string target = Path.Combine(dir, "Out");
            Directory.CreateDirectory(target);
            string zip = Path.Combine(dir, "evil.ssf");
            // These entries try to land outside Out: a plain ../, one climbing through sub, one
            // differing only in case, a sibling whose name starts with Out, and an absolute path.
            Zip(zip, Entry("skin.ini", "x"), Entry("sub/ok.txt", "x"), Entry("../up.txt", "x"),
                Entry("sub/../../up2.txt", "x"), Entry("../OUT/case.txt", "x"), Entry("../Out2/sibling.txt", "x"),
                Entry(Path.Combine(dir, "abs.txt"), "x"));

            UnZipClass.unzipfile(zip, target);

            Assert.True(File.Exists(Path.Combine(target, "skin.ini")));
            Assert.True(File.Exists(Path.Combine(target, "sub", "ok.txt")));
            // dir must end up holding only Out and the zip, so nothing was written beside the
            // target.
            Assert.Equal(new[] { target }, Directory.GetDirectories(dir));
            Assert.Equal(new[] { zip }, Directory.GetFiles(dir));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UnzipPutsEachFileInItsOwnFolderAndNamesTheRootFile()
        {
            string dir = TempDir("dirs");
            string zip = Path.Combine(dir, "dirs.ssf");
            // a/b is used again after c/d, so writing into a folder made earlier must work.
            Zip(zip, Entry("skin.ini", "x"), Entry("a/b/1.txt", "1"), Entry("c/d/2.txt", "2"), Entry("a/b/3.txt", "3"));

            // The return value is the name of the file at the zip's root.
            Assert.Equal("skin.ini", UnZipClass.unzipfile(zip, dir));
            Assert.True(File.Exists(Path.Combine(dir, "a", "b", "3.txt")));
            Directory.Delete(dir, true);
        }
    }
}
