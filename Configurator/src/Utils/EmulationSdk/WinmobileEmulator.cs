using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.UI.Forms;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using OpenNETCF.Desktop.Communication;
using Configurator.Utils;

namespace Configurator.Utils.EmulationSdk
{
    /// <summary>
    /// Represents Windows Mobile emulator
    /// </summary>
    class WinmobileEmulator : Emulator
    {
        /// <summary>
        /// Same device paths and names as in EmulatorSdk; both classes must agree on them.
        /// </summary>
        private const string DestinationFolder = @"\Program Files\agentp2";
        private const string SolvoRiaStartUri = @"\Program Files\agentp2\aplbrs.exe";
        private const string EmulatorWindowClassName = "LCDDisplay";
        private const string ProcessKillerStartUri = @"\Program Files\agentp2\processkiller.exe";
        private const string TmpFile = @"\Program Files\agentp2\tmp.tmp";
        private const string ProcessKillerFolder = "processkiller.exe";

        /// <summary>
        /// Fixed names the configuration and database files must carry inside the installer
        /// archive.
        /// </summary>
        private const string ConfigFileName = "00config.004";
        private const string DbFileName = "0000base.005";
        private const string ApTempDirectoryName = "apTmpArch";

        private const string InitConfigName = "agentp2.arm.cab";
        /// <summary>
        /// Seconds to wait for the app executable to appear on the device after the installer
        /// starts.
        /// </summary>
        private const int WaitingTimeout = 120;
        private const string InstallerExtension = ".cab";

        /// <summary>
        /// Bring emulator window to top
        /// </summary>
        /// <returns>true if bring to top was successful</returns>
        protected override bool _bringEmulatorWindowToTop()
        {
            return BringWindowToTop(EmulatorWindowClassName);
        }

        /// <summary>
        /// Copies assembly to WinMobile default folder
        /// </summary>
        /// <param name="pathToAssembly">File path to copy</param>
        /// <param name="errorMsg">Message of exeption</param>
        /// <returns>true if copy was successful</returns>
        public override bool CopyAssembly(out string errorMsg, string pathToAssembly)
        {
            errorMsg = "";
            if (pathToAssembly == null)
                throw new ArgumentNullException("pathToAssembly");
            var destinationPath = DestinationFolder + @"\config" + Settings.ExecMachProjectExtention;
            var rapi = new RAPI();
            try
            {
                if (!ConnectDevice())
                    return false;
                rapi.Connect(true, 20);
                if (!rapi.Connected)
                    return false;
                try
                {
                    var processKillerNameFile = Path.Combine(Application.StartupPath, ProcessKillerFolder);
                    if (!rapi.DeviceFileExists(ProcessKillerStartUri))
                        rapi.CopyFileToDevice(processKillerNameFile, ProcessKillerStartUri, true);
                }
                catch { }

                // The killer is started before the configuration is replaced so the running app
                // releases the file; its marker file tells that it has done so. RunSolvoRia
                // removes the marker.
                RunApp(ProcessKillerStartUri, "aplbrs.exe", TmpFile, false);
                var now = DateTime.Now;
                while (!rapi.DeviceFileExists(TmpFile) && (DateTime.Now - now).TotalSeconds < 30)
                    Application.DoEvents();
                rapi.CopyFileToDevice(pathToAssembly, destinationPath, true);
                rapi.Disconnect();
                return true;
            }
            catch (Exception e)
            {
                // Unlike EmulatorSdk, the exception text is returned to the caller.
                errorMsg = e.Message;
                if (rapi.Connected)
                    rapi.Disconnect();
                return false;
            }
        }

