// Stand-in for processkiller.exe: processkiller "<program.exe>" "<marker file>" ends that program, then writes the marker file.
using System.Diagnostics;
using System.IO;

namespace ProcessKiller
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(args[0])))
            {
                process.Kill();
                process.WaitForExit();
            }
            File.WriteAllText(args[1], string.Empty);
            return 0;
        }
    }
}
