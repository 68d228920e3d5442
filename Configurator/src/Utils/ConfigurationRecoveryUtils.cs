/*
 * Finds configurations left in temporary folders that no running instance has locked. Each is
 * described from its info file and the CONFIGURATION element of its data file, and callers can
 * delete it or save it back out as an archive. Scan yields only folders GetRecoveryData can read;
 * with deleteNonRecoverable the rest are removed. Save reloads the folder as a
 * ConfigurationDocument before zipping its files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Configurator.Configuration;
using Configurator.UI.Utils;

namespace Configurator.Utils
{
    /// <summary>
    /// Name, Author, Description and Version come from the ID, AUTHOR, DESCRIPTION and VERSION
    /// attributes and are null when absent; Path is the temporary folder and ConfigurationFileName
    /// is the file path recorded in its info file.
    /// </summary>
    public class ConfigurationRecoveryData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Author { get; set; }
        public string Version { get; set; }

        public string Path { get; set; }

        public DateTime LastSaveTime { get; set; }

        public string ConfigurationFileName { get; set; }
    }

    public class ConfigurationRecoveryDataEventArgs : EventArgs
    {
        public ConfigurationRecoveryData RecoveryData { get; set; }
    }

    static class ConfigurationRecoveryUtils
    {
        public static IEnumerable<ConfigurationRecoveryData> Scan(string searchPath, string dataFileName, bool deleteNonRecoverable = false)
        {
            string[] tempFolders = Directory.GetDirectories(searchPath);
            List<ConfigurationRecoveryData> recoveryDataCollection = new List<ConfigurationRecoveryData>();

            foreach (string folder in tempFolders)
            {
                // A locked folder belongs to an instance still running, so it is neither listed
                // nor deleted.
                if (FileLock.IsLocked(folder)) continue;
                ConfigurationRecoveryData recoveryData = GetRecoveryData(folder, dataFileName);

                if (recoveryData != null)
                    recoveryDataCollection.Add(recoveryData);

                else if (deleteNonRecoverable)
                    SystemUtils.TryDeleteFolder(folder, false);
            }

            return recoveryDataCollection;
        }

        private static ConfigurationRecoveryData GetRecoveryData(string path, string dataFileName)
        {
            string dataFilePath = Path.Combine(path, dataFileName);

            // A folder without the data file, or one marked for deletion, cannot be recovered.
            if (!File.Exists(dataFilePath) ||
                File.Exists(Path.Combine(path, SystemUtils.DeletionMarkFile)))
                return null;

            string fileLock = Path.Combine(path, FileLock.FileName);

            if (File.Exists(fileLock) && FileLock.IsLocked(path))
                return null;

            InfoFile info = null;
            ConfigurationRecoveryData data = null;

            XmlReader reader = null;
            try
            {
                info = new InfoFile(path);

                // XmlResolver is null, so no external entities or DTDs are fetched while reading.
                reader = new XmlTextReader(dataFilePath) { XmlResolver = null };

                // Only the first CONFIGURATION element is read; if there is none the method
                // returns null.
                if (reader.ReadToFollowing("CONFIGURATION"))
                {
                    data = new ConfigurationRecoveryData()
                        {
                            Name = reader.GetAttribute("ID"),
                            Author = reader.GetAttribute("AUTHOR"),
                            Description = reader.GetAttribute("DESCRIPTION"),
                            Version = reader.GetAttribute("VERSION"),
                            Path = path,
                            LastSaveTime = info.LastSave,
                            ConfigurationFileName = info.FilePath
                        };
                }
            }
            catch
            {
                // Any failure reading the info or data file makes the folder count as
                // non-recoverable.
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return data;
        }

        public static void Delete(ConfigurationRecoveryData data)
        {
            SystemUtils.TryDeleteFolder(data.Path, false);
        }

        public static void Delete(IEnumerable<ConfigurationRecoveryData> data)
        {
            foreach (var item in data)
                Delete(item);
        }
        
        public static void Save(string filePath, ConfigurationRecoveryData data)
        {            
            // A folder that no longer exists is skipped without any message.
            if (Directory.Exists(data.Path))
            {   
                bool hasErrors;

                ConfigurationDocument config = ConfigurationDocument.LoadFromDirectory(data.Path, out hasErrors, data.ConfigurationFileName);

                // Schema errors only produce a message; the archive is still written from what
                // loaded.
                if (hasErrors)
                    WindowManager.ShowInformationMessage(Program.Language["MainXmlDoesntMatchSchema"], WindowManager.AdditionalInfoElementType.Log);

                SystemUtils.CreateArchive(filePath, config.AllFilesToApc(), Settings.Current.ConfigurationCompressionLevel, data.Path, null);
            }
        }
    }
}
