using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace BiThemeTool
{
    public class BiUtil
    {
        /// <summary>
        /// Deletes the folder with everything in it. A missing folder is left as it is.
        /// </summary>
        public static void DeleteFolder(string dir)
        {
            Sougou2Baidu.FileUtils.DeleteDirectory(dir);
        }

        /// <summary>
        /// Copies the file over destFile, making destFile's folder first.
        /// </summary>
        public static void BackUp(string srcFile, string destFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destFile));
            File.Copy(srcFile, destFile, true);
        }

        /// <summary>
        /// The same cut as BiKeyLable.GetPart: a partW x partH piece taken at (origX, origY).
        /// </summary>
        public static Image GetPart(Image src, int partX, int partY, int partW, int partH, int origX, int origY)
        {
            return BiKeyLable.GetPart(src, partX, partY, partW, partH, origX, origY);
        }
    }

    public class FileManager
    {
        /// <summary>
        /// The files directly in dir whose extension is the given one (".bdt"), sorted by name.
        /// </summary>
        public List<FileInfo> getFile(string dir, string extension)
        {
            List<FileInfo> files = new List<FileInfo>();
            if (Directory.Exists(dir))
            {
                foreach (FileInfo file in new DirectoryInfo(dir).GetFiles())
                {
                    if (file.Extension.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        files.Add(file);
                    }
                }
                files.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
            }
            return files;
        }
    }
}