        /// <summary>
        /// Get name for new installer instance
        /// </summary>
        /// <returns>path to the new installer</returns>
        public override string GetTmpInstallerName() 
        {
            // Get temp .cab file path
            var filePath = Path.GetTempFileName();
            // GetTempFileName creates an empty file; renaming it keeps the name unique with the
            // .cab extension.
            try
            {
                // Get .cab file
                File.Move(filePath, filePath + InstallerExtension);
            }
            catch
            {
                //No issue is filetype didn't change
            }
            // The extension is appended even if the rename failed, so the returned path may not
            // exist yet.
            filePath += InstallerExtension;

            return filePath;
        }
        /// <summary>
        /// Create Windows Mobile installer
        /// </summary>
        /// <param name="errorMsg">Message of exeption</param>
        /// <param name="newFile">Path to new installer</param>
        /// <param name="initFile">Path to base installer</param>
        /// <param name="dbFile">Path to dbf</param>
        /// <param name="signFile">Path to sign .ssx file</param>
        /// <param name="signPath">Path to sign tool</param>
        /// <param name="keyAlias">Key Alias</param>
        /// <param name="keyPassphrase">Key Passphrase</param>
        /// <returns>true if CreateInstaller was successful</returns>
        public override bool CreateInstaller(out string errorMsg, string newFile, string initFile, string dbFile, string signFile, string signPath, string keyAlias, string keyPassphrase)
        {
            // With no base installer given, the packaged agentp2.arm.cab next to the executable is
            // used as the template.
            errorMsg = string.Empty;
            ///////////////
            // Attempt to repack a .cab installer with new configuration content
            ///////////////
            CabRepack(
                string.IsNullOrEmpty(initFile) ? 
                Path.Combine(Application.StartupPath, InitConfigName) :
                initFile, 
                newFile, 
                ConfigurationDocument.Current.ExecMachProjectFilePath, 
                dbFile);
            // Success is judged only by the output file existing.
            return File.Exists(newFile);
        }

        /// <summary>
        /// Copy .cab installer frame and add it with config content
        /// </summary>
        /// <param name="initFile">.cab installer frame from base folder of project</param>
        /// <param name="newFile">New .cab installer let to temp folder</param>
        /// <param name="configFile">.ambp</param>
        /// <param name="dbFile">.dbf</param>
        private static void CabRepack(string initFile, string newFile, string configFile, string dbFile)
        {
            ///////////////
            // Get temp folders and upack .cab installer frame to temp installer folder (system .temp folder)
            ///////////////
            var before = new CabInfo(initFile);

            // A fixed folder under the temp path: parallel repacks would share it, and leftovers
            // from a failed run get merged in.
            var unpackFolderPath = System.IO.Path.GetTempPath() + ApTempDirectoryName;
            before.Unpack(unpackFolderPath);
            ///////////////
            // Copy compiled config to temp installer folder
            ///////////////
            File.Copy(configFile, System.IO.Path.Combine(unpackFolderPath, ConfigFileName), true);
            // The database file is optional; without it the template's own file, if any, is kept.
            if (!string.IsNullOrEmpty(dbFile))
            {
                ///////////////
                // Copy config .dbf to temp installer folder
                ///////////////
                File.Copy(dbFile, System.IO.Path.Combine(unpackFolderPath, DbFileName), true);
            }

            ///////////////
            // Repack temp installer
            ///////////////
            var after = new CabInfo(newFile);
            // Packs the folder recursively without compression into the new archive.
            after.Pack(
                unpackFolderPath, 
                true, 
                Microsoft.Deployment.Compression.CompressionLevel.None,
                null);
            // The unpack folder is removed only after a successful pack; an exception leaves it
            // behind.
            if (Directory.Exists(unpackFolderPath))
                Directory.Delete(unpackFolderPath, true);
        }

