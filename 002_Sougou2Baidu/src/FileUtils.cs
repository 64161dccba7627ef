/*
 * Static helpers over the file system: listing one folder's entries by name suffix, recreating or
 * deleting folders, deleting and renaming single files, moving renamed files out of a folder tree,
 * and unpacking an archive through UnZipClass. The listing methods share one pattern: they return
 * null when the folder is missing, and otherwise a possibly empty list of full entry paths.
 * ClearFolder is built from getFileName and DeleteFile. No method keeps state, so calls can come
 * in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sougou2Baidu
{
    public class FileUtils
    {
        /// <summary>
        /// Suffixes are matched against the end of each entry path; BaiduSuffix is the one
        /// ClearFolder deletes.
        /// </summary>
        private const string SougouSuffix = ".ssf";
        private const string BaiduSuffix = ".bdt";


        public static List<string> GetSougouThemes(string mDir)
        {
            if (Directory.Exists(mDir))
            {
                List<string> array = new List<string>();

                // GetFileSystemEntries returns the files and subfolders of this level only, as
                // full paths, so a subfolder whose name ends in the suffix is listed too and
                // nested files are not.
                foreach (string file in Directory.GetFileSystemEntries(mDir))
                {
                    if (file.EndsWith(SougouSuffix))
                    {
                        array.Add(file);
                    }
                }

                return array;

            }

            // Returns null rather than an empty list when the folder is missing, so callers must
            // check before using Count.
            return null;
        }

        /// <summary>
        /// 获取指定文件后缀的文件名
        /// </summary>
        /// <param name="mDir"></param>
        /// <param name="mSuffix"></param>
        /// <returns></returns>
        public static List<string> getFileName(string mDir, string mSuffix)
        {
            // Same filter as GetSougouThemes with a caller-chosen suffix; "a.ssf.bak" does not
            // match ".ssf" because only the end of the path is compared.
            if (Directory.Exists(mDir))
            {
                List<string> array = new List<string>();

                foreach (string file in Directory.GetFileSystemEntries(mDir))
                {
                    if (file.EndsWith(mSuffix))
                    {
                        array.Add(file);
                    }
                }

                return array;

            }

            return null;
        }

        /// <summary>
        /// 获取目录下所有文件的文件名
        /// </summary>
        /// <param name="mDir"></param>
        /// <returns></returns>
        public static List<string> GetDirFileNames(string mDir)
        {
            if (Directory.Exists(mDir))
            {
                List<string> array = new List<string>();

                foreach (string file in Directory.GetFileSystemEntries(mDir))
                {
                    array.Add(file); 
                }

                return array;

            }

            return null;
        }


        /// <summary>
        /// 获取指定文件后缀的文件名
        /// </summary>
        /// <param name="mDir"></param>
        /// <param name="mSuffix1"></param>
        /// <param name="mSuffix2"></param>
        /// <returns></returns>
        public static List<string> getFileName(string mDir, string mSuffix1, string mSuffix2)
        {
            if (Directory.Exists(mDir))
            {
                List<string> array = new List<string>();

                foreach (string file in Directory.GetFileSystemEntries(mDir))
                {
                    // An entry is kept when it ends in either suffix; an entry matching both is
                    // still added once.
                    if (file.EndsWith(mSuffix1) || file.EndsWith(mSuffix2))
                    {
                        array.Add(file);
                    }
                }

                return array;

            }

            return null;
        }


        /// <summary>
        /// 获取指定文件后缀的文件名
        /// </summary>
        /// <param name="mDir"></param>
        /// <param name="mSuffix1"></param>
        /// <param name="mSuffix2"></param>
        /// <param name="mSuffix3"></param>
        /// <param name="mSuffix4"></param>
        /// <returns></returns>
        public static List<string> getFileName(string mDir, string mSuffix1, string mSuffix2, string mSuffix3, string mSuffix4)
        {
            if (Directory.Exists(mDir))
            {
                List<string> array = new List<string>();

                foreach (string file in Directory.GetFileSystemEntries(mDir))
                {
                    if (file.EndsWith(mSuffix1) || file.EndsWith(mSuffix2) || file.EndsWith(mSuffix3) || file.EndsWith(mSuffix4))
                    {
                        array.Add(file);
                    }
                }

                return array;

            }

            return null;
        }
         
        public static void ExtractSogTheme(string mSrcFile, string mDesDir)
        {
            // The string that unzipfile returns, either the root file name or an error message, is
            // not passed on to the caller.
            UnZipClass.unzipfile(mSrcFile, mDesDir);
        }



        /// <summary>
        /// Recursively renames every file that has an extension to a name ending in .zip and moves
        /// it into a fixed folder. A file that fails to move is printed with the reason and skipped.
        /// </summary>
        public static void MoveAndChangeFileName(string fileName)
        {
 
            // GetFileSystemInfos runs outside the try below, so a missing folder throws out of
            // this method.
            DirectoryInfo dir = new DirectoryInfo(fileName);
 
            FileSystemInfo[] fsinfos = dir.GetFileSystemInfos();
 
            foreach (FileSystemInfo sysInfo in fsinfos)
            {
 
                Console.WriteLine(sysInfo.ToString());
 
                //如果是文件夹
                if (sysInfo is DirectoryInfo)
                {
                    //调用自身
                    MoveAndChangeFileName(sysInfo.FullName);
                }
                else
                {
                    try
                    {

                        int dotPos = 0;

                        string file_name = sysInfo.Name;

 
                        // LastIndexOf keeps inner dots: "a.b.png" becomes "a.b.zip", and a name
                        // like ".cfg", whose only dot is at 0, becomes ".zip".
                        dotPos = sysInfo.Name.LastIndexOf('.');


                        if (dotPos != -1)
                        {
                            file_name = file_name.Remove(dotPos);
                            file_name += ".zip";
                            // Files in different subfolders with the same base name map to the
                            // same target; File.Move throws when the target exists, and the catch
                            // below reports it.
                            File.Move(sysInfo.FullName, "e:\\baiduFile\\"+file_name);
                        }
                      
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(sysInfo.FullName + ": " + ex.Message);
                    }
                }
            }
 
            // Printed once per call, so each visited subfolder prints its own END before the
            // parent continues.
            Console.WriteLine("END");
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="src"></param>
        public static void MakeDirectory(string src)
        {
            // Any existing folder is removed with all its contents first, so the result is always
            // a new empty folder.
            if (Directory.Exists(src))
                Directory.Delete(src, true);
            Directory.CreateDirectory(src);
        }

        public static void DeleteDirectory(string src)
        {     
            // A missing folder is ignored rather than reported.
            if (Directory.Exists(src))
                Directory.Delete(src, true);           
        }


        public static void DeleteFile(string path)
        {
            // A missing file is a no-op.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Renames a file within its own folder. oldName must contain a separator, or Substring
        /// throws.
        /// </summary>
        public static void ModifyFile(string oldName, string newName)
        {

            // Example: oldName "C:\t\a.txt" with newName "b.txt" moves the file to "C:\t\b.txt";
            // newName is taken as a bare name, and File.Move throws if that file already exists.
            int separatorPos = oldName.LastIndexOf(Path.DirectorySeparatorChar);

            newName = Path.Combine(oldName.Substring(0, separatorPos), newName);  
            File.Move(oldName, newName);
        }

        public static void ClearFolder(string path)
        {
            if (Directory.Exists(path))
            {
                // The existence check above keeps getFileName from returning null; only top-level
                // entries ending in BaiduSuffix are deleted, and subfolders and other files stay.
                List<string> theme_array = FileUtils.getFileName(path, FileUtils.BaiduSuffix);
                if (theme_array.Count > 0)
                {
                    foreach (string sourcePath in theme_array)
                    { 
                        FileUtils.DeleteFile(sourcePath);
                    }
                }
            }
        }
        
    }
}
