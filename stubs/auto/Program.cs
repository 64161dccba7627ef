// Stand-in for auto.exe, the outside converter that turns PC skins (.bps) into phone themes
// (.bdt) and can't be had. As BiThemeTool starts it (no arguments, blank lines on standard
// input), it repacks each bps/*.bps of the working folder, a zip, into bdt/<name>.bdt with the
// same files. A .bps that can't be read leaves no .bdt behind.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Auto
{
    static class Program
    {
        static int Main()
        {
            string bpsDir = Path.Combine(Environment.CurrentDirectory, "bps");
            string bdtDir = Path.Combine(Environment.CurrentDirectory, "bdt");
            Directory.CreateDirectory(bdtDir);
            int failed = 0;
            foreach (string bps in Directory.GetFiles(bpsDir, "*.bps"))
            {
                string bdt = Path.Combine(bdtDir, Path.GetFileNameWithoutExtension(bps) + ".bdt");
                try
                {
                    Repack(bps, bdt);
                    Console.WriteLine("converted: " + bdt);
                }
                catch (Exception ex)
                {
                    if (File.Exists(bdt))
                    {
                        File.Delete(bdt);
                    }
                    failed++;
                    Console.WriteLine("failed: " + bps + ": " + ex.Message);
                }
            }
            return failed;
        }

        static void Repack(string bps, string bdt)
        {
            byte[] buffer = new byte[4096];
            using (ZipFile source = new ZipFile(bps))
            using (ZipOutputStream target = new ZipOutputStream(File.Create(bdt)))
            {
                foreach (ZipEntry entry in source)
                {
                    if (entry.IsFile)
                    {
                        target.PutNextEntry(new ZipEntry(entry.Name));
                        using (Stream input = source.GetInputStream(entry))
                        {
                            StreamUtils.Copy(input, target, buffer);
                        }
                    }
                }
            }
        }
    }
}
