/*
 * Android variant of Emulator: each operation hands off to the Android helpers of EmulatorSdk, or
 * to ConfigurationDocument.Current when building the package, and reports success as a bool.
 */
using System;
using System.Diagnostics;
using System.IO;
using Configurator.Configuration;

namespace Configurator.Utils.EmulationSdk
{
    /// <summary>
    /// Represents Android emulator or device, reached through adb (see EmulatorSdk)
    /// </summary>
    class AndroidEmulator : Emulator
    {
        protected override bool _bringEmulatorWindowToTop()
        {
            return BringWindowToTop(EmulatorSdk.Android_EmulatorWindowClassName);
        }

        public override bool CopyAssembly(out string errorMsg, string pathToAssembly)
        {
            return EmulatorSdk.Android.CopyAssembly(pathToAssembly, out errorMsg);
        }

        public override bool RunSolvoRia(out string errorMsg)
        {
            errorMsg = string.Empty;
            // errorMsg stays empty, so a failed start shows only in the returned value.
            return EmulatorSdk.Android.RunSolvoRia();
        }

        /// <summary>
        /// Builds the .apk from initFile (agentp2.apk if empty) with the compiled configuration and dbFile, signed with ap.keystore
        /// </summary>
        public override bool CreateInstaller(out string errorMsg, string newFile, string initFile, string dbFile, string signFile, string signPath, string keyAlias, string keyPassphrase)
        {
            errorMsg = string.Empty;
            Process process;
            string tmpName;
            try
            {
                ConfigurationDocument.Current.CreateApkFile(newFile, out process, out tmpName, dbFile, true, initFile);
            }
            catch (Exception e)
            {
                // Any exception from building becomes errorMsg, and the method returns false.
                errorMsg = e.Message;
                return false;
            }
            // Success is judged by whether newFile exists after the build, not by any value from
            // CreateApkFile.
            return File.Exists(newFile);
        }

        public override bool Install(out string errorMsg, string filePath, out Process process, bool waitForExit)
        {
            errorMsg = string.Empty;
            // waitForExit goes straight to the SDK; errorMsg is always empty, so callers learn of
            // failure only from the result.
            return EmulatorSdk.AndroidInstall(filePath, out process, waitForExit);
        }

        public override bool Uninstall(out string errorMsg, out Process process, bool waitForExit)
        {
            errorMsg = string.Empty;
            // Same pattern as Install, through the SDK's uninstall helper.
            return EmulatorSdk.AndroidUnistall(out process, waitForExit);
        }
    }
}