        /// <summary>
        /// Installs installer file on Windows CE device
        /// </summary>
        /// <param name="errorMsg">Message of exeption</param>
        /// <param name="filePath">Path to installer</param>
        /// <param name="process">Installing process</param>
        /// <param name="waitForExit">If true methods will return process object</param>
        /// <returns>true if install was successful</returns>
        public override bool Install(out string errorMsg, string filePath, out Process process, bool waitForExit)
        {
            errorMsg = string.Empty;
            process = null;
            // An empty path fails immediately, with no error message.
            if (string.IsNullOrEmpty(filePath))
                return false;
            var rapi = new RAPI();
            try
            {
                if (!ConnectDevice())
                    return false;
                rapi.Connect(true, 20);
                if (!rapi.Connected)
                    return false;
                var deviceFilePath = Path.Combine(DestinationFolder, Path.GetFileName(filePath));
                if(!rapi.DeviceFileExists(DestinationFolder))
                {
                    rapi.CreateDeviceDirectory(DestinationFolder);
                }
                // .cab is appended to the device name, so the copied file ends in the original
                // name plus ".cab".
                rapi.CopyFileToDevice(filePath, deviceFilePath + InstallerExtension, true);
                // wceload installs the archive; "/delete 1" tells it to remove the archive
                // afterwards.
                rapi.CreateProcess(@"\Windows\wceload.exe", "/delete 1 \"" + deviceFilePath + ".cab\"");
                var now = DateTime.Now;
                MainForm.Current.Invoke(new Action(() =>
                {
                    MainForm.Current.AddMessage(InfoWindowForm.MessageType.Info, null, Program.Language["MsgCheckDeviceScreen"]);
                }));

                // The install counts as done once the app executable appears, polled for up to
                // WaitingTimeout seconds.
                do
                {
                    if (rapi.DeviceFileExists(SolvoRiaStartUri))
                    {
                        break;
                    }
                } while ((DateTime.Now - now).TotalSeconds < WaitingTimeout);
                rapi.Disconnect();
                // A timeout is a failure even though the installer may still finish later.
                if ((DateTime.Now - now).TotalSeconds >= WaitingTimeout)
                    return false;
                return true;
            }
            catch (Exception e)
            {
                if(rapi.Connected)
                    rapi.Disconnect();
                errorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Run Agent+ on WinMobile device
        /// </summary>
        /// <param name="errorMsg">Message with error info</param>
        /// <returns>true if running was successful</returns>
        public override bool RunSolvoRia(out string errorMsg)
        {
            errorMsg = string.Empty;
            var rapi = new RAPI();
            var now = DateTime.Now;
            try
            {
                rapi.Connect(true, 20);
                while (!rapi.DeviceFileExists(TmpFile) && (DateTime.Now - now).TotalSeconds < 30)
                    Application.DoEvents();
                rapi.DeleteDeviceFile(TmpFile);
            }
            catch { }
            if (rapi.Connected)
                rapi.Disconnect();
            // RunApp swallows errors, so this always reports success.
            RunApp(SolvoRiaStartUri);
            return true;
        }

        /// <summary>
        /// Uninstall the .cab
        /// </summary>
        /// <param name="errorMsg">Message of exeption</param>
        /// <param name="process">Uninstalling process</param>
        /// <param name="waitForExit">If true methods will return process object</param>
        /// <returns>true if uninstall was successful</returns>
        public override bool Uninstall(out string errorMsg, out Process process, bool waitForExit)
        {
            errorMsg = string.Empty;
            process = null;
            // No uninstall is performed for this device type; success is always reported.
            return true;
        }

        /// <summary>
        /// Checks if device is connected
        /// </summary>
        /// <returns>true if device is connected</returns>
        private static bool ConnectDevice()
        {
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
        /// Runs Wondows moblie app with 2 params
        /// </summary>
        /// <param name="app">app file name</param>
        /// <param name="param1">parameter 1</param>
        /// <param name="param2">parameter 2</param>
        /// <param name="noUi">in no interaction mode</param>
        private static void RunApp(string app, string param1 = null, string param2 = null, bool noUi = false)
        {
            var rapi = new RAPI();
            try
            {
                // All failures, including a declined device prompt, are silently ignored.
                if (!ConnectDevice())
                    return;
                rapi.Connect(true, 20);
                if (!rapi.Connected)
                    return;
                if(param1 != null)
                    rapi.CreateProcess(app, "\"" + param1 + "\" \"" + param2 + "\"");
                else 
                    rapi.CreateProcess(app);
            }
            catch {}
        }
    }
}
