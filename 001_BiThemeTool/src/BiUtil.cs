using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace BiThemeTool
{
    // SKELETON: to be written (issue 5)
    public class BiUtil
    {
        public static void DeleteFolder(string dir) { throw new NotImplementedException(); }
        public static void BackUp(string srcFile, string destFile) { throw new NotImplementedException(); }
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
        public List<FileInfo> getFile(string dir, string extension) { throw new NotImplementedException(); }
    }
}
