/*
 * Unpacks a zip archive entry by entry from a ZipInputStream into fileDir, creating the folders
 * that entry names need. IsInsideFolder skips entries whose path would resolve outside fileDir.
 * Errors are not thrown: unzipfile returns either the name of the last root-level file or "1; "
 * followed by the exception message.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Sougou2Baidu
{
    public class UnZipClass
    {
        public static string unzipfile(string TargetFile, string fileDir)
        {
            // A single space is returned when the archive has no file at its root.
            string rootFile = " ";
            ZipInputStream s = null;
            FileStream streamWriter = null;
            try
            {
                //读取压缩文件(zip文件)，准备解压缩
                s = new ZipInputStream(System.IO.File.OpenRead(TargetFile.Trim()));

                ZipEntry theEntry;
                string path = fileDir;
                string rootDir = " ";

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // An entry such as "../x" resolves above fileDir and is skipped without being
                    // read.
                    if (!IsInsideFolder(fileDir, theEntry.Name))
                    {
                        continue;
                    }

                    // For an entry skin/img/a.png, rootDir becomes skin plus a separator, which
                    // differs from dir; only top-level folders and root files take the dir ==
                    // rootDir branch below.
                    rootDir = Path.GetDirectoryName(theEntry.Name);	//获取压缩文件(不含文件名)目录
                    if (rootDir.IndexOf(Path.DirectorySeparatorChar) >= 0)
                    {
                        // Keeps only the first path segment and its trailing separator as rootDir.
                        rootDir = rootDir.Substring(0, rootDir.IndexOf(Path.DirectorySeparatorChar) + 1);
                    }
                    string dir = Path.GetDirectoryName(theEntry.Name);	//获取压缩文件(不含文件名)目录
                    // A directory entry such as skin/ gives an empty fileName, so it only creates
                    // its folder.
                    string fileName = Path.GetFileName(theEntry.Name);


                    // 创建文件目录
                    if (dir != "")
                    {
                        // CreateDirectory builds every missing level, fileDir included, so nested
                        // entries need no prior folder.
                        path = Path.Combine(fileDir, dir);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }
                    else if (dir == "" && fileName != "")
                    {
                        // Root files go straight into fileDir, which is only created as a side
                        // effect of a nested entry, so otherwise it must already exist.
                        path = fileDir;
                        rootFile = fileName;
                    }
                    else if (dir != "" && fileName != "")
                    {
                        if ((dir.IndexOf(Path.DirectorySeparatorChar) > 0))
                        {
                            path = Path.Combine(fileDir, dir);
                        }
                    }


                    // Root-level files get a path of fileDir itself.
                    if (dir == rootDir)
                    {
                        path = Path.Combine(fileDir, rootDir);
                    }



                    //判断文件目录是否是空目录
                    if (fileName != String.Empty)
                    {
                        //解压文件到指定的目录
                        streamWriter = System.IO.File.Create(Path.Combine(path, fileName));



                        // Copies the current entry in 2048-byte chunks; Read returns 0 at the end
                        // of that entry, not at the end of the archive.
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Close();
                    }
                }
                s.Close();

                return rootFile;
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                    streamWriter.Close();
                if (s != null)
                    s.Close();
                // Callers must check for the leading "1; " to tell a failure from a file name.
                return "1; " + ex.Message;
            }
        }

        private static bool IsInsideFolder(string baseDir, string entryName)
        {
            // Both paths are made absolute, and the base gets a trailing separator so that a
            // sibling such as out2 does not pass as inside out.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(basePath, entryName));
            return target.StartsWith(basePath, StringComparison.Ordinal);
        }
    }

}
