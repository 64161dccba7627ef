/*
 * Wraps SharpZipLib to pack a folder into a zip file, and to extract a zip, optionally with a
 * password, into a folder. ExtractZip calls ExtractZipFile with no password. Extraction walks the
 * entries of a ZipFile, skips folder entries and any entry that would land outside the target, and
 * streams each remaining file to disk.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Core;

namespace Sougou2Baidu
{
    public  class ZipClass
    {
        public static void ZipDir(string src, string dest)
        {

            FastZip fastZip = new FastZip();

            // Folders that hold no files are stored as entries too.
            fastZip.CreateEmptyDirectories = true;            //SHIFT文件夹生成ZIP文档
            // The third argument makes it recurse into subfolders.
            fastZip.CreateZip(dest, src, true, "");
        }
        public static void ExtractZip(string zipFileName, string targetDirectory)
        {
            ExtractZipFile(zipFileName, null, targetDirectory);
        }

        public static void ExtractZipFile(string archiveFilenameIn, string password, string outFolder)
        {
            ZipFile zf = null;
            try
            {
                FileStream fs = File.OpenRead(archiveFilenameIn);
                zf = new ZipFile(fs);

                // The password is only set when it is non-empty, so ExtractZip opens the archive
                // without one.
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;		// AES encrypted entries are handled automatically
                }
                foreach (ZipEntry zipEntry in zf)
                {
                    // Folder entries are skipped, so empty folders are not recreated; folders that
                    // hold files come from the CreateDirectory call below.
                    if (!zipEntry.IsDirectory)
                    {
                        String entryFileName = zipEntry.Name;

                        // Entries whose combined path leaves outFolder are skipped before anything
                        // is created.
                        if (!IsInsideFolder(outFolder, entryFileName))
                            continue;

                        byte[] buffer = new byte[4096];
                        Stream zipStream = zf.GetInputStream(zipEntry);

                        String fullZipToPath = Path.Combine(outFolder, entryFileName);

                        string directoryName = Path.GetDirectoryName(fullZipToPath);

                        // CreateDirectory makes every missing level and does nothing when the
                        // folder already exists.
                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(directoryName);

                        // Unzip file in buffered chunks. This is just as fast as unpacking to a buffer the full size
                        // of the file, but does not waste memory.
                        // The "using" will close the stream even if an exception occurs.
                        using (FileStream streamWriter = File.Create(fullZipToPath))
                        {
                            StreamUtils.Copy(zipStream, streamWriter, buffer);
                        }

                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
        }

        private static bool IsInsideFolder(string baseDir, string entryName)
        {
            // Same check as in UnZipClass: both paths are resolved, the base gets a trailing
            // separator, and the prefixes are compared ordinally; an empty baseDir means the
            // current folder.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(basePath, entryName));
            return target.StartsWith(basePath, StringComparison.Ordinal);
        }
    }
}
