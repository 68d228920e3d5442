// Stand-in for OpenNETCF's RAPI: the folder "WinMobileDevice" beside the program plays the Windows Mobile device.
using System;
using System.IO;

namespace OpenNETCF.Desktop.Communication
{
    /// <summary>Remote access to the device: its files, folders and processes.</summary>
    public class RAPI
    {
        /// <summary>The folder that plays the device; the device is present while it exists.</summary>
        public static string DeviceFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinMobileDevice");

        public bool Connected { get; private set; }

        public bool DevicePresent
        {
            get { return Directory.Exists(DeviceFolder); }
        }

        /// <summary>
        /// This stub ignores waitForInit and timeoutSeconds and throws at once when the device
        /// folder is missing, whereas RAPI's Connect can wait for the device to come up within the
        /// timeout.
        /// </summary>
        public void Connect(bool waitForInit, int timeoutSeconds)
        {
            if (!DevicePresent)
                throw new RAPIException("No device connected");
            Connected = true;
        }

        public void Disconnect()
        {
            Connected = false;
        }

        public bool DeviceFileExists(string remoteFileName)
        {
            string path = LocalPath(remoteFileName);
            return File.Exists(path) || Directory.Exists(path);
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            string path = LocalPath(remoteFileName);
            if (!Directory.Exists(Path.GetDirectoryName(path)))
                throw new RAPIException("Could not create file on the device: " + remoteFileName);
            File.Copy(localFileName, path, overwrite);
        }

        public void DeleteDeviceFile(string remoteFileName)
        {
            string path = LocalPath(remoteFileName);
            if (!File.Exists(path))
                throw new RAPIException("Could not delete file on the device: " + remoteFileName);
            File.Delete(path);
        }

        public void CreateDeviceDirectory(string remoteDirectoryName)
        {
            Directory.CreateDirectory(LocalPath(remoteDirectoryName));
        }

        public void CreateProcess(string applicationName)
        {
            CreateProcess(applicationName, string.Empty);
        }

        /// <summary>The device records each process it is asked to start in its file "processes".</summary>
        public void CreateProcess(string applicationName, string commandLine)
        {
            if (!DevicePresent)
                throw new RAPIException("Could not create process: " + applicationName);
            // No program is run here, unlike RAPI, which starts the process on the device.
            File.AppendAllText(Path.Combine(DeviceFolder, "processes"), applicationName + " " + commandLine + Environment.NewLine);
        }

        private static string LocalPath(string remoteFileName)
        {
            return Path.Combine(DeviceFolder, remoteFileName.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
        }
    }

    public class RAPIException : Exception
    {
        public RAPIException(string message) : base(message)
        {
        }
    }
}
