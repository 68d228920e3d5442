// Stand-in for the JDK's bin\jarsigner.exe: runs the jarsigner on PATH with the same arguments.
using System;
using System.Diagnostics;
using System.Linq;

namespace Jarsigner
{
    internal static class Program
    {
        /// <summary>
        /// The caller takes any standard output as a failure, as the old jarsigner printed nothing on success;
        /// so the output of a successful signing goes to standard error.
        /// </summary>
        private static int Main(string[] args)
        {
            var startInfo = new ProcessStartInfo("jarsigner", string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                (process.ExitCode == 0 ? Console.Error : Console.Out).Write(output);
                return process.ExitCode;
            }
        }
    }
}
