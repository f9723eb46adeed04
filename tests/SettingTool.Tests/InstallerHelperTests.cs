/*
 * Runs InstallerHelper.exe from the test output folder inside this process and checks the disk
 * afterwards: with three arguments, rm_tmp.bat and the extracted folder must be gone once the
 * waited process ends; with two, rm_tmp.bat must stay.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace SettingTool.Tests
{
    public class InstallerHelperTests
    {
        private static readonly string OutputDir = Path.GetDirectoryName(typeof(InstallerHelperTests).Assembly.Location);

        private static void RunInstallerHelper(params string[] args)
        {
            // Calls the helper's Main directly, so any exception from it arrives wrapped in
            // TargetInvocationException.
            var main = Assembly.LoadFrom(Path.Combine(OutputDir, "InstallerHelper.exe")).EntryPoint;
            main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void DeletesExtractedFolderAfterWaitedProcessExits()
        {
            // Mono waits only for processes started by the same runtime, so the test starts it; the folder name has a space.
            var stubs = Path.GetFullPath(Path.Combine(OutputDir, "..", "..", "..", "..", "..", "stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            var extracted = Path.Combine(Path.GetTempPath(), "extracted " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(extracted, "sub"));
            // A copy of sleep named "iw" plus a random number gives the waited process a distinct
            // name.
            var name = "iw" + new Random().Next(100000);
            File.Copy("/bin/sleep", Path.Combine(extracted, name));
            // At most four runs: the filter lets attempts 0 to 2 retry once the throwing process
            // has exited, and a fourth failure propagates. rm_tmp.bat is rewritten before each run
            // because a run is expected to delete it.
            for (var attempt = 0; ; attempt++)
            {
                File.WriteAllText(Path.Combine(OutputDir, "rm_tmp.bat"), "rm -rf \"$1\"\n");
                using (var waited = Process.Start(Path.Combine(extracted, name), "1"))
                {
                    try
                    {
                        RunInstallerHelper(extracted, name, waited.MainWindowTitle);
                        break;
                    }
                    catch (TargetInvocationException e) when (e.InnerException is InvalidOperationException && attempt < 3)
                    {
                        // Under Mono, reading the name of a process that exits during the listing throws.
                        waited.WaitForExit();
                    }
                }
            }

            Assert.False(File.Exists(Path.Combine(OutputDir, "rm_tmp.bat")));
            // Polls for up to 5 seconds (50 times 100 ms) until the folder disappears.
            for (var i = 0; i < 50 && Directory.Exists(extracted); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.False(Directory.Exists(extracted));
        }

        [Fact]
        public void DoesNothingWithWrongArgumentCount()
        {
            File.WriteAllText(Path.Combine(OutputDir, "rm_tmp.bat"), "exit 0\n");

            RunInstallerHelper("a", "b");

            Assert.True(File.Exists(Path.Combine(OutputDir, "rm_tmp.bat")));
        }
    }
}
