/*
 * Console entry point that converts the .ssf files in the working folder's ssf subfolder. It
 * creates that folder if needed, waits for Enter, and prepares the ssf2bdt output folder. It then
 * gives each path in turn to one ConversionCore object and prints the sizes of its success and
 * failure collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Sougou2Baidu
{
    class Program
    {
     
        static  void Main(string[] args)
        {
            string sgm_path = Path.Combine(Environment.CurrentDirectory, "ssf"); //搜狗主题文件夹
            string bmd_path = Path.Combine(Environment.CurrentDirectory, "ssf2bdt");//转换后的百度主题文件夹

            if (!Directory.Exists(sgm_path))
            {
                FileUtils.MakeDirectory(sgm_path);
            }

            Console.WriteLine("步骤:\n[1] 搜狗输入法手机主题 放入到 ssf文件夹内\n[2] 再按任意键继续");
 

            Console.WriteLine("按任意键继续...");
            Console.ReadLine();

          

            List<string> sgm_array = FileUtils.getFileName(sgm_path, ".ssf");

            // getFileName is not null here because the folder was created above if it was missing.
            if (sgm_array.Count <= 0)
            {
                Console.WriteLine("ssf文件夹下没有搜狗主题,请放入主题!");
               
            }
            else
            {
                ConversionCore main = new ConversionCore();

                if (!Directory.Exists(bmd_path))
                {
                    FileUtils.MakeDirectory(bmd_path);
                }

                // Existing top-level .bdt files in the output folder are deleted first.
                FileUtils.ClearFolder(bmd_path);
                // The destination is set once; only the source changes for each theme, and the
                // counts below come from this same object.
                main.SetDesDir(bmd_path);

                foreach (string sourcePath in sgm_array)
                {
                    main.SetSrcDir(sourcePath);
                    main.Sougou2Baidu();
                }
                Console.WriteLine("\n转化成功的主题个数：" + main.GetSuccessThemes().Count + "\n");
                Console.WriteLine("转化失败的主题个数: " + main.GetFailThemes().Count);
                Console.WriteLine("\n\n------转化的主题 在ssf2bdt文件夹下-------");

            }

            Console.ReadLine();

        }
    }
}
