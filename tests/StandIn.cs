using System;
using System.Diagnostics;
using System.IO;

namespace QuateTec.Tests
{
    /// <summary>The stand-in device program on a port of the test's own, ended with the test.</summary>
    sealed class StandIn : IDisposable
    {
        readonly Process process;

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries' folder until one holds QuateTec.sln. TrimEnd
                // drops a trailing slash, so GetDirectoryName goes up a level instead of only
                // stripping the slash.
                while (!File.Exists(Path.Combine(dir, "QuateTec.sln")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        public string PortName { get; }

        /// <param name="arguments">the stand-in's options besides the port, e.g. "--profile 7.0 --speed 30"</param>
        public StandIn(int port, string arguments)
        {
            PortName = "/dev/ttyUSB" + port;
            var start = new ProcessStartInfo("mono", Path.Combine(Root, "stubs/NanoMICStandIn/bin/Debug/net48/NanoMICStandIn.exe") + " --port " + port + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            process = Process.Start(start);
            string line;
            // Skips startup lines until one contains " on /dev/ttyUSB<port>"; null means the
            // output ended before that.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains(" on " + PortName)) { }
            if (line == null)
                throw new InvalidOperationException("the stand-in device did not start on " + PortName);
            new System.Threading.Thread(() => { while (process.StandardOutput.ReadLine() != null) { } }) { IsBackground = true }.Start();
        }

        /// <summary>A line typed on the stand-in's console, e.g. "speed 30" or "error 0x100000".</summary>
        public void Send(string command) => process.StandardInput.WriteLine(command);

        public void Dispose()
        {
            try
            {
                Send("quit");
                if (!process.WaitForExit(5000))
                    process.Kill();
            }
            catch (InvalidOperationException) { }
            process.Dispose();
        }
    }
}
