// Stand-in for the telephone system unit (a device, not rebuilt): command-line start.
// Used for the README's start and by the tests.
using System;
using System.IO;
using System.Threading;

namespace UnitStandIn
{
    internal static class Program
    {
        /// <summary>mono UnitStandIn.exe &lt;rules.json&gt; [port]: prints the transcript and runs until killed.</summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono UnitStandIn.exe <rules.json> [port]");
                return 2;
            }
            var json = File.ReadAllText(args[0]);
            var port = args.Length > 1 ? int.Parse(args[1]) : Scenario.Parse(json).Port ?? 51003;
            using (StandIn.Start(json, port, line => { Console.WriteLine(line); Console.Out.Flush(); }))
            {
                Console.Error.WriteLine($"UnitStandIn listening on 127.0.0.1:{port}");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
