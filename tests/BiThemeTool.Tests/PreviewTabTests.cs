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
        readonly string phones = Path.Combine(Path.GetTempPath(), "phones_" + Path.GetRandomFileName());

        public PreviewTabTests()
        {
            Directory.CreateDirectory(phones);
            Environment.SetEnvironmentVariable("MYADB_PHONES", phones);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MYADB_PHONES", null);
            Directory.Delete(phones, true);
        }

        string AddPhone(string serial, string props)
        {
            string dir = Path.Combine(phones, serial);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "getprop.txt"), props);
            return dir;
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static bool WaitFor(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        static string[] Pushed(string phone)
        {
            string dir = Path.Combine(phone, "sdcard", "MyThemes");
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).ToArray() : new string[0];
        }

        static void WriteTempTheme()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(PreviewTab.TempFile)));
            File.WriteAllText(PreviewTab.TempFile, "theme");
        }

        [Fact]
        public void InstallWithTwoPhonesSendsToTheChosenOne()
        {
            string a = AddPhone("A100", "[ro.product.brand]: [Xiaomi]\n[ro.product.model]: [MI 6]\n");
            string b = AddPhone("B200", "[ro.product.brand]: [HUAWEI]\n[ro.product.model]: [P10]\n");
            WriteTempTheme();
            Install2PhoneForm form = new Install2PhoneForm(new MainForm());
            form.Show();
            ComboBox combo = (ComboBox)Field(form, "comboBox");
            Assert.True(WaitFor(() => combo.Visible));
            Assert.Equal(new[] { "Xiaomi MI6", "HUAWEI P10" }, combo.Items.Cast<string>());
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
            Install2PhoneForm form = new Install2PhoneForm(new MainForm());
            form.Show();
            Label name = (Label)Field(form, "Txt_PhoneName");
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 1500)
            {
                Application.DoEvents();
            }
            Assert.Equal("查找中...", name.Text);
            Assert.False(((PictureBox)Field(form, "Btn_Save2Phone")).Enabled);
            AddPhone("C300", "[ro.product.brand]: [OPPO]\n[ro.product.model]: [R9]\n");
            Assert.True(WaitFor(() => name.Text == "OPPO R9"));
            form.Close();
        }

        [Fact]
        public void UsbGuideStepsThroughItsPicturesAndReturns()
        {
            Install2PhoneForm form = new Install2PhoneForm();
            OpenUSBDebugForm guide = new OpenUSBDebugForm(form);
            guide.Show();
            PictureBox pic = (PictureBox)Field(guide, "pic_container");
            MethodInfo next = typeof(OpenUSBDebugForm).GetMethod("Txt_Next_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            List<Image> shown = new List<Image>();
            for (int i = 0; i < 3; i++)
            {
                next.Invoke(guide, new object[] { null, EventArgs.Empty });
                shown.Add(pic.Image);
            }
            Assert.Equal(new Image[] { Properties.Resources.example2, Properties.Resources.example3, Properties.Resources.example1 }.Select(Size), shown.Select(Size));
            Assert.Equal(3, shown.Distinct().Count());
            typeof(OpenUSBDebugForm).GetMethod("Btn_Next_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(guide, new object[] { null, EventArgs.Empty });
            Assert.False(guide.Visible);
            Assert.True(form.Visible);
            form.Close();
        }

        static Size Size(Image i)
        {
            return i.Size;
        }

        [Fact]
        public void GetpropGivesBrandAndModelWithTheirFallbacks()
        {
            AddPhone("P1", "[ro.build.product]: [sagit]\n[ro.product.manufacturer]: [Xiaomi Inc]\n[ro.product.brand]: [Xiaomi]\n[ro.product.model]: [MI 6]\n");
            AddPhone("P2", "[ro.product.manufacturer]: [samsung]\n[ro.build.product]: [j7]\n[ro.product.device]: [j7elte]\n");
            AddPhone("P3", "[ro.product.brand]: [Meizu]\n[ro.build.product]: [m2]\n");
            Install2PhoneForm form = new Install2PhoneForm();
            // Brand before manufacturer, model before build.product; inner spaces are dropped.
            Assert.Equal("Xiaomi MI6", form.GetMobileName("P1"));
            Assert.Equal("samsung j7elte", form.GetMobileName("P2"));
            Assert.Equal("Meizu m2", form.GetMobileName("P3"));
            // An unknown serial answers on stderr.
            Assert.Equal("", form.GetMobileName("NONE"));
            Assert.Equal("", form.GetContent("[ro.product.brand]: [x]", "[ro.product.model]"));
        }

        [Fact]
        public void DevicesListingGivesTheSerials()
        {
            Install2PhoneForm form = new Install2PhoneForm();
            Assert.False(form.GetSerialNames());
            AddPhone("B2", "");
            AddPhone("A1", "");
            Assert.True(form.GetSerialNames());
            Assert.Equal(new[] { "A1", "B2" }, (string[])Field(form, "serialNames"));
        }
    }
}
