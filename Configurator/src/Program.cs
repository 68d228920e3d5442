using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Interop;
using Microsoft.Win32;
using Configurator.UI.Forms;
using Configurator.Utils;
using LanguageUtilities;

namespace Configurator
{
    /// <summary>
    /// The program's start and the application-wide state: the interface language, the .apc
    /// file association and the crash report.
    /// </summary>
    public static class Program
    {
        private const string ApcExtension = ".apc";
        private const string ApcProgId = "Configurator.apc";
        private const string AssociateArgument = "/associate";

        private static Language _language;

        /// <summary>
        /// Raised after <see cref="Language"/> has been replaced.
        /// </summary>
        public static event EventHandler LanguageChanged;

        /// <summary>
        /// Gets or sets the interface language. Setting it remembers the file in the settings
        /// and raises <see cref="LanguageChanged"/>.
        /// </summary>
        public static Language Language
        {
            get { return _language; }
            set
            {
                _language = value;
                Settings.Current.LanguageFileName = Path.GetFileName(value.Path);
                if (LanguageChanged != null)
                    LanguageChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the language file shipped beside the program.
        /// </summary>
        public static string ShippedLanguageFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.DefaultLanguageFileName); }
        }

        [STAThread]
        private static void Main(string[] args)
        {
            // The elevated copy started by Associate only writes the association.
            if (args.Length == 1 && args[0] == AssociateArgument)
            {
                Environment.ExitCode = WriteAssociation() ? 0 : 1;
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => ReportCrash(e.Exception);

            LoadSettings();
            Language = LoadLanguage(Settings.Current.LanguageFilePath);
            try
            {
                CreateWpfApplication();
            }
            catch (Exception e)
            {
                // Without WPF (Mono) the WinForms windows still run.
                Log.LogError(Log.Level.Warn, "WPF application could not be created", e);
            }
            HelpStructure.Initialize();
            AutoSaveManager.ApplySettings();
            UI.Utils.L9Structures.ModulesManager.Start();

            var mainForm = new MainForm();
            if (args.Length > 0)
                mainForm.Shown += (s, e) => mainForm.Open(args[0]);
            try
            {
                mainForm.Show();
            }
            catch (Exception e)
            {
                // Windows raises Shown from the message loop, which passes a failure to
                // ThreadException; Mono raises it here, before the loop runs.
                ReportCrash(e);
            }
            Application.Run(mainForm);
            UI.Utils.L9Structures.L9ConstructionsUpdater.Stop();

            Settings.Save();
        }

        /// <summary>
        /// Logs an exception that no code handled and offers to send the crash report.
        /// </summary>
        private static void ReportCrash(Exception exception)
        {
            Log.LogError(Log.Level.Error, "Unhandled exception", exception);
            try
            {
                SendCrushReport(exception.Message);
            }
            catch (Exception e)
            {
                // Without WPF (Mono) there is no report window; the log keeps the error.
                Log.LogError(Log.Level.Error, "Crash report window could not be shown", e);
            }
        }

        /// <summary>
        /// Loads the settings file, or creates the default settings when it is absent or
        /// can't be read; a file that can't be read sets <see cref="Settings.CorruptedFile"/>.
        /// </summary>
        public static void LoadSettings()
        {
            if (Settings.FileExists)
            {
                try
                {
                    Settings.Load();
                    return;
                }
                catch (Exception e)
                {
                    Log.LogError(Log.Level.Error, "Settings file is corrupted", e);
                    Settings.CorruptedFile = true;
                }
            }
            Settings.CreateSample();
        }

        /// <summary>
        /// Loads the language file, or the default one when it is missing. The default language
        /// file is copied from the one shipped with the program when the languages folder lacks it.
        /// </summary>
        public static Language LoadLanguage(string fileName)
        {
            if (!File.Exists(Settings.DefaultLanguageFilePath))
            {
                Directory.CreateDirectory(Settings.LanguagesFolder);
                File.Copy(ShippedLanguageFilePath, Settings.DefaultLanguageFilePath);
            }
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                fileName = Settings.DefaultLanguageFilePath;
            return Language.Load(fileName);
        }

        /// <summary>
        /// Creates the WPF application object that resolves the pack URIs of the WPF windows.
        /// </summary>
        private static void CreateWpfApplication()
        {
            new System.Windows.Application { ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown };
        }

        /// <summary>
        /// Shows the bug report window over the main window.
        /// </summary>
        /// <param name="title">The message shown above the report, or null.</param>
        public static void SendCrushReport(string title)
        {
            var window = new BugReportWindow(title ?? "");
            new WindowInteropHelper(window).Owner = MainForm.Current.Handle;
            window.ShowDialog();
        }

        #region File association

        private static string OpenCommand
        {
            get { return string.Format("\"{0}\" \"%1\"", Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Gets whether .apc files are opened by this program.
        /// </summary>
        public static bool IsAssociated()
        {
            using (RegistryKey extension = Registry.ClassesRoot.OpenSubKey(ApcExtension))
            using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(ApcProgId + @"\shell\open\command"))
            {
                return extension != null && command != null
                    && ApcProgId.Equals(extension.GetValue(null))
                    && OpenCommand.Equals(command.GetValue(null) as string, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Makes this program open .apc files. Without administrator rights under UAC it asks
        /// for them by starting an elevated copy of itself.
        /// </summary>
        /// <returns>Whether the association was written.</returns>
        public static bool Associate()
        {
            if (!HasOSUAC() || IsAdministrator())
                return WriteAssociation();
            try
            {
                var startInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().Location, AssociateArgument) { Verb = "runas", UseShellExecute = true };
                using (Process process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception e)
            {
                // The user declined elevation.
                Log.LogError(Log.Level.Warn, "File association was not elevated", e);
                return false;
            }
        }

        private static bool WriteAssociation()
        {
            try
            {
                using (RegistryKey extension = Registry.ClassesRoot.CreateSubKey(ApcExtension))
                    extension.SetValue(null, ApcProgId);
                using (RegistryKey command = Registry.ClassesRoot.CreateSubKey(ApcProgId + @"\shell\open\command"))
                    command.SetValue(null, OpenCommand);
                return true;
            }
            catch (Exception e)
            {
                Log.LogError(Log.Level.Error, "File association failed", e);
                return false;
            }
        }

        #endregion

        #region System information

        /// <summary>
        /// Gets whether the system has User Account Control (Windows Vista and later).
        /// </summary>
        public static bool HasOSUAC()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// Gets whether the program runs with administrator rights.
        /// </summary>
        public static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Gets the program version with the given number of fields.
        /// </summary>
        public static string GetVersionString(int fieldCount)
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(fieldCount);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct StockIconInfo
        {
            public uint cbSize;
            public IntPtr hIcon;
            public int iSysIconIndex;
            public int iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetStockIconInfo(StockIconIdentifier siid, StockIconOptions uFlags, ref StockIconInfo psii);

        /// <summary>
        /// Gets a system stock icon; with <see cref="StockIconOptions.Handle"/> the result is its HICON.
        /// </summary>
        public static IntPtr GetStockIcon(StockIconIdentifier identifier, StockIconOptions flags)
        {
            var info = new StockIconInfo { cbSize = (uint)Marshal.SizeOf(typeof(StockIconInfo)) };
            Marshal.ThrowExceptionForHR(SHGetStockIconInfo(identifier, flags, ref info));
            return info.hIcon;
        }

        #endregion
    }
}
