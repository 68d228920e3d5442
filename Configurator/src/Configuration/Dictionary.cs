/*
 * Models a language dictionary node whose contents live in a separate language file inside the
 * document's dictionaries folder. The file name is derived from Id by GenerateFileName, so
 * renaming the node also moves the file on disk. LangName reads through to that file and writes
 * back into it, while IsCorrupted tells whether the file can be loaded at all. WriteXml stores
 * only the id, prefix, start code and comment; the language lives in the file itself.
 */
using System;
using System.Collections.Generic;
using LanguageUtilities;
using Configurator.UI.Components.PropertyGridEx;
using System.ComponentModel;
using System.Diagnostics;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml;
using System.IO;
using Configurator.Utils;
using Configurator.Configuration.FormElements;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
    [DebuggerDisplay("Name = {Id}, LangName = {LangName}")]
    class Dictionary : ConfigurationNode, IPropertyHelpBase
    {
        #region Variables

        private string _fileName;
        private int m_StartCode;
        private string m_Prefix = "";
        private string m_Comment = "";
        private string m_langName;

        #endregion

        #region Constructor

        public Dictionary()
        {
            // With an empty Id, the derived name is just the extension, lowered.
            _fileName = GenerateFileName();
            m_ImgIndex = 44;
        }

        public Dictionary(string Id)
            : base(Id)
        {
            _fileName = GenerateFileName();

            // The dictionary named "Main" gets a different tree icon from the others.
            if (Main)
                m_ImgIndex = 45;
            else
                m_ImgIndex = 44;
        }

        #endregion

        #region Properties

        [Property(DisplayName = "Prop_Name", Required = true, EmptyValue = "", Category = "Prop_Identification", Description = "Prop_ConfigurationNodeIdDescription", InputFilter = @"^\p{L}[\p{L}0-9]*$", InputFilterMessage = "FMsg_InvalidIdentifier", Order = 1, HelpTopicPath = "Name")]
        public override string Id
        {
            get => base.Id;
            set
            {
                if (Id != value)
                {
                    // The old path must be captured before base.Id changes, because FileName is
                    // regenerated from the new Id on the next lines.
                    var fileName = !string.IsNullOrEmpty(Id) && !string.IsNullOrEmpty(FileName)
                        ? Path.Combine(ConfigurationDocument.Current.DictionariesFolder, FileName)
                        : null;

                    base.Id = value;
                    _fileName = GenerateFileName();

                    // For example, renaming Labels to Captions moves "labels" plus the extension
                    // to "captions" plus the extension. If a file with the new name already
                    // exists, GenerateFileName has already picked "captions1" instead. Nothing
                    // moves when the old file is absent.
                    if (!string.IsNullOrEmpty(Id) && !string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    {
                        File.Move(fileName, Path.Combine(ConfigurationDocument.Current.DictionariesFolder, FileName));
                    }
                }
            }
        }

        /// <summary>
        /// Appends the smallest counter (none, then 1, 2, …) that gives a name not yet present in
        /// the dictionaries folder. When there is no current document or folder, no probing happens
        /// and the counter stays 0.
        /// </summary>
        private string GenerateFileName()
        {
            var n = 0;
            var dictionariesFolder = ConfigurationDocument.Current != null ? ConfigurationDocument.Current.DictionariesFolder : null;
            if (!string.IsNullOrEmpty(dictionariesFolder))
            {
                n = 0;
                while (File.Exists(Path.Combine(dictionariesFolder,
                                                Id + ((n > 0) ? n.ToString() : "") + Settings.LanguageExtension)))
                    n++;
            }
            // The existence probe uses the original case but the result is lowered.
            return (Id + ((n > 0) ? n.ToString() : "") + Settings.LanguageExtension).ToLower();
        }

        [Property(DisplayName = "Prop_Comment", Category = "Prop_Identification", Description = "Prop_CommentDescription", Editor = typeof(MultilineStringEditor), HelpTopicPath = "Comment")]
        public string Comment
        {
            get => m_Comment;
            set
            {
                m_Comment = value;
                OnChanged(false);
            }
        }

        [Property(DisplayName = "Prop_Language", Category = "Prop_Identification", Description = "Prop_LanguageDescription", TypeConverter = typeof(LanguageNamesTypeConverter), Required = true, HelpTopicPath = "LanguageName")]
        public string LangName
        {
            get
            {
                // The file is reloaded on every read, so the file's language wins over the cached
                // value. The cache is returned only when there is no document or the file fails to
                // load.
                if (ConfigurationDocument.Current != null && !IsCorrupted(ConfigurationDocument.Current.DictionariesFolder))
                {
                    m_langName = Language.Load(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, FileName)).Lang;
                }

                return m_langName;
            }

            set
            {
                // Null or empty values are ignored. If the file does not exist yet, only the cache
                // is updated.
                if (!string.IsNullOrEmpty(value))
                {
                    m_langName = value;
                    OnChanged(false);
                    if (ConfigurationDocument.Current != null && File.Exists(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, FileName)))
                    {
                        var l = LanguageUtilities.Language.Load(Path.Combine(ConfigurationDocument.Current.DictionariesFolder, FileName));
                        l.Lang = value;
                        l.Save();
                    }
                }
            }
        }

        public int StartCode
        {
            get => m_StartCode;
            set
            {
                m_StartCode = value;
                OnChanged(false);
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive against "Main".
        /// </summary>
        public bool Main => (Id == "Main");

        public string FileName => _fileName;

        public string Prefix
        {
            get => m_Prefix;
            set
            {
                m_Prefix = value;
                OnChanged(false);
            }
        }

        /// <summary>
        /// The Main dictionary can never be deleted, whatever the base class allows.
        /// </summary>
        public override bool CanDelete => !Main && base.CanDelete;

        #endregion

        #region Functions

        public override TreeNode GetTreeNode()
        {
            return base.GetTreeNode();
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("DICTIONARY");
            xmlWriter.WriteAttributeString("ID", m_Id);
            xmlWriter.WriteAttributeString("PREFIX", m_Prefix);
            xmlWriter.WriteAttributeString("STARTCODE", m_StartCode.ToString());
            xmlWriter.WriteAttributeString("COMMENT", m_Comment);
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region Create/Export

        /// <summary>
        /// Setting LangName before the file exists only caches the name. CreateLanguage then writes
        /// the file in path under the derived FileName, with the main flag set.
        /// </summary>
        public static Dictionary CreateMain(string path, string nameLanguage)
        {
            Dictionary d = new Dictionary("Main");
            d.LangName = nameLanguage;
            Language.CreateLanguage(System.IO.Path.Combine(path, d.FileName), nameLanguage, true);
            return d;
        }
        #endregion

        public void ExportToFile(string filename)
        {
            // Overwrites filename if it already exists.
            System.IO.File.Copy(System.IO.Path.Combine(ConfigurationDocument.Current.DictionariesFolder, FileName), filename, true);
        }

        protected override FileSystemInfo[] GetDependentFSElements()
        {
            // Resolves the folder through the node's own ConfigurationDocument ancestor rather
            // than ConfigurationDocument.Current.
            var cfgDoc = this.FindParent<ConfigurationDocument>(false);
            return new[]
            {
                new FileInfo(Path.Combine(cfgDoc.DictionariesFolder, FileName))
            };
        }

        public void GenerateLangFile(string path)
        {
            Language.CreateEmptyLanguage(Path.Combine(path, FileName), Main);
        }

        /// <summary>
        /// Returns true for a missing file and for any exception thrown while loading it. Returns
        /// false only when Language.Load succeeds.
        /// </summary>
        public bool IsCorrupted(string dictionariesFolder)
        {
            try
            {
                var fullFileName = Path.Combine(dictionariesFolder, FileName);
                if (!File.Exists(fullFileName))
                    throw new FileNotFoundException();
                Language.Load(fullFileName);
                return false;
            }
            catch
            {
                return true;
            }
        }

        public override string ToString()
        {
            // LangName in the normal branch triggers a second load of the file.
            if (ConfigurationDocument.Current != null && IsCorrupted(ConfigurationDocument.Current.DictionariesFolder))
                return Program.Language["StatusDictionaryCorrupted"];
            return string.Format("{0}, {1} \"{2}\"", Text, Program.Language["Prop_Language"], LangName);
        }

        public string PropertyHelpBasePath => "Configurator.ConfigurationTree.Resources.Dictionary";
    }
}
