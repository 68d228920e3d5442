using System;
using System.Diagnostics;
using System.IO;
using Configurator.UI.Forms;

namespace Configurator.Utils.EmulationSdk
{
    /// <summary>
    /// Represents an emulator or device that a configuration is copied to, run on and installed on
    /// </summary>
    abstract class Emulator : IEmulator
    {
        /// <summary>
        /// Brings the emulator window to top; called on the UI thread
        /// </summary>
        /// <returns>true if bring to top was successful</returns>
        protected abstract bool _bringEmulatorWindowToTop();

        /// <summary>
        /// Brings the top-level window of the given class to top
        /// </summary>
        /// <param name="windowClassName">name of window class</param>
        /// <returns>Is window brought to top</returns>
        protected static bool BringWindowToTop(string windowClassName)
        {
            return EmulatorSdk.BringWindowToTop(windowClassName);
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
        /// Copies the configuration assembly (.apb) to the device
        /// </summary>
        public abstract bool CopyAssembly(out string errorMsg, string pathToAssembly);

        /// <summary>
        /// Runs the agent on the device
        /// </summary>
        public abstract bool RunSolvoRia(out string errorMsg);

        /// <summary>
        /// Runs the agent on the device (the name IEmulator and ConfigurationDocument use)
        /// </summary>
        public bool RunAgentPlus(out string errorMsg)
        {
            return RunSolvoRia(out errorMsg);
        }

        /// <summary>
        /// Get name for new installer instance
        /// </summary>
        /// <returns>path to the new installer</returns>
        public virtual string GetTmpInstallerName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Creates the installer newFile from initFile (the packaged one if empty) with the compiled configuration and dbFile
        /// </summary>
        public abstract bool CreateInstaller(out string errorMsg, string newFile, string initFile, string dbFile, string signFile, string signPath, string keyAlias, string keyPassphrase);

        /// <summary>
        /// Creates the installer newFile without signing options
        /// </summary>
        public bool CreateInstaller(out string errorMsg, string newFile, string initFile, string dbFile)
        {
            return CreateInstaller(out errorMsg, newFile, initFile, dbFile, null, null, null, null);
        }

        /// <summary>
        /// Installs the installer file on the device; with waitForExit false, process is returned unstarted (or null)
        /// </summary>
        public abstract bool Install(out string errorMsg, string filePath, out Process process, bool waitForExit);

        /// <summary>
        /// Uninstalls the agent from the device; with waitForExit false, process is returned unstarted (or null)
        /// </summary>
        public abstract bool Uninstall(out string errorMsg, out Process process, bool waitForExit);
    }
}
