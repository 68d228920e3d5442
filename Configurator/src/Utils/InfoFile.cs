/*
 * Keeps a small XML file, .info, in a temporary configuration folder, recording when the
 * configuration was last saved and which file it came from. Constructing one loads that file if it
 * exists and otherwise writes it at once from the given values, so creating an InfoFile can touch
 * the disk. Later changes to LastSave or FilePath reach the file only through Save.
 */
using System;
using System.Xml;
using System.IO;

namespace Configurator.Utils
{
    class InfoFile
    {
        public static readonly string FileName = ".info";

        private string _configurationFolder;

        private string _filePath;
        /// <summary>
        /// Defaults to construction time, which is what a freshly written file records.
        /// </summary>
        private DateTime _lastSave = DateTime.Now;

        public InfoFile(string configurationFolder, string filePath = null)
        {
            if (String.IsNullOrEmpty(configurationFolder))
                throw new ArgumentNullException("configurationFolder");

            _configurationFolder = configurationFolder;
            _filePath = filePath;

            // Stored values override the filePath argument wherever the file has them.
            if (File.Exists(FullPath))
                Load();
            else
                Save();
        }

        protected string FullPath
        {
            get 
            {
                return Path.Combine(_configurationFolder, FileName); 
            }
        }

        public DateTime LastSave
        {
            get 
            {
                return _lastSave;
            }

            set 
            {
                _lastSave = value;
            }
        }

        public string FilePath 
        {
            get 
            {
                return _filePath;
            }
            set 
            {
                _filePath = value;
            }
        }

        public void Load()
        {
            using (FileStream stream = File.OpenRead(FullPath))
            {
                XmlReader reader = XmlReader.Create(stream);
                // Elements are matched by name while reading past ConfigurationInfo; unknown ones
                // are ignored.
                reader.ReadToFollowing("ConfigurationInfo");
                
                while (reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "LastSave":
                            LastSave = reader.ReadElementContentAsDateTime();
                            break;

                        case "FilePath":
                            FilePath = reader.ReadElementContentAsString();
                            break;
                    }
                }
            }
        }

        public void Save()
        {
            // FileMode.Create truncates any older file, so each Save rewrites it whole.
            using (FileStream stream = File.Open(FullPath, FileMode.Create))
            {
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;

                using (XmlWriter writer = XmlWriter.Create(stream, xws))
                {
                    writer.WriteStartDocument();

                    writer.WriteStartElement("ConfigurationInfo");
                    
                    // Written with its UTC offset so ReadElementContentAsDateTime in Load reads it
                    // back; seconds are the finest part kept.
                    writer.WriteElementString("LastSave", LastSave.ToString("yyyy-MM-ddTHH:mm:sszzz"));
                    writer.WriteElementString("FilePath", FilePath);

                    writer.WriteEndElement();

                    writer.WriteEndDocument();
                }
            }
        }
    }
}
