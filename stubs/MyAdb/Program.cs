// Stand-in for res/MyAdb.exe, the adb bridge to phones on USB that Install2PhoneForm runs.
// A phone is a device and is not rebuilt: the attached phones are the subfolders of one folder,
// each named with the phone's serial and holding its properties in "getprop.txt"
// ("[ro.product.brand]: [xxx]" lines). That folder is MYADB_PHONES, or else "phones" beside
// this exe. Pushed files land in the phone's folder at their phone path; key events and
// "am start" requests are appended to the phone's "shell.log".
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace MyAdb
{
    static class Program
    {
        static string PhonesDir()
        {
            string dir = Environment.GetEnvironmentVariable("MYADB_PHONES");
            return string.IsNullOrEmpty(dir) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phones") : dir;
        }

        static string[] Serials()
        {
            if (!Directory.Exists(PhonesDir()))
            {
                return new string[0];
            }
            return Directory.GetDirectories(PhonesDir()).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "devices")
            {
                // adb's listing: a header with a trailing space, then "<serial>\tdevice" lines.
                Console.Write("List of devices attached \n");
                foreach (string s in Serials())
                {
                    Console.Write(s + "\tdevice\n");
                }
                Console.Write("\n");
                return 0;
            }
            if (args.Length == 1 && args[0] == "wait-for-device")
            {
                while (Serials().Length == 0)
                {
                    Thread.Sleep(300);
                }
                return 0;
            }
            if (args.Length >= 3 && args[0] == "-s")
            {
                string phone = Path.Combine(PhonesDir(), args[1]);
                if (!Directory.Exists(phone))
                {
                    Console.Error.WriteLine("error: device '" + args[1] + "' not found");
                    return 1;
                }
                return Run(phone, args.Skip(2).ToArray());
            }
            Console.Error.WriteLine("error: unknown command " + string.Join(" ", args));
            return 1;
        }

        static int Run(string phone, string[] cmd)
        {
            if (cmd.Length == 2 && cmd[0] == "shell" && cmd[1] == "getprop")
            {
                string props = Path.Combine(phone, "getprop.txt");
                if (File.Exists(props))
                {
                    Console.Write(File.ReadAllText(props));
                }
                return 0;
            }
            if (cmd.Length == 3 && cmd[0] == "push")
            {
                if (!File.Exists(cmd[1]))
                {
                    Console.Error.WriteLine("adb: error: cannot stat '" + cmd[1] + "': No such file or directory");
                    return 1;
                }
                string dest = Path.Combine(phone, cmd[2].TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(cmd[1], dest, true);
                Console.WriteLine(cmd[1] + ": 1 file pushed.");
                return 0;
            }
            if (cmd.Length >= 3 && cmd[0] == "shell" && (cmd[1] == "input" || cmd[1] == "am"))
            {
                File.AppendAllText(Path.Combine(phone, "shell.log"), string.Join(" ", cmd.Skip(1)) + "\n");
                return 0;
            }
            Console.Error.WriteLine("error: unknown command " + string.Join(" ", cmd));
            return 1;
        }
    }
}
