/*
 * Waits for a named process with a given window title to exit, then runs a batch file from the
 * temp folder with the extract path as its argument, via a hidden cmd window; the batch file is
 * first moved from beside this executable into temp.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

namespace InstallerHelper
{
    class Program
    {
        static readonly string BAT_FILE_NAME = "rm_tmp.bat";
        static readonly int WAIT_TIMEOUT_MSEC = 600000;
        static readonly string FILE_PATH_ON_EXTRACTED = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), BAT_FILE_NAME);
        static readonly string FILE_PATH_ON_WORKING = Path.Combine(Path.GetTempPath(), BAT_FILE_NAME);

        static void Main(string[] args)
        {
            // With any other argument count the program exits without touching files.
            if (args.Length != 3)
            {
                return;
            }

            var extractPath = args[0];
            var processName = args[1];
            var title = args[2];

            args.ToList().ForEach(Console.WriteLine);

            // 一度消す
            if (File.Exists(FILE_PATH_ON_WORKING))
            {
                File.Delete(FILE_PATH_ON_WORKING);
            }
            // File.Move throws if the batch file is absent beside the executable.
            File.Move(FILE_PATH_ON_EXTRACTED, FILE_PATH_ON_WORKING);

            // SingleOrDefault throws when more than one process matches both name and title; no
            // match leaves process null, so nothing is launched.
            var process = Process.GetProcesses().SingleOrDefault(p => p.ProcessName == processName && p.MainWindowTitle == title);
            process?.WaitForExit(WAIT_TIMEOUT_MSEC);
            // True only if the process exited within the 600000 ms (ten minute) wait.
            if (process?.HasExited == true)
            {
                LaunchRemoveTempProcess(extractPath);
            }
        }

        static void LaunchRemoveTempProcess(string dirName)
        {
            // batを実行するのに出力しないプロセスがない。。。
            var startInfo = new ProcessStartInfo()
            {
                FileName = "cmd.exe",
                WorkingDirectory = Path.GetTempPath(),
                Arguments = @"/c .\" + BAT_FILE_NAME + " \"" + dirName + "\"",
                UseShellExecute = false,
                CreateNoWindow = true
            };

            Process.Start(startInfo);
        }
    }
}
