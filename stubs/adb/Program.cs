// Stand-in for adb: push, shell (cd, ps, kill, am start), install and uninstall over the folder <sdk>/device that plays the device.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace Adb
{
    internal static class Program
    {
        /// <summary>Line ends of "adb shell" output, as the device's terminal gives them.</summary>
        private const string ShellNewLine = "\r\r\n";

        /// <summary>The device folder beside platform-tools; the program may name this tool as "platform-tools\adb.exe".</summary>
        private static readonly string Device = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/')), "..", "device"));

        private static int Main(string[] args)
        {
            // "-e" (the emulator) and "wait-for-device" pick and wait for the one device there is.
            var command = args.Where(a => a != "-e" && a != "-d" && a != "wait-for-device").ToArray();
            // Unlike adb, where -d picks a USB device and wait-for-device blocks until a device is
            // attached, this stub drops both, as it does -e.
            switch (command.Length == 0 ? "" : command[0])
            {
                case "push":
                    return Push(command[1], command[2]);
                case "shell":
                    return Shell(command.Skip(1).SelectMany(a => a.Split(' ')).Where(a => a.Length > 0).ToArray());
                case "install":
                    return Install(command[1]);
                case "uninstall":
                    return Uninstall(command[1]);
                default:
                    Console.Error.WriteLine("adb: unknown command " + string.Join(" ", args));
                    return 1;
            }
        }

        private static string OnDevice(string devicePath)
        {
            return Path.Combine(Device, devicePath.TrimStart('/'));
        }

        private static int Push(string localFile, string devicePath)
        {
            if (!File.Exists(localFile) || !Directory.Exists(Path.GetDirectoryName(OnDevice(devicePath))))
            {
                Console.Error.WriteLine("failed to copy '{0}' to '{1}': No such file or directory", localFile, devicePath);
                return 1;
            }
            File.Copy(localFile, OnDevice(devicePath), true);
            return 0;
        }

        private static int Shell(string[] command)
        {
            switch (command[0])
            {
                case "cd":
                    if (!Directory.Exists(OnDevice(command[1])))
                        Console.Write("/system/bin/sh: cd: {0}: No such file or directory{1}", command[1], ShellNewLine);
                    break;
                case "ps":
                    Console.Write("USER     PID   PPID  VSIZE  RSS     WCHAN    PC         NAME" + ShellNewLine);
                    foreach (var process in Processes())
                        Console.Write("u0_a46    {0}  1     123456 23456 ffffffff 00000000 S {1}{2}", Path.GetFileName(process), File.ReadAllText(process), ShellNewLine);
                    break;
                case "kill":
                    if (File.Exists(OnDevice("proc/" + command[1])))
                        File.Delete(OnDevice("proc/" + command[1]));
                    else
                        Console.Write("/system/bin/sh: kill: {0}: No such process{1}", command[1], ShellNewLine);
                    break;
                case "am":
                    // am start -n <package>/<activity>
                    string component = command[command.Length - 1];
                    string package = component.Split('/')[0];
                    Console.Write("Starting: Intent {{ cmp={0} }}{1}", component, ShellNewLine);
                    if (!File.Exists(OnDevice("data/app/" + package + ".apk")))
                        Console.Write("Error type 3{0}Error: Activity class {{{1}}} does not exist.{0}", ShellNewLine, component);
                    else if (!Processes().Any(p => File.ReadAllText(p) == package))
                        StartProcess(package);
                    break;
                default:
                    Console.Write("/system/bin/sh: {0}: not found{1}", command[0], ShellNewLine);
                    break;
            }
            return 0;
        }

        private static string[] Processes()
        {
            string folder = OnDevice("proc");
            return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        }

        private static void StartProcess(string name)
        {
            // Each process gets the next number; the last one given is kept in "last_pid".
            Directory.CreateDirectory(OnDevice("proc"));
            int pid = File.Exists(OnDevice("last_pid")) ? int.Parse(File.ReadAllText(OnDevice("last_pid"))) + 1 : 1001;
            File.WriteAllText(OnDevice("last_pid"), pid.ToString());
            File.WriteAllText(OnDevice("proc/" + pid), name);
        }

        /// <summary>Installs a signed package; its name comes from the (plain text) AndroidManifest.xml.</summary>
        private static int Install(string apkFile)
        {
            string package = null;
            bool signed = false;
            try
            {
                using (var apk = ZipFile.OpenRead(apkFile))
                {
                    var manifest = apk.GetEntry("AndroidManifest.xml");
                    if (manifest != null)
                        using (var reader = new StreamReader(manifest.Open()))
                            package = Regex.Match(reader.ReadToEnd(), "package=\"([^\"]+)\"").Groups[1].Value;
                    signed = apk.Entries.Any(e => e.FullName.StartsWith("META-INF/") && e.FullName.EndsWith(".SF"));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("adb: failed to read " + apkFile + ": " + e.Message);
                return 1;
            }
            if (string.IsNullOrEmpty(package))
                Console.WriteLine("Failure [INSTALL_PARSE_FAILED_NOT_APK]");
            else if (!signed)
                Console.WriteLine("Failure [INSTALL_PARSE_FAILED_NO_CERTIFICATES]");
            else if (File.Exists(OnDevice("data/app/" + package + ".apk")))
                Console.WriteLine("Failure [INSTALL_FAILED_ALREADY_EXISTS]");
            else
            {
                Directory.CreateDirectory(OnDevice("data/app"));
                Directory.CreateDirectory(OnDevice("data/data/" + package));
                File.Copy(apkFile, OnDevice("data/app/" + package + ".apk"));
                Console.WriteLine("Success");
            }
            return 0;
        }

        private static int Uninstall(string package)
        {
            if (!File.Exists(OnDevice("data/app/" + package + ".apk")))
            {
                Console.WriteLine("Failure");
                return 0;
            }
            foreach (var process in Processes().Where(p => File.ReadAllText(p) == package))
                File.Delete(process);
            File.Delete(OnDevice("data/app/" + package + ".apk"));
            if (Directory.Exists(OnDevice("data/data/" + package)))
                Directory.Delete(OnDevice("data/data/" + package), true);
            Console.WriteLine("Success");
            return 0;
        }
    }
}
