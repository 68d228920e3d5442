using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Common;
using Configurator.Configuration;
using Configurator.UI.Forms;
using OpenNETCF.Desktop.Communication;

namespace Configurator.Utils.EmulationSdk
{
    /// <summary>
    /// Represents wrapper over command-line and 'non-SDK' functions
    /// </summary>
    internal class EmulatorSdk
    {
        /// <summary>
        /// Represents Agent+ Handheld Emulator (Windows CE)
        /// </summary>
        private static readonly EmulatorSdk _winMobile = new EmulatorSdk(WinMobileCopyAssembly, WinMobileRunSolvoRia, () => BringWindowToTop(WinMobile_EmulatorWindowClassName));

        /// <summary>
        /// Represents Agent+ Phone Emulator (Android)
        /// </summary>
        private static readonly EmulatorSdk _android = new EmulatorSdk(AndroidCopyAssembly, AndroidRunSolvoRia, () => BringWindowToTop(Android_EmulatorWindowClassName));

        /// <summary>
        /// File name of Windows CE's remote file copy file (see Microsoft's KB 156667)
        /// </summary>
        private const string WinMobile_CopyUtilityName = "CECopy.exe";

        /// <summary>
        /// Folder on the device that Agent+ (Windows CE version) resides in
        /// </summary>
        private const string WinMobile_DestinationFolder = @"\Program Files\agentp2";

        /// <summary>
        /// File name of Windows CE's remote control utility file (see Microsoft's KB 157445)
        /// </summary>
        private const string WinMobile_RunUtilityName = "RapiStart.exe";

        /// <summary>
        /// URI of SolvoRia EXE on Windows CE device
        /// </summary>
        private const string WinMobile_SolvoRiaStartUri = @"\Program Files\agentp2\aplbrs.exe";

        private const string WinMobile_EmulatorWindowClassName = "LCDDisplay";

        private const string WinMobile_ProcessKillerStartUri = @"\Program Files\agentp2\processkiller.exe";
        private const string WinMobile_TmpFile = @"\Program Files\agentp2\tmp.tmp";

        /// <summary>
        /// Represents name of file with process killer utility
        /// </summary>
        private const string WinMobile_ProcessKillerFolder = "processkiller.exe";

        /// <summary>
        /// Folder on the device that Agent+ (Android version) resides in
        /// </summary>
        private const string Android_APFolder = "/data/data/ru.solvoria.agentp2/";

        /// <summary>
        /// APB destination in folder on Android device
        /// </summary>
        private const string Android_AssemblyDestination = "/data/data/ru.solvoria.agentp2/config.apb";

        /// <summary>
        /// URI of SolvoRia Activity on Android device
        /// </summary>
        private const string Android_SolvoRiaStartUri = @"ru.solvoria.agentp2/ru.solvoria.agentp2.AgentP2";

        /// <summary>
        /// Package name of SolvoRia on Android device
        /// </summary>
        private const string Android_SolvoRiaPackageName = @"ru.solvoria.agentp2";

        internal const string Android_EmulatorWindowClassName = "SDL_app";

        /// <summary>
        /// Utility that allows to copy files from and to Android device or emulator
        /// </summary>
        private const string Android_UtilityRelativePath = @"platform-tools\adb.exe";

        private readonly copyAssembly _copyAssembly;

        private readonly Func<bool> _runSolvoRia;

        private readonly Func<bool> _bringEmulatorWindowToTop;
            
