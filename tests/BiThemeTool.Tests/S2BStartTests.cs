/*
 * Runs the S2B.exe console converter as a child process. One test starts it in an empty folder and
 * expects its step text and the notice that ssf holds no skins. RunS2B is also used by the
 * conversion tests to drive the converter and capture its output.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BiThemeTool.Tests
{
    public class S2BStartTests
    {
        [Fact]
        public void S2BStartsAndPrintsItsSteps()
        {
            string dir = Path.Combine(Path.GetTempPath(), "s2b_start_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string output = RunS2B(dir, 30000);
            Assert.Contains("步骤", output);
            Assert.Contains("ssf文件夹下没有搜狗主题", output);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Runs S2B.exe in dir, pressing Enter at its two prompts, and gives what it printed; it must
        /// end within timeoutMs.
        /// </summary>
        internal static string RunS2B(string dir, int timeoutMs)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(S2BStartTests).Assembly.Location), "S2B.exe");
            ProcessStartInfo psi = new ProcessStartInfo(exe)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process p = Process.Start(psi))
            {
                // One Enter for each prompt; closing input then ends any later read instead of
                // leaving it waiting.
                p.StandardInput.Write("\n\n");
                p.StandardInput.Close();
                // ReadToEnd returns only when the process closes its output, so the timeout below
                // covers only the exit after that.
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(timeoutMs));
                return output;
            }
        }
    }
}
