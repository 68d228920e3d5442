/*
 * Runs AndroidEmulator against a temporary folder holding the Android and Java SDK tools copied
 * from the program folder, with the settings pointed at it. Installing and running then leave
 * their results as files that can be inspected. The constructor also makes a throwaway
 * configuration current, writes a known text as its compiled output, and puts the signing key
 * beside the running program if none is there. Dispose undoes each of these. The class joins the
 * Run collection because it changes static settings and the current configuration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configurator;
using Configurator.Configuration;
using Configurator.Utils;
using Configurator.Utils.EmulationSdk;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests.Run
{
    /// <summary>
    /// Installer, install and run on Android through the adb and jarsigner stand-ins, with a folder that plays the device.
    /// </summary>
    [Collection("Run")]
    public class AndroidEmulatorTests : IDisposable
    {
        /// <summary>
        /// Written as the compiled configuration. It is then expected, verbatim, inside the apk and
        /// on the device.
        /// </summary>
        private const string Configuration = "compiled configuration";

        /// <summary>
        /// A random folder for each test instance, removed with all its contents in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _keystore = Path.Combine(Application.StartupPath, "ap.keystore");
        /// <summary>
        /// True only when this instance copied the key, so Dispose never deletes a key that was
        /// already there.
        /// </summary>
        private readonly bool _ownKeystore;
        /// <summary>
        /// Captured at construction so that Dispose can restore the configuration that was current
        /// before.
        /// </summary>
        private readonly ConfigurationDocument _previousDocument = ConfigurationDocument.Current;
        private readonly ConfigurationDocument _document;

        public AndroidEmulatorTests()
        {
            // The settings point at the stand-ins: <sdk>/platform-tools/adb.exe (device: <sdk>/device) and <jdk>/bin/jarsigner.exe.
            string programFolder = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(_folder, "AndroidSdk", "platform-tools"));
            Directory.CreateDirectory(Path.Combine(_folder, "JavaSdk", "bin"));
            File.Copy(Path.Combine(programFolder, "adb.exe"), Path.Combine(_folder, "AndroidSdk", "platform-tools", "adb.exe"));
            File.Copy(Path.Combine(programFolder, "jarsigner.exe"), Path.Combine(_folder, "JavaSdk", "bin", "jarsigner.exe"));
            Program.LoadSettings();
            Program.Language = Program.LoadLanguage(null);
            // Both SDK paths point into the temporary folder before any emulator call.
            Settings.Current.AndroidSDKPath = Path.Combine(_folder, "AndroidSdk");
            Settings.Current.JavaSdkPath = Path.Combine(_folder, "JavaSdk");

            // The compiled configuration (config.apb) lies beside the saved one.
            _document = ConfigurationDocument.Create("Run", "Run", "Run", "me", "me", "1.0", "English");
            // Setting the path fixes where ExecMachProjectFilePath lies. The document is made
            // current because the tests read that path through ConfigurationDocument.Current.
            _document.PathConfiguration = Path.Combine(_folder, "run.apc");
            ConfigurationDocument.Current = _document;
            File.WriteAllText(_document.ExecMachProjectFilePath, Configuration);

            // The signing key lies beside the running program; under the test host that is another folder.
            _ownKeystore = !File.Exists(_keystore);
            if (_ownKeystore)
                File.Copy(Path.Combine(programFolder, "ap.keystore"), _keystore);
        }

        /// <summary>
        /// Restores the previous current configuration before removing this one's folders. The
        /// whole temporary tree is deleted last.
        /// </summary>
        public void Dispose()
        {
            ConfigurationDocument.Current = _previousDocument;
            _document.RemoveFolders();
            if (_ownKeystore)
                File.Delete(_keystore);
            Directory.Delete(_folder, true);
        }

        private string CreateInstaller()
        {
            string apk = Path.Combine(_folder, "agent.apk");
            string error;
            // Builds the apk from agentp2.apk beside the program, passing null for the last five
            // arguments. On failure the error text becomes the assertion message.
            Assert.True(new AndroidEmulator().CreateInstaller(out error, apk, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "agentp2.apk"),
                null, null, null, null, null), error);
            return apk;
        }

        [Fact]
        public void CreateInstallerPutsTheConfigurationIntoTheApkAndSignsIt()
        {
            using (var apk = new ZipFile(CreateInstaller()))
            {
                using (var config = new StreamReader(apk.GetInputStream(apk.GetEntry("res/raw/config_apb"))))
                    Assert.Equal(Configuration, config.ReadToEnd());
                // Signing adds a .SF signature file under META-INF, which is what this looks for.
                Assert.Contains(apk.Cast<ZipEntry>(), entry => entry.Name.StartsWith("META-INF/") && entry.Name.EndsWith(".SF"));
            }
        }

        [Fact]
        public void RunCopiesTheConfigurationToTheDeviceAndStartsTheAgentOnce()
        {
            var emulator = new AndroidEmulator();
            string error;
            Process process;
            // Without the agent on the device nothing is copied.
            Assert.False(emulator.CopyAssembly(out error, ConfigurationDocument.Current.ExecMachProjectFilePath));
            Assert.Equal(Program.Language["MsgAplusNotInstalled"], error);
            Assert.True(emulator.Install(out error, CreateInstaller(), out process, true));

            Assert.True(emulator.CopyAssembly(out error, ConfigurationDocument.Current.ExecMachProjectFilePath), error);
            Assert.True(emulator.RunAgentPlus(out error));

            string device = Path.Combine(_folder, "AndroidSdk", "device");
            // Single throws unless there is exactly one app data folder and exactly one process
            // file. The process file must hold the app folder's name, and the folder must hold
            // config.apb with the known text.
            string agentFolder = Directory.GetDirectories(Path.Combine(device, "data", "data")).Single();
            Assert.Equal(Configuration, File.ReadAllText(Path.Combine(agentFolder, "config.apb")));
            string agentProcess = Directory.GetFiles(Path.Combine(device, "proc")).Single();
            Assert.Equal(Path.GetFileName(agentFolder), File.ReadAllText(agentProcess));

            // Running again ends the agent that runs and starts it anew.
            Assert.True(emulator.RunAgentPlus(out error));
            Assert.NotEqual(agentProcess, Directory.GetFiles(Path.Combine(device, "proc")).Single());
        }
    }
}