        [DllImport("user32", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(int hWnd, int nCmdShow);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Runs given utility
        /// </summary>
        /// <param name="utilityPath">Path to utility</param>
        /// <param name="arguments">Arguments to utility</param>
        /// <param name="waitMilliseconds">Max time for ron the utility</param>
        /// <returns>Utility result code</returns>
        public static int RunUtility(string utilityPath, string arguments, int waitMilliseconds = -1)
        {
            // Discarded; this overload exists for callers that only need the exit code.
            string stdOutput;
            string stdError;

            return RunUtility(utilityPath, arguments, out stdOutput, out stdError, waitMilliseconds);
        }

        /// <summary>
        /// Runs given utility
        /// </summary>
        /// <param name="utilityPath">Path to utility</param>
        /// <param name="arguments">Arguments to utility</param>
        /// <param name="stdOutput">Output of utility</param>
        /// <param name="stdError">Error of utility</param>
        /// <param name="waitMilliseconds">Max time for ron the utility</param>
        /// <param name="waitForExit">Indicates whether to wait for utility exit</param>
        /// <returns>Utility result code</returns>
        public static int RunUtility(string utilityPath, string arguments, out string stdOutput, out string stdError, int waitMilliseconds = -1, bool waitForExit = true)
        {
            // Discarded; the process object is only exposed by the overload that returns it.
            Process process;

            return RunUtility(utilityPath, arguments, out stdOutput, out stdError, out process, waitMilliseconds, waitForExit);
        }

        /// <summary>
        /// Runs given utility
        /// </summary>
        /// <param name="utilityPath">Path to utility</param>
        /// <param name="arguments">Arguments to utility</param>
        /// <param name="stdOutput">Output of utility</param>
        /// <param name="stdError">Error of utility</param>
        /// <param name="waitMilliseconds">Max time for ron the utility</param>
        /// <param name="waitForExit">Indicates whether to wait for process exit</param>
        /// <param name="process"> Sets the value of the process</param> 
        /// <returns>Utility result code</returns>
        public static int RunUtility(string utilityPath, string arguments, out string stdOutput, out string stdError, out Process process, int waitMilliseconds = -1, bool waitForExit = true)
        {
            // Both arguments go straight into ProcessStartInfo, so null is rejected up front.
            if (utilityPath == null)
                throw new ArgumentNullException("utilityPath");
            if (arguments == null)
                throw new ArgumentNullException("arguments");
            var isWaitingTimeIsOver = false;
            // Redirection requires UseShellExecute to be false; CreateNoWindow keeps console tools
            // from flashing a window over the UI.
            var startInfo = new ProcessStartInfo(utilityPath, arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            try
            {
                // When waitForExit is false the process is only built, never started here, so the
                // caller receives an unstarted Process and the method returns 0.
                process = new Process { StartInfo = startInfo };
                if (waitForExit)
                {
                    process.Start();
                }
            }
            catch (FileNotFoundException e)
            {
                // ReSharper disable once RedundantNameQualifier
                throw new UtilityNotFoundException(e);
            }
            catch (Win32Exception e)
            {
                // Win32Exception is what Process.Start throws when the executable path cannot be
                // resolved, so it is reported as a missing utility.
                throw new UtilityNotFoundException(utilityPath, e);
            }
            stdOutput = "";
            stdError = "";
            if (waitForExit)
            {
                // Both streams are drained on separate threads; reading one to the end while the
                // child blocks on a full buffer for the other would deadlock.
                var standardOutputFunc = new Func<string>(process.StandardOutput.ReadToEnd);
                var standardErrorFunc = new Func<string>(process.StandardError.ReadToEnd);

                var resultOutput = standardOutputFunc.BeginInvoke(null, null);
                var resultError = standardErrorFunc.BeginInvoke(null, null);

                // A negative wait means wait without limit; any value from zero up is a hard
                // deadline after which the process is killed.
                if (waitMilliseconds >= 0)
                {
                    if (!process.WaitForExit(waitMilliseconds))
                    {
                        process.Kill();
                        isWaitingTimeIsOver = true;
                    }
                }
                // Called again after Kill so the process has really exited and the reader threads
                // see end of stream before EndInvoke.
                process.WaitForExit();

                stdOutput = standardOutputFunc.EndInvoke(resultOutput);
                stdError = standardErrorFunc.EndInvoke(resultError);


                Log.LogMessage(Log.Level.Debug,
                    isWaitingTimeIsOver ? 
                    $"Run emulator utility: {utilityPath}; Arguments are: {arguments}; StdOutput is: {stdOutput}; StdError is: {stdError}; nProcess was terminated after waiting {waitMilliseconds} milliseconds"
                    : $"Run emulator utility: {utilityPath}; Arguments are: {arguments}; StdOutput is: {stdOutput}; StdError is: {stdError}; Exit code is: {process.ExitCode}");

                // A timed-out run reports -1, which callers treat as failure; otherwise the
                // child's own exit code is passed through.
                return isWaitingTimeIsOver ? -1 : process.ExitCode;
            }
            // Reached only when waitForExit is false: the outputs stay empty and the result does
            // not reflect any execution.
            return 0;
        }

        /// <summary>
        /// Runs selected utility multiple times (if needed)
        /// </summary>
        /// <param name="utilityPath">Path to utility</param>
        /// <param name="arguments">Arguments to utility</param>
        /// <param name="isRestartRequired">Function to determine that app needs restart</param>
        /// <param name="stdOutput">Output of utility</param>
        /// <param name="stdError">Error of utility</param>
        /// <param name="availableMilliseconds">Max time for ron the utility</param>
        /// <returns>Return code of utility</returns>
        private static int CycleRunUtility(string utilityPath, string arguments, Func<string, string, int, bool> isRestartRequired, out string stdOutput, out string stdError, int availableMilliseconds)
        {
            // All attempts share one budget of availableMilliseconds; each retry gets only what
            // remains, e.g. 30000 total with 12000 used leaves 18000.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var result = -1;
            stdOutput = string.Empty;
            stdError = string.Empty;
            var execute = true;
            bool restart;
            do
            {
                //set max waiting time
                var waitMilliseconds = (int)(availableMilliseconds - stopWatch.ElapsedMilliseconds);
                // Once the budget is spent no attempt is started, and result keeps its previous
                // value.
                if (waitMilliseconds > 0)
                    result = RunUtility(utilityPath, arguments, out stdOutput, out stdError, waitMilliseconds);
                // Exceeding the budget ends the loop before the restart check; execute is still
                // true, so the method returns -1.
                if (stopWatch.ElapsedMilliseconds >= availableMilliseconds)
                    break;

                //need to check if app needs restart
                restart = isRestartRequired(stdOutput, stdError, result);
                execute = restart;
            } while (restart);
            // -1 means the budget ran out; otherwise the last attempt's exit code is returned.
            return execute ? -1 : result;
        }

        /// <summary>
        /// Brings window to top
        /// </summary>
        /// <param name="windowClassName">name of window class</param>
        /// <returns>Is window brought to top</returns>
        internal static bool BringWindowToTop(string windowClassName)
        {
            // Only the class name is matched, so the first top-level window of that class is used.
            var window = FindWindow(windowClassName, null);
            if (window != IntPtr.Zero)
            {
                // 1 is SW_SHOWNORMAL, restoring a minimized window before raising it.
                ShowWindow(window.ToInt32(), 1);
                return BringWindowToTop(window);
            }

            return false;
        }

        /// <summary>
        /// Creates path to adb
        /// </summary>
        /// <returns>path to adb</returns>
        private static string GetADBPath()
        {
            try
            {
                // Path.Combine throws ArgumentException for illegal path characters in the
                // configured SDK path; that is reported as a missing utility.
                return Path.Combine(Settings.Current.AndroidSDKPath, Android_UtilityRelativePath);
            }
            catch (ArgumentException e)
            {
                // Plain concatenation is used only to build the message, since Combine has just
                // failed on the same input.
                throw new UtilityNotFoundException(Settings.Current.AndroidSDKPath + Android_UtilityRelativePath, e);
            }
        }

        /// <summary>
        /// Copies assembly to Android AP folder
        /// </summary>
        /// <param name="pathToAssembly">Path to assembly</param>
        /// <param name="errorMsg">Message of error</param>
        /// <returns>Is copying was successfull</returns>
        private static bool AndroidCopyAssembly(string pathToAssembly, out string errorMsg) 
        {
            errorMsg = "";
            if (pathToAssembly == null)
                throw new ArgumentNullException("pathToAssembly");

            // A successful cd prints nothing, so any output means the app folder is absent and the
            // app is taken as not installed.
            var arguments = $"shell cd {Android_APFolder}";
            var utilityPath = GetADBPath();
            string stdOutput, stdError;
            RunUtility(utilityPath, arguments, out stdOutput, out stdError, 30000);

            if (stdOutput.Length > 0)
            {
                errorMsg = Program.Language["MsgAplusNotInstalled"];
                return false;
            }

            // -e targets the emulator only; wait-for-device blocks until it is online, within the
            // 30000 ms limit.
            arguments =
                $"-e wait-for-device push {CommandLine.Enquote(pathToAssembly)} {CommandLine.Enquote(Android_AssemblyDestination)}";
            
            return RunUtility(utilityPath, arguments, 30000) == 0;
        }

        /// <summary>
        /// Runs Agent+ on Android device
        /// </summary>
        /// <returns>true if run was successful</returns>
        private static bool AndroidRunSolvoRia() 
        {
            //command-line string
            var arguments = $"wait-for-device shell am start -n {CommandLine.Enquote(Android_SolvoRiaStartUri)}";
            var utilityPath = GetADBPath();

            //kill Agent+ process if exist
            var stdArguments = "wait-for-device shell ps";
            string stdOutput;
            string stdError;
            // RunUtility returns -1 on timeout, so the process list is parsed only when ps
            // finished in time.
            if (RunUtility(utilityPath, stdArguments, out stdOutput, out stdError, 30000) >= 0)
            {
                // Lines from adb shell end in "\r\r\n" because of the device's newline
                // translation, so this sequence is the record separator.
                var processRecords = stdOutput.Split(new[] { "\r\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var processRecord in processRecords)
                {
                    var processRecordParams = processRecord.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // In ps output the process name is the ninth column and the PID the second;
                    // shorter lines, such as the header, are skipped.
                    if (processRecordParams.Length >= 9 && processRecordParams[8] == Android_SolvoRiaPackageName)
                    {
                        stdArguments = string.Format("wait-for-device shell kill {0}", processRecordParams[1]);
                        RunUtility(utilityPath, stdArguments, out stdOutput, out stdError, 30000);
                        // Only the first matching process is killed.
                        break;
                    }
                }
            }

            //run Agent+ on device
            var startFunc =
                new Func<string, string, int, bool>((output, error, result) =>
                {
                    // Specific bug occurs with start Agent+ on Android very first time after adb server strarting
                    // It fixed by running adb command and next command comes to emulator correctly
                    return output.Contains("android.util.AndroidException: Can't connect to activity manager; is the system running?");
                });
            
            // Restarts the start command while the activity manager is unreachable, within a 30000
            // ms total budget.
            var resultCode = CycleRunUtility(utilityPath, arguments, startFunc, out stdOutput, out stdError, 30000) == 0;

            // am start can exit with 0 yet print an "Error type" line when the activity cannot be
            // launched, so the output is checked as well.
            if (stdOutput.ToLower().Contains("error type"))
                return false;
            return resultCode;
        }

        /// <summary>
        /// Installs .apk
        /// </summary>
        /// <param name="filePath">Path to apk file</param>
        /// <param name="process">Running process</param>
        /// <param name="waitForExit">Determines if needed to wait for process end</param>
        /// <returns>true if install was successful</returns>
        internal static bool AndroidInstall(string filePath, out Process process, bool waitForExit = true)
        {
            // An empty path is passed unquoted, so adb receives no file argument.
            var arguments = $"wait-for-device install {(string.IsNullOrEmpty(filePath) ? filePath : CommandLine.Enquote(filePath))}";
            var utilityPath = GetADBPath();
            string stdOutput;
            string stdError;
            // adb install can exit normally while printing INSTALL_FAILED, so success requires
            // both a non-negative result and no such marker.
            return RunUtility(utilityPath, arguments, out stdOutput, out stdError, out process, 30000, waitForExit) >= 0 && stdOutput.IndexOf("INSTALL_FAILED") < 0;
        }

        /// <summary>
        /// Uninstall the .apk
        /// </summary>
        /// <param name="proc">Running process</param>
        /// <param name="waitForExit">Determines if needed to wait for process end</param>
        /// <returns>true if uninstall was successful</returns>
        internal static bool AndroidUnistall(out Process proc, bool waitForExit = true)
        {
            // Removes the app by package name; no apk path is needed.
            string arguments = $"wait-for-device uninstall {@Android_SolvoRiaPackageName}";
            var utilityPath = GetADBPath();
            string stdOutput;
            string stdError;
            RunUtility(utilityPath, arguments, out stdOutput, out stdError, out proc, 30000, waitForExit);
            // Only the output is examined; with waitForExit false the output is empty, so this
            // always returns true.
            return stdOutput.IndexOf("Failure") < 0;
        }

        /// <summary>
        /// Copies assembly from pathToAssembly to WinMobile default folder
        /// </summary>
        /// <param name="pathToAssembly">current config</param>
        /// <param name="errorMsg">Error message</param>
        /// <returns>true if copy was successful</returns>
        private static bool WinMobileCopyAssembly(string pathToAssembly, out string errorMsg)
        {
            errorMsg = "";
            if (pathToAssembly == null)
                throw new ArgumentNullException("pathToAssembly");
            // The target file name is "config" plus the project extension, inside the app folder.
            var destinationPath = WinMobile_DestinationFolder + @"\config" + Settings.ExecMachProjectExtention;
            var rapi = new RAPI();
            try
            {
                // Asks the user until a device is present, or fails if they decline.
                if (!ConnectDevice())
                    return false;
                rapi.Connect(true, 20);
                if (!rapi.Connected)
                    return false;
                try
                {
                    // Putting the killer utility on the device is best effort; if it fails the
                    // copy of the configuration still proceeds.
                    var processKillerNameFile = Path.Combine(Application.StartupPath, WinMobile_ProcessKillerFolder);
                    if (!rapi.DeviceFileExists(WinMobile_ProcessKillerStartUri))
                        rapi.CopyFileToDevice(processKillerNameFile, WinMobile_ProcessKillerStartUri, true);
                }
                catch { }

                // The killer stops aplbrs.exe before its configuration is overwritten; the copy
                // waits for its marker tmp.tmp, which WinMobileRunSolvoRia later removes.
                WinMobileRunApp(WinMobile_ProcessKillerStartUri, "aplbrs.exe", WinMobile_TmpFile);
                var now = DateTime.Now;
                while (!rapi.DeviceFileExists(WinMobile_TmpFile) && (DateTime.Now - now).TotalSeconds < 30)
                    Application.DoEvents();
                rapi.CopyFileToDevice(pathToAssembly, destinationPath, true);
                rapi.Disconnect();
                return true;
            }
            catch
            {
                if (rapi.Connected)
                    rapi.Disconnect();
                return false;
            }
        }

        /// <summary>
        /// Connects device
        /// </summary>
        /// <returns></returns>
        private static bool ConnectDevice()
        {
            // Only DevicePresent is polled; each "Yes" retries the check, and "No" and "Cancel"
            // both abort.
            var rapi = new RAPI();
            while (!rapi.DevicePresent)
            {
                var res = MessageBox.Show(Program.Language["MsgCopyConfigAgain"], Program.Language["MsgNoDeviceConnected"], MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Cancel || res == DialogResult.No)
                    return false;
            } 
            return true;
        }

        /// <summary>
        /// Runs Agent+ on WinMobile device
        /// </summary>
        /// <returns>true if running was successful</returns>
        private static bool WinMobileRunSolvoRia()
        {
            var rapi = new RAPI();
            try
            {
                rapi.Connect(true, 20);
            }
            catch { }
            var now = DateTime.Now;
            // Waits up to 30 seconds for the killer's marker file, pumping UI messages so the form
            // stays responsive.
            while (rapi.Connected && !rapi.DeviceFileExists(WinMobile_TmpFile) && (DateTime.Now - now).TotalSeconds < 30)
                Application.DoEvents();
            try
            {
                // The marker is removed so the next run waits for a fresh one; a missing file is
                // ignored.
                rapi.DeleteDeviceFile(WinMobile_TmpFile);
            }
            catch { }
            if (rapi.Connected)
                rapi.Disconnect();
            return WinMobileRunApp(WinMobile_SolvoRiaStartUri);
        }

        /// <summary>
        /// Run app on Windows Mobile device
        /// </summary>
        /// <param name="app">File name or path to device application</param>
        /// <param name="param1">Program parameter 1</param>
        /// <param name="param2">Program parameter 2</param>
        /// <returns>true if run was successful</returns>
        private static bool WinMobileRunApp(string app, string param1 = null, string param2 = null)
        {
            var rapi = new RAPI();
            try
            {
                if (!ConnectDevice())
                    return false;
                rapi.Connect(true, 20);
                if (!rapi.Connected)
                    return false;
                // Both parameters are quoted and passed as two arguments; param2 is used only when
                // param1 is given.
                if (param1 != null)
                    rapi.CreateProcess(app, "\"" + param1 + "\" \"" + param2 + "\"");
                else
                    rapi.CreateProcess(app);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Represents Emulation SDK
        /// </summary>
        /// <param name="copyAssembly">Copy assembly section (generally in .APB)</param>
        /// <param name="runSolvoRia">Run Agent+ on Emulator</param>
        /// <param name="bringEmulatorWindowToTop">Bring emulator window to top</param>
        private EmulatorSdk(copyAssembly copyAssembly, Func<bool> runSolvoRia, Func<bool> bringEmulatorWindowToTop)
        {
           
            _copyAssembly = copyAssembly;
            _runSolvoRia = runSolvoRia;
            _bringEmulatorWindowToTop = bringEmulatorWindowToTop;
        }

        /// <summary>
        /// Represents Windows Mobile emulator SDK instance
        /// </summary>
        public static EmulatorSdk WinMobile { get { return _winMobile; } }

        /// <summary>
        /// Represents Android emulator SDK instance
        /// </summary>
        public static EmulatorSdk Android { get { return _android; } }

        /// <summary>
        /// Copy assembly to emulator SD card
        /// </summary>
        /// <param name="pathToAssembly">Path to agent+ configuration assembly</param>
        /// <param name="errorMsg">Error message on error occured</param>
        /// <returns>true on success, false otherwise</returns>
        public bool CopyAssembly(string pathToAssembly, out string errorMsg)
        {
            return _copyAssembly(pathToAssembly, out errorMsg);
        }

        /// <summary>
        /// Runs Agent+ on emulator
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        public bool RunSolvoRia()
        {
            return _runSolvoRia();
        }

        /// <summary>
        /// Bring emulator window to top
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        public bool BringEmulatorWindowToTop()
        {
            // Marshals to the UI thread because window calls are made from the form's thread.
            return (bool)MainForm.Current.Invoke(new Func<bool>(_bringEmulatorWindowToTop));
        }

        /// <summary>
        /// Install Android application
        /// </summary>
        /// <param name="path">Path to apk file</param>
        /// <param name="process">Current process</param>
        /// <returns>true if install was successful</returns>
        public bool InstallApplication(string path, out Process process)
        {
            // Does not wait, so the result reflects only whether the command was set up and the
            // caller must start or monitor the process.
            return AndroidInstall(path, out process, false);
        }

        /// <summary>
        /// Uninstall Agent+ application
        /// </summary>
        /// <param name="process">Current process</param>
        /// <returns>true if uninstall was successful</returns>
        public bool UnistallApplication(out Process process)
        {
            return AndroidUnistall(out process, false);
        }

        /// <summary>
        /// Represents delegate for copying config file to emulator
        /// </summary>
        /// <param name="sourceFile">Source file path</param>
        /// <param name="errorMsg">Error message in case of error</param>
        /// <returns>true on success, false otherwise</returns>
        private delegate bool copyAssembly(string sourceFile, out string errorMsg);
    }
}
