/*
 * Tells whether a configuration file is already open by scanning the temporary configuration
 * folders for one that is locked and whose info file points at the same full path.
 */
using System;
using System.IO;

namespace Configurator.Utils
{
    public static class ConfigurationFilesHelper
    {
        public static bool IsConfigurationOpened(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            string fullFileName = Path.GetFullPath(fileName);

            string[] tempFolders = Directory.GetDirectories(Settings.GetTempConfigurationsFolder());
            foreach (string folder in tempFolders)
            {
                // The .info existence check matters because InfoFile's constructor writes a new
                // file when none is present.
                if (FileLock.IsLocked(folder) && File.Exists(Path.Combine(folder, InfoFile.FileName)))
                {
                    InfoFile info = new InfoFile(folder);

                    if (!String.IsNullOrEmpty(info.FilePath))
                    {
                        if (Path.GetFullPath(info.FilePath) == fullFileName)
                            return true;
                    }
                }
            }

            return false;
        }
    }
}
