/*
 * Holds one open configuration as the root of the configuration tree, and manages its working
 * folder, its saving and its compiling and deployment. Load unpacks an .apf archive into a new
 * locked temporary folder, and LoadFromDirectory reads a folder that already exists. Either way
 * the main XML is validated against the embedded schema while ConfigurationReader builds the node
 * tree. SaveConfiguration writes the XML through WriteXml, checks catalog table names, archives
 * the folder to a temporary file and copies that over the target. The static Current, State and
 * compilation flags are shared by every instance; while State is Loading, changes do not mark the
 * document Edited. The compilation region drives lazily created BackgroundWorkers that compile,
 * pack, run, install and reinstall, and it reports through static begin and end delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Configurator.Configuration.Components.PrintFormEditor;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.CodeEditor;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using Configurator.Utils;
using LanguageUtilities;
using ICSharpCode.SharpZipLib.Zip;
using Log = Configurator.Utils.Log;
using System.Threading;
using System.Runtime.InteropServices;
using Settings = Configurator.Utils.Settings;
using Compilation;
using Configurator.Utils.EmulationSdk;

namespace Configurator.Configuration
{
    /// <summary>
    /// Root node of the configuration tree. Its Nodes hold the top-level groups, and the instance
    /// also owns the working folder, the lock, the dictionaries and the compile and deploy workers
    /// for that configuration.
    /// </summary>
    public class ConfigurationDocument : ConfigurationNode, ISupportsContextHelp
    {
        #region Support COM StaThread
        [DllImport("user32", EntryPoint = "ShowWindow")]
        public static extern Boolean ShowWindow(Int32 hWnd, Int32 nCmdShow);
        #endregion

        #region Static
        /// <summary>
        /// Identification strings that WriteXml writes as attributes of the CONFIGURATION element.
        /// The public properties below set them and report each change through OnChanged(false).
        /// </summary>
        private string m_Description;
        private string m_Author;
        private string m_Version;
        private string m_DescriptionEN;
        private string m_AuthorEN;

        /// <summary>
        /// Lock on ConfigurationFolder. CreateLock takes it when a document is created or loaded,
        /// and RemoveFolders releases it before the folder is deleted.
        /// </summary>
        FileLock _lock;
        /// <summary>
        /// Info file kept in the working folder. It is built from PathConfiguration;
        /// SaveConfigurationWithoutZip updates its LastSave and SaveConfiguration updates its
        /// FilePath, each followed by Save.
        /// </summary>
        InfoFile _info;

        /// <summary>
        /// Element and attribute names that GetAllCatalog and RenameTableName look for in the
        /// written main XML to compare each catalog's TABLENAME with its CATNUM. MAIN_XML_ID is
        /// also the id attribute name that WriteXml and WriteNameMappingItem write.
        /// </summary>
        private const string MAIN_XML_CATALOG = "CATALOG";
        private const string MAIN_XML_ELEMENTS = "ELEMENTS";
        private const string MAIN_XML_CATNUM = "CATNUM";
        private const string MAIN_XML_HEAD = "HEAD";
        private const string MAIN_XML_TABLENAME = "TABLENAME";
        private const string MAIN_XML_ID = "ID";

        private bool _isRecovered = false;
        /// <summary>
        /// Remembers the answer given in the table-name dialog. It becomes true after OK, so later
        /// non-auto saves rename without asking again, and false after Cancel, so they leave the
        /// names alone.
        /// </summary>
        private bool _isEditTableName = false;
        /// <summary>
        /// Set the first time AskUser shows the dialog, so each instance prompts at most once
        /// however many times it is saved.
        /// </summary>
        private bool _isUserWasAsked = false;

        /// <summary>
        /// Database schema version written as the DBVERSION attribute. WriteXml raises it by one
        /// while _DbUpdateNeeded is set, and SaveConfiguration puts the old value back when a save
        /// fails and _isDbDirty is set.
        /// </summary>
        private uint _dbVersion = 0;

        public bool IsRecovered
        {
            get { return _isRecovered; }
            set { _isRecovered = value; }
        }

        /// <summary>
        /// Folder that holds all of the document's files. Load and Create use a new temporary
        /// folder, LoadFromDirectory uses the given path, and every module, resource and bin path
        /// below is built from it.
        /// </summary>
        public string ConfigurationFolder { get; private set; }
        public string ModulesFolder
        {
            get { return Path.Combine(ConfigurationFolder, "Modules"); }
        }

        public string ImagesFolder
        {
            get { return Path.Combine(ConfigurationFolder, @"Resources\Images"); }
        }

        public string DictionariesFolder
        {
            get { return Path.Combine(ConfigurationFolder, @"Resources\Dictionaries"); }
        }

        public string FontsFolder
        {
            get { return Path.Combine(ConfigurationFolder, @"Resources\Fonts"); }
        }

        /// <summary>
        /// Возвращает имя файла, в котором находится
        /// глобальный модуль ("main.l9")
        /// </summary>
        public string GlobalModuleFileName
        {
            get { return Settings.GlobalModuleL9; }
        }

        /// <summary>
        /// Возвращает Id глобального модуля
        /// (например, 1147cedb9d334aaaad0fe53ba7066eb2_GlobalModules_Main)
        /// </summary>
        public string GlobalModuleId
        {
            get { return Id + "_GlobalModules_Main"; }
        }

        public string BinFolder
        {
            get { return Path.Combine(ConfigurationFolder, "Bin"); }
        }

        /// <summary>
        /// The compiler and the globals and locals name files are all looked up in the
        /// application's startup folder, not in the configuration folder, so every configuration
        /// uses the same copies.
        /// </summary>
        private static string CompilerFolder
        {
            get { return Application.StartupPath; }
        }

        private static string CompilerFileName
        {
            get { return "l9cl.exe"; }
        }

        public string CompilerFullFileName
        {
            get { return Path.Combine(CompilerFolder, CompilerFileName); }
        }

        private string GlobalName_Folder
        {
            get { return CompilerFolder; }
        }

        private string LocalName_Folder
        {
            get { return CompilerFolder; }
        }

        private string GlobalName_FileName
        {
            get { return "globals"; }
        }

        private static string LocalName_FileName
        {
            get { return "locals"; }
        }

        public string GlobalName_FullFileName
        {
            get { return Path.Combine(GlobalName_Folder, GlobalName_FileName); }
        }

        public string LocalName_FullFileName
        {
            get { return Path.Combine(LocalName_Folder, LocalName_FileName); }
        }

        private string m_CurrentDictionary = "Main";

        public string ExecMachProjectFolder
        {
            // Строим путь исходя из пути к конфигурации.
            // Если последования пользователя ранее не сохранялась - то используем
            // пути к временной конфигурации.
            get
            {
                FileInfo fileInfo;
                // Example: a saved path ending in \Work\shop.apf gives the folder ending in \Work.
                // With no saved path, FileInfo on ConfigurationFolder returns that folder's
                // parent, which after Create is the temporary configurations folder, so the device
                // archive is placed beside the working folder rather than inside it.
                if (!String.IsNullOrEmpty(PathConfiguration))
                    fileInfo = new FileInfo(PathConfiguration);
                else
                    fileInfo = new FileInfo(ConfigurationFolder);
                return fileInfo.DirectoryName;
            }
        }

        public string ExecMachProjectFileName
        {
            // The name is fixed, so every full compile overwrites the same archive in
            // ExecMachProjectFolder. CreateZipForExecuteMachine writes it, and CreateApkFile and
            // the run worker read it through ExecMachProjectFilePath.
            get { return "config" + Settings.ExecMachProjectExtention; }
        }

        /// <summary>
        /// Возвращает путь к файлу проекта, в котором хранятся конфигурация для запуска на устройстве
        /// </summary>
        public string ExecMachProjectFilePath
        {
            get { return Path.Combine(ExecMachProjectFolder, ExecMachProjectFileName); }
        }

        private string _configuratorVersion = String.Empty;
        /// <summary>
        /// Holds a value set internally; WriteXml does not read it and writes the running
        /// assembly's version instead.
        /// </summary>
        public string ConfiguratorVersion
        {
            get { return _configuratorVersion; }
            internal set { _configuratorVersion = value; }
        }

        /// <summary>
        /// Номер версии схемы БД.
        /// </summary>
        public uint DbVersion {
            get
            {
                return _dbVersion;
            }
            internal set
            {
                _dbVersion = value;
            }
        }

        /// <summary>
        /// Требует обновления структуры БД
        /// </summary>
        public void RequireDBUpdate()
        {
            // Both flags stay set until Edited is set to false after a successful
            // SaveConfiguration; SetDbUploaded clears only _DbUpdateNeeded. While _DbUpdateNeeded
            // is set, each WriteXml call raises DbVersion.
            _isDbDirty = true;
            _DbUpdateNeeded = true;
        }

        #endregion Static

        #region Members

        /// <summary>
        /// Numbering counters, each starting at 1. WriteXml saves them as attributes of the
        /// UNIQUEPARAMS element, and their setters report changes like the identification
        /// properties.
        /// </summary>
        int m_DocumentNumber = 1;
        int m_CatalogNumber = 1;
        int m_TableNumber = 1;

        /// <summary>
        /// Used by Load and LoadFromDirectory before the tree is read. The Changed subscription is
        /// what lets ConfigurationDocument_Changed mark the document Edited once State is back to
        /// Working.
        /// </summary>
        public ConfigurationDocument() : base()
        {
            m_ImgIndex = 0;
            this.Changed += new EventHandler(ConfigurationDocument_Changed);
        }

        public ConfigurationDocument
            (string Name, string Desc, string DescEN, string author, string authorEN, string version) :
                base(Name)
        {
            m_ImgIndex = 0;
            m_Description = Desc;
            m_DescriptionEN = DescEN;
            m_Author = author;
            m_AuthorEN = authorEN;
            m_Version = version;
            this.Changed += new EventHandler(ConfigurationDocument_Changed);
        }

        /// <summary>
        /// Runs once per application domain, so these static handlers are attached a single time.
        /// They act on whichever document is Current when each event fires.
        /// </summary>
        static ConfigurationDocument()
        {
            ConfigurationNodeCollection.AddConfigurationForm +=
                ConfigurationNodeCollection_AddConfigurationForm;
            ConfigurationNodeCollection.RemoveConfigurationForm +=
                ConfigurationNodeCollection_RemoveConfigurationForm;
            APEditControl.TextChangeAfterLastCompilation +=
                APEditControl_TextChangeAfterLastCompilation;
        }

        private static void APEditControl_TextChangeAfterLastCompilation(string module, bool isChange)
        {
            // Keys are lowercased module names, so entries added here, in the handlers below and
            // in CompilerManager match whatever the case of the file name. The flag stored is the
            // one the editor reports.
            CompilerManager.isCompilationRequire[module.ToLower()] = isChange;
        }

        private static void ConfigurationNodeCollection_RemoveConfigurationForm(string module)
        {
            // Without a Current document nothing happens, not even removal of the flag. Otherwise,
            // for module "abc.l9" the source Modules\abc.l9 and the binary Bin\abc plus the binary
            // extension are deleted, and key "abc" leaves isCompilationRequire.
            if (Current != null)
            {
                var moduleId = Path.GetFileNameWithoutExtension(module);
                File.Delete(Path.Combine(Current.ModulesFolder, module));
                File.Delete(Path.Combine(Current.BinFolder, moduleId + CompilationSettings.BinaryExtention));
                CompilerManager.isCompilationRequire.Remove(
                    Path.GetFileNameWithoutExtension(module).ToLower());
            }
        }

        private static void ConfigurationNodeCollection_AddConfigurationForm(string module)
        {
            if (Current != null)
            {
                // The empty source file is created only when a document is Current, but the module
                // is marked as needing compilation in either case.
                CompilerManager.CreateEmptyFileIfItNotExist(Path.Combine(Current.ModulesFolder, module));
            }
            CompilerManager.isCompilationRequire[Path.GetFileNameWithoutExtension(module).ToLower()] = true;
        }

        // Установит Edit=true при любом изменении конфигурации
        void ConfigurationDocument_Changed(object sender, EventArgs e)
        {
            // Changes made while State is Loading, such as the node tree being built by Load, do
            // not count as edits.
            if (State == ConfigurationState.Working)
                Edited = true;
        }

        private bool _edited;
        public bool Edited
        {
            get { return _edited; }
            private set
            {
                _edited = value;
                // Clearing Edited also clears both database flags, so a successful
                // SaveConfiguration ends any pending DBVERSION increase and the old-version
                // restore.
                if (Edited == false)
                {
                    _isDbDirty = false;
                    _DbUpdateNeeded = false;
                }
            }
        }

        /// <summary>
        /// Shared by all instances: only one configuration is Current at a time, and the static
        /// handlers above work on it.
        /// </summary>
        private static ConfigurationDocument m_Current;
        private static ConfigurationState m_ConfigurationState = ConfigurationState.Working;

        private string _pathConfiguration;
        private Language m_MainDictionaryRU;

        private Language m_MainDictionaryENG;

        /// <summary>
        ///  В документе находится только текущая конфигурация
        /// </summary>
        public static ConfigurationDocument Current
        {
            get { return m_Current; }
            set {
                // BeforeCurrentConfigurationChanged receives the outgoing document as sender and
                // CurrentConfigurationChanged the new one. Both fire even when the same document
                // is assigned again.
                if (BeforeCurrentConfigurationChanged != null)
                    BeforeCurrentConfigurationChanged(m_Current, EventArgs.Empty);
                m_Current = value;
                if (CurrentConfigurationChanged != null)
                    CurrentConfigurationChanged(m_Current, EventArgs.Empty);

                // После смены текущей конфигурации делать полную компиляцию
                // больше не обязательно. Предыдущие сведения более не актуальны.
                if (m_Current == null)
                    CompilerManager.isCompilationRequire.Clear();
            }
        }

        public static ConfigurationState State
        {
            get { return m_ConfigurationState; }
            set { m_ConfigurationState = value; }
        }

        public string PathConfiguration
        {
            get { return _pathConfiguration; }
            set
            {
                // PathConfigurationChanged is raised on every assignment, even when the value is
                // unchanged. Load and LoadFromDirectory set this before CreateInfoFile, because
                // the info file is built from this path.
                _pathConfiguration = value;
                OnPathConfigurationChanged();
            }
        }
        public event EventHandler PathConfigurationChanged;

        protected virtual void OnPathConfigurationChanged()
        {
            if (PathConfigurationChanged != null)
                PathConfigurationChanged(this, EventArgs.Empty);
        }

        #endregion Members

        #region Props

        [Property(DisplayName = "Prop_Description", Category = "Prop_Identification",
            Description = "Prop_DescriptionDescription", Editor = typeof(MultilineStringEditor))]
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                OnChanged(false);
            }
        }
        [Property(DisplayName = "Prop_DescriptionEN", Category = "Prop_Identification",
            Description = "Prop_DescriptionDescriptionEN", Editor = typeof(MultilineStringEditor))]
        public string DescriptionEN
        {
            get { return m_DescriptionEN; }
            set
            {
                m_DescriptionEN = value;
                OnChanged(false);
            }
        }

        [Property(DisplayName = "Prop_Author", Category = "Prop_Identification", Description = "Prop_AuthorDescription")]
        public string Author {
            get { return m_Author; }
            set
            {
                m_Author = value;
                OnChanged(false);
            }
        }

        [Property(DisplayName = "Prop_AuthorEN", Category = "Prop_Identification", Description = "Prop_AuthorDescriptionEN")]
        public string AuthorEN {
            get { return m_AuthorEN; }
            set
            {
                m_AuthorEN = value;
                OnChanged(false);
            }
        }

        [Property(DisplayName = "Prop_Version", Category = "Prop_Identification", Description = "Prop_VersionDescription")]
        public string Version
        {
            get { return m_Version; }
            set
            {
                m_Version = value;
                OnChanged(false);
            }
        }

        [Property(DisplayName = "Prop_LanguageName", Category = "Prop_Language",
            Description = "Prop_MainLanguageDescription", TypeConverter = typeof(LanguageNamesTypeConverter), Required = true)]
        public string NameMainLanguageRU
        {
            get { return this.MainDictionaryRU.Lang; }
            set
            {
                // The new language name is written to the dictionary file at once, without waiting
                // for the configuration to be saved. Reading the property loads the dictionary on
                // first use.
                this.MainDictionaryRU.Lang = value;
                this.MainDictionaryRU.Save();
                OnChanged(false);
            }
        }

        public string NameMainLanguageENG
        {
            // The first read loads the English dictionary, which also runs CorrectEngLanguage to
            // fill it from the Russian one before the name is returned.
            get { return this.MainDictionaryENG.Lang; }
            set
            {
                this.MainDictionaryENG.Lang = value;
                this.MainDictionaryENG.Save();
                OnChanged(false);
            }
        }

        public int DocumentNumber
        {
            get { return m_DocumentNumber; }
            set
            {
                m_DocumentNumber = value;
                OnChanged(false);
            }
        }

        public int CatalogNumber
        {
            get { return m_CatalogNumber; }
            set
            {
                m_CatalogNumber = value;
                OnChanged(false);
            }
        }

        public int TableNumber
        {
            get { return m_TableNumber; }
            set
            {
                m_TableNumber = value;
                OnChanged(false);
            }
        }

        /// <summary>
        /// Имя текущего словаря.
        /// </summary>
        [XmlAttribute]
        public string CurrentDictionary
        {
            get { return m_CurrentDictionary; }
            set
            {
                m_CurrentDictionary = value;
                OnChanged(false);
            }
        }

        /// <summary>
        /// Возвращает полный путь к текущему словарю.
        /// </summary>
        public string CurrentDictionaryPath
        {
            // The whole file name is lowercased, extension included. CurrentDictionary "Main"
            // gives "main" plus the lowercased Settings.LanguageExtension inside
            // DictionariesFolder. GetCompileManager passes this path to the compiler.
            get { return Path.Combine(DictionariesFolder, (CurrentDictionary + Settings.LanguageExtension).ToLower()); }
        }

        [XmlIgnore]
        public MainGroup Catalogs {
            // Linear scan of the top-level nodes that returns the first MainGroup whose group type
            // matches, or null when there is none. The exact GetType test means a subclass of
            // MainGroup never matches; the group properties below work the same way.
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.Catalogs)
                        return (MainGroup)node;
                }
                return null;
            }
        }

        [XmlIgnore]
        public MainGroup Tables
        {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.Tables)
                        return (MainGroup)node;
                }
                return null;
            }
        }

        [XmlIgnore]
        public MainGroup Constants {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.Constants)
                        return (MainGroup)node;
                }
                return null;
            }
        }

        [XmlIgnore]
        public MainGroup Documents
        {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.Documents)
                        return (MainGroup)node;
                }
                return null;
            }
        }
        /// <summary>
        /// Found by its exact type Forms rather than by a MainGroup type; Resources below is found
        /// the same way.
        /// </summary>
        [XmlIgnore]
        public Forms Forms {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(Forms))
                        return (Forms)node;
                }
                return null;
            }
        }

        [XmlIgnore]
        public MainGroup Numerators
        {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.Numerators)
                        return (MainGroup)node;
                }
                return null;
            }
        }

        [XmlIgnore]
        public MainGroup Enumerations
        {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.Enumerations)
                        return (MainGroup)node;
                }
                return null;
            }
        }

        [XmlIgnore]
        public MainGroup GlobalModules
        {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(MainGroup)
                        && ((MainGroup)node).MainGroupType == MainGroupType.GlobalModules)
                        return (MainGroup)node;
                }
                return null;
            }
        }
        [XmlIgnore]
        public Resources Resources {
            get
            {
                foreach (ConfigurationNode node in this.m_Nodes)
                {
                    if (node.GetType() == typeof(Resources))
                        return (Resources)node;
                }
                return null;
            }
        }

        /// <summary>
        /// Возвращает Ru словарь
        /// </summary>
        public Language MainDictionaryRU
        {
            get
            {
                // Loads from MainDictionaryPathRU on first access and hooks OnContentChanged, so
                // renaming a code in the dictionary is carried through the configuration.
                if (this.m_MainDictionaryRU == null)
                    LoadMainDictionaryRU();
                return this.m_MainDictionaryRU;
            }
        }

        /// <summary>
        /// Возвращает Eng словарь
        /// </summary>
        public Language MainDictionaryENG
        {
            get
            {
                // First access also runs CorrectEngLanguage, which reads the Russian dictionary
                // field directly. The Russian dictionary must therefore already be loaded, as Load
                // makes sure by loading it first.
                if (this.m_MainDictionaryENG == null)
                    LoadMainDictionaryENG();
                return this.m_MainDictionaryENG;
            }
        }

        void CorrectEngLanguage()
        {
            // Gives the English dictionary every group and item code the Russian one has. Each
            // missing one is added with empty text and existing English texts are kept. Example:
            // Russian group G with items a and b, English G with only a, so b is added under G.
            // The file is saved even when nothing was added.
            string [] groups = this.m_MainDictionaryRU.GetGroups();

            for(int i = 0; i < groups.Length; i++){
                if(!m_MainDictionaryENG.IsExist(groups[i]))
                    this.m_MainDictionaryENG.AddGroup(groups[i], string.Empty);

                string[] ssr = this.m_MainDictionaryRU.GetItemsInGroup(groups[i]);
                for (int j = 0; j < ssr.Length; j++)
                {
                    if (!m_MainDictionaryENG.IsExist(ssr[j]))
                        this.m_MainDictionaryENG.AddIntoGroup(ssr[j], string.Empty, groups[i]);
                }
            }

            this.m_MainDictionaryENG.Save();
        }

        /// <summary>
        /// Обновляет системный словарь. ВНИМАНИЕ! Все изменения самостоятельные
        /// системные ключи будут утеряны!
        /// </summary>
        public bool UpdateMainDictionary()
        {
            // Merges the built-in default key sets into both dictionaries and returns true only
            // when both CombineWith calls return true. If the Russian merge returns false the
            // English one is not tried. If only the English merge returns false, the Russian
            // result is already saved and false is returned.
            if (this.MainDictionaryRU.CombineWith(Language.CreateEmptyLanguage(null, true)))
            {
                this.MainDictionaryRU.Save();
                OnChanged(false);
                if (this.MainDictionaryENG.CombineWith(Language.CreateEmptyLanguageENG(null, true)))
                {
                    this.MainDictionaryENG.Save();
                    OnChanged(false);
                    return true;
                }
            }
            return false;
        }

        public static event EventHandler CurrentConfigurationChanged;
        public static event EventHandler BeforeCurrentConfigurationChanged;

        #endregion

        public string MainDictionaryPathRU {
            // Fixed file names main.lng and maineng.lng. AddMainEngLngToApc looks for the same
            // English file name when building the archive.
            get { return this.DictionariesFolder + "\\main.lng"; }
        }
        public string MainDictionaryPathENG {
            get { return this.DictionariesFolder + "\\maineng.lng"; }
        }

        private void LoadMainDictionaryRU()
        {
            // Both dictionaries share one OnContentChanged handler, so a code rename in either
            // rewrites references across the configuration.
            this.m_MainDictionaryRU = LanguageUtilities.Language.Load(this.MainDictionaryPathRU);
            this.m_MainDictionaryRU.OnContentChanged += new EventHandler<LanguageContentChangedEventArgs>(m_MainDictionary_OnContentChanged);
        }
        private void LoadMainDictionaryENG()
        {
            // CorrectEngLanguage runs right after loading, so the English dictionary is in step
            // with the Russian one before any caller sees it.
            this.m_MainDictionaryENG = LanguageUtilities.Language.Load(this.MainDictionaryPathENG);
            this.m_MainDictionaryENG.OnContentChanged += new EventHandler<LanguageContentChangedEventArgs>(m_MainDictionary_OnContentChanged);
            CorrectEngLanguage();
        }

        /// <summary>
        /// Replaces a dictionary code in the View values of one object. A design element other than
        /// a tab page keeps its View in CommonProperty["View"]; any other object is scanned by
        /// reflection for public properties of type View. Only Dictionary views whose Value equals
        /// oldCode exactly change; a view holding "btnOk" becomes "btnConfirm" when that code is
        /// renamed.
        /// </summary>
        private void UpdateLanguageCode(object viewContainer, string oldCode, string newCode)
        {
            if (viewContainer is DesignElement && !(viewContainer is DesignTabPage))
            {
                var view = (View) ((DesignElement)viewContainer).CommonProperty["View"];
                if (view != null && view.Type == ViewType.Dictionary && view.Value == oldCode)
                    view.Value = newCode;
            }
            else
            {
                foreach (var prop in viewContainer.GetType().GetProperties().Where(prop => 
                    prop.PropertyType == typeof (View)).ToArray())
                {
                    var elem = (View) prop.GetValue(viewContainer, null);
                    if (elem != null && elem.Type == ViewType.Dictionary && elem.Value == oldCode)
                        elem.Value = newCode;
                }
            }
        }

        private void m_MainDictionary_OnContentChanged(object sender, LanguageContentChangedEventArgs e)
        {
            // Only code renames are handled: e.PreviousValue is the old code and
            // e.AffectedElementCode the new one. Each node from NodeUtilities.GetNodes is updated,
            // then the parts a form keeps outside the node tree: popup menu items, command bar
            // buttons, and design elements with their direct children.
            if (e.ChangeType == LanguageChangeType.ChangeCode)
            {
                foreach (var node in NodeUtilities.GetNodes(this))
                {
                    UpdateLanguageCode(node, e.PreviousValue, e.AffectedElementCode);

                    var form = node as ConfigurationForm;
                    if (form != null)
                    {
                        // Each entry of FormMenus is cast to PopupMenu, and only its direct
                        // PopupMenuItem children are visited.
                        foreach (var node1 in form.FormMenus)
                        {
                            foreach (INode node2 in ((PopupMenu) node1).Nodes)
                            {
                                if (node2 is PopupMenuItem)
                                {
                                    UpdateLanguageCode(node2, e.PreviousValue, e.AffectedElementCode);
                                }
                            }
                        }
                        if (form.FormCommandBar != null)
                        {
                            foreach (var button in form.FormCommandBar.Elements)
                            {
                                UpdateLanguageCode(button, e.PreviousValue, e.AffectedElementCode);
                            }
                        }
                    }

                    var dict = node as Dictionary;
                    // Secondary dictionary files are read from disk and get the same rename, and
                    // they are saved only when they contain the old code. The main dictionaries
                    // are skipped because they raised this event themselves.
                    if (dict != null && dict.Main == false)
                    {
                        var dictObj = Language.Load(Path.Combine(DictionariesFolder, dict.FileName));
                        if (dictObj.IsExist(e.PreviousValue))
                        {
                            dictObj.ChangeStrCode(e.PreviousValue, e.AffectedElementCode);
                            dictObj.Save();
                        }
                    }

                    var formDesign = node as FormDesign;
                    if (formDesign != null)
                    {
                        // Children of container elements are visited one level deep; a container
                        // inside a container is not descended into further.
                        foreach (var elem in formDesign.Document.Elements)
                        {
                            UpdateLanguageCode(elem, e.PreviousValue, e.AffectedElementCode);
                            if (elem is IElementContainer)
                            {
                                foreach (var child in ((IElementContainer) elem).Elements)
                                    UpdateLanguageCode(child, e.PreviousValue, e.AffectedElementCode);
                            }
                        }
                    }
                }
            }
        }

        #region Methods
        // Проверяет, используется ли данный элемент конфигурации
        // (например, Справочник или Документ, к которым в элементах
        // конфигурации объявлены реквизиты, и если да, то true
        public bool IsElementUsed(ConfigurationNode elem)
        {
            // A form size counts as used when any FormDesign under any ConfigurationForm names its
            // Id in Size. Every child of a ConfigurationForm is cast to FormDesign here.
            if (elem is FormSize)
            {
                var formsize = elem as FormSize;
                foreach (ConfigurationForm form in NodeUtilities.FindChildren<ConfigurationForm>(this))
                {
                    foreach (FormDesign device in form.Nodes)
                    {
                        if (formsize.Id == device.Size)
                            return true;
                    }
                }
            }
            else if (elem is Enumeration || elem is Catalog || elem is Document || elem is Numerator)
            {
                // References are stored as a plural group prefix plus the element Id. A catalog
                // with Id "Goods" is looked for as "Catalogs.Goods" in constants, in catalog,
                // document and table requisites, and in the requisites of their tabular parts,
                // each with one level of Folder.
                string type = "";
                if (elem is Enumeration)
                    type = "Enumerations." + elem.Id;
                else if (elem is Catalog)
                    type = "Catalogs." + elem.Id;
                else if (elem is Document)
                    type = "Documents." + elem.Id;
                else if (elem is Numerator)
                    type = "Numerators." + elem.Id;

                // Children of a Folder are cast straight to Constant, so every folder in this
                // group must hold only constants for the search to run.
                foreach (ConfigurationNode constOrFolder in Constants.Nodes)
                {
                    if (constOrFolder is Constant && (constOrFolder as Constant).Type == type)
                        return true;
                    if (constOrFolder is Folder)
                    {
                        foreach (object constObject in constOrFolder.Nodes)
                        {
                            if (((Constant)constObject).Type == type) return true;
                        }
                    }
                }

                // Catalog requisites sit under Elements, then Head and Tables; documents, below,
                // keep Head and Tables directly under the document node.
                foreach (ConfigurationNode catalogOrFolder in Catalogs.Nodes)
                {
                    if (catalogOrFolder is Catalog)
                    {
                        foreach (object reqObj in catalogOrFolder["Elements"]["Head"].Nodes)
                        {
                            if (((Requisite)reqObj).Type == type) return true;
                        }
                        foreach (object tableObj in catalogOrFolder["Elements"]["Tables"].Nodes)
                        {
                            foreach (object reqObj in ((ElementTable) tableObj).Nodes)
                            {
                                if (((Requisite)reqObj).Type == type) return true;
                            }
                        }
                    }
                    else if (catalogOrFolder is Folder)
                    {
                        foreach (Catalog catalog in catalogOrFolder.Nodes)
                        {
                            foreach (object reqObj in catalog["Elements"]["Head"].Nodes)
                            {
                                if (((Requisite)reqObj).Type == type) return true;
                            }
                            foreach (object tableObj in catalog["Elements"]["Tables"].Nodes)
                            {
                                foreach (object reqObj in ((ElementTable) tableObj).Nodes)
                                {
                                    if (((Requisite)reqObj).Type == type) return true;
                                }
                            }
                        }
                    }
                }

                foreach (ConfigurationNode docOrFolder in Documents.Nodes)
                {
                    if (docOrFolder is Document)
                    {
                        foreach (object reqObj in docOrFolder["Head"].Nodes)
                        {
                            if (((Requisite)reqObj).Type == type) return true;
                        }
                        foreach (object tableObj in docOrFolder["Tables"].Nodes)
                        {
                            foreach (object reqObj in ((ElementTable) tableObj).Nodes)
                            {
                                if (((Requisite)reqObj).Type == type) return true;
                            }
                        }
                    }
                    else if (docOrFolder is Folder)
                    {
                        foreach (Document document in docOrFolder.Nodes)
                        {
                            foreach (object reqObj in document["Head"].Nodes)
                            {
                                if (((Requisite)reqObj).Type == type) return true;
                            }
                            foreach (object tableObj in document["Tables"].Nodes)
                            {
                                foreach (object reqObj in ((ElementTable) tableObj).Nodes)
                                {
                                    if (((Requisite)reqObj).Type == type) return true;
                                }
                            }
                        }
                    }

                }

                // Free tables hold their requisites as direct children, with no Head or Tables
                // level.
                foreach (ConfigurationNode tableOrFolder in Tables.Nodes)
                {
                    if (tableOrFolder is Table)
                    {
                        foreach (object reqObj in ((Table) tableOrFolder).Nodes)
                        {
                            if (((Requisite)reqObj).Type == type) return true;
                        }
                    }
                    else if (tableOrFolder is Folder)
                    {
                        foreach (Table table in tableOrFolder.Nodes)
                        {
                            foreach (object reqObj in table.Nodes)
                            {
                                if (((Requisite)reqObj).Type == type) return true;
                            }
                        }
                    }
                }
            }
            // Also the result for any element type other than the five handled above.
            return false;
        }

        /// <summary>
        /// Возвращает список размеров форм в конфигурации
        /// </summary>
        public FormSize[] GetSizes()
        {
            // Every child of Forms.FormSizes is expected to be a FormSize, since Cast throws
            // InvalidCastException on any other node.
            return Forms.FormSizes.Nodes.Cast<FormSize>().ToArray();
        }

        /// <summary>
        /// Возвращает размер формы в конфигурации
        /// (или null, если конфигурация не содержит размер с таким именем).
        /// </summary>
        public FormSize GetSize(string Name)
        {
            // Returns the first size whose Id matches exactly, with case-sensitive comparison.
            foreach (FormSize entry in Forms.FormSizes.Nodes)
            {
                if (entry.Id == Name) return entry;
            }

            return null;
        }

        /// <summary>
        /// Возвращает размер в конфигурации
        /// (или null, если конфигурация не содержит такого размера).
        /// </summary>
        public FormSize GetSize(int width, int height)
        {
            // Both dimensions must match: 240 by 320 finds only a size with Width 240 and Height
            // 320, not one with the dimensions swapped.
            foreach (FormSize entry in Forms.FormSizes.Nodes)
            {
                if (entry.Width == width && entry.Height == height)
                    return entry;
            }

            return null;
        }

        // Переименовывает "типы" объектов в связанных с ними данных и формах,
        // например, при переименовании объекта "Товар" в "Продукт"
        // нужно, чтобы связанные типы уже хранили название "Продукт"
        public void RenameTypeDependencies(string lastname, string newname, Type elememtType)
        {
            // Returns at once when the name did not change. A FormSize rename updates Size on each
            // dialog form design and report element form design. The four data element types
            // instead update the Type of every matching constant and requisite.
            if (lastname == newname) return;

            if (elememtType == typeof(FormSize))
            {
                foreach (ConfigurationForm dialog in Forms.DialogForms.Nodes)
                {
                    foreach (FormDesign design in dialog.Nodes)
                    {
                        if (design.Size == lastname) design.Size = newname;
                    }
                }

                foreach (ReportForm report in Forms.ReportForms.Nodes)
                {
                    foreach (FormDesign design in report.ElementForm.Nodes)
                    {
                        if (design.Size == lastname) design.Size = newname;
                    }
                }
            }
            else if (elememtType == typeof(Catalog) || elememtType == typeof(Enumeration) ||
                elememtType == typeof(Document) || elememtType == typeof(Numerator))
            {
                // Here references use a singular prefix: renaming Enumeration "Colors" to "Shades"
                // turns "Enum.Colors" into "Enum.Shades". A Type that differs in any way from
                // lasttype is left unchanged.
                string lasttype = "";
                string newtype = "";

                if (elememtType == typeof(Enumeration))
                {
                    lasttype = "Enum." + lastname;
                    newtype = "Enum." + newname;
                }
                else if (elememtType == typeof(Catalog))
                {
                    lasttype = "Catalog." + lastname;
                    newtype = "Catalog." + newname;
                }
                else if (elememtType == typeof(Document))
                {
                    lasttype = "Document." + lastname;
                    newtype = "Document." + newname;
                }
                else if (elememtType == typeof(Numerator))
                {
                    lasttype = "Numerator." + lastname;
                    newtype = "Numerator." + newname;
                }

                // NodeUtilities.GetNodes<T> supplies the constants, catalogs, documents and tables
                // to update. Requisites are then read from the same Head and Tables subnodes that
                // IsElementUsed walks.
                foreach (Constant constant in NodeUtilities.GetNodes<Constant>(Constants))
                {
                    if (constant.Type == lasttype) constant.Type = newtype;
                }
                foreach (Catalog catalog in NodeUtilities.GetNodes<Catalog>(Catalogs))
                {
                    foreach (Requisite req in catalog["Elements"]["Head"].Nodes)
                    {
                        if (req.Type == lasttype) req.Type = newtype;
                    }
                    foreach (ElementTable table in NodeUtilities.GetNodes<ElementTable>(catalog["Elements"]["Tables"]))
                    {
                        foreach (Requisite req in table.Nodes)
                        {
                            if (req.Type == lasttype) req.Type = newtype;
                        }
                    }
                }
                foreach (Document doc in NodeUtilities.GetNodes<Document>(Documents))
                {
                    foreach (Requisite req in doc["Head"].Nodes)
                    {
                        if (req.Type == lasttype) req.Type = newtype;
                    }
                    foreach (ElementTable table in NodeUtilities.GetNodes<ElementTable>(doc["Tables"]))
                    {
                        foreach (Requisite req in table.Nodes)
                        {
                            if (req.Type == lasttype) req.Type = newtype;
                        }
                    }
                }
                foreach (Table table in NodeUtilities.GetNodes<Table>(Tables))
                {
                    foreach (Requisite req in table.Nodes)
                    {
                        if (req.Type == lasttype) req.Type = newtype;
                    }
                }
            }
        }

        /// <summary>
        /// Collects image lists from the Icons group and its direct Folder children. The folders
        /// are listed first and the group itself is appended, so lists inside folders come before
        /// the group's own lists. When there is no Icons group the result is an empty array.
        /// </summary>
        public ConfigurationImageList[] GetImageLists()
        {
            Group group = Resources.Icons;
            if (group == null) return new ConfigurationImageList[0];

            List<ConfigurationNode> nodes = group.Nodes.OfType<Folder>().Cast<ConfigurationNode>().ToList();
            nodes.Add(group);

            return nodes.SelectMany(node => node.Nodes.OfType<ConfigurationImageList>()).ToArray();
        }

        /// <summary>
        /// Builds the root tree node, tags it with this document, and adds the main groups in a
        /// fixed display order. Each child's caption comes from the current tree language,
        /// overwriting the Text the group gave it, and the order does not depend on the order of
        /// m_Nodes.
        /// </summary>
        public override TreeNode GetTreeNode()
        {
            TreeNode result = new TreeNode(Text);
            result.Tag = this;
            var lang = ConfigurationTreeLanguage.GetCurrentLanguage();

            TreeNode child = GlobalModules.GetTreeNode();
            child.Text = lang.GlobalModules;
            result.Nodes.Add(child);

            child = Constants.GetTreeNode();
            child.Text = lang.Constants;
            result.Nodes.Add(child);

            child = Catalogs.GetTreeNode();
            child.Text = lang.Catalogs;
            result.Nodes.Add(child);

            child = Documents.GetTreeNode();
            child.Text = lang.Documents;
            result.Nodes.Add(child);

            child = Numerators.GetTreeNode();
            child.Text = lang.Numerators;
            result.Nodes.Add(child);

            child = Tables.GetTreeNode();
            child.Text = lang.Tables;
            result.Nodes.Add(child);

            child = Enumerations.GetTreeNode();
            child.Text = lang.Enumerations;
            result.Nodes.Add(child);

            child = Forms.GetTreeNode();
            child.Text = lang.Forms;
            result.Nodes.Add(child);

            child = Resources.GetTreeNode();
            child.Text = lang.Resources;
            result.Nodes.Add(child);

            return result;
        }

        public override string ToString()
        {
            // Appends the localized Author and Version labels with their values to the base text.
            return base.ToString() +
                String.Format(", {0} \"{1}\", {2} \"{3}\"",
                Program.Language["Prop_Author"], m_Author, Program.Language["Prop_Version"], m_Version);
        }

        #endregion Methods

        #region XML

        /// <summary>
        /// Reads the schema embedded in the assembly as a resource. Problems in the schema itself
        /// are collected with their line and position and only logged at Debug level, so the schema
        /// is still returned and used.
        /// </summary>
        private static XmlSchema GetConfigurationSchema()
        {
            Stream stream =
                Assembly.GetExecutingAssembly().GetManifestResourceStream("Configurator.Configuration.main.xsd");
            string errors = "";

            ValidationEventHandler schemaEventHandler = (sender, e) => {
                var info = sender as IXmlLineInfo;
                errors += string.Format("> Severity: {0}; Line: {1}, Pos: {2} Message: {3}\r\n",
                    e.Severity, info.LineNumber, info.LinePosition, e.Message);
            };

            XmlSchema schema = XmlSchema.Read(stream, schemaEventHandler);

            if (errors.Length > 0)
            {
                Log.LogMessage(Log.Level.Debug, string.Format("Main.xml schema file errors and warnings:\r\n{0}", errors));
            }
            return schema;
        }

        /// <summary>
        /// Reads the main XML into a document whose folder already holds the unpacked files.
        /// Validation against the embedded schema runs while ConfigurationReader reads. Every
        /// error, and every warning because ReportValidationWarnings is set, is gathered into one
        /// string. hasValidationErrors is true when that string is not empty, and the text is
        /// logged rather than thrown.
        /// </summary>
        private static void Load(Stream stream, ConfigurationDocument configuration, out bool hasValidationErrors)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.Schemas.Add(GetConfigurationSchema());
            settings.Schemas.Compile();
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            string errors = "";
            settings.ValidationEventHandler += (sender, e) => {
                var info = sender as IXmlLineInfo;
                errors += string.Format("> Severity: {0}; Line: {1}, Pos: {2} Message: {3}\r\n",
                    e.Severity, info.LineNumber, info.LinePosition, e.Message);
            };

            // The GlobalModules group is added before the XML is read. When main.l9 is missing
            // from Modules, GlobalModule.Create makes the file; when it exists, an empty
            // GlobalModule node is added instead.
            using(XmlReader reader = XmlReader.Create(stream, settings))
            {
                configuration.Nodes.Add(new MainGroup(MainGroupType.GlobalModules));
                if (!File.Exists(configuration.ModulesFolder + '\\' + configuration.GlobalModuleFileName))
                    configuration.Nodes["GlobalModules"].Nodes.Add(
                        GlobalModule.Create(configuration.ModulesFolder + '\\' + configuration.GlobalModuleFileName));
                else
                    configuration.Nodes["GlobalModules"].Nodes.Add(new GlobalModule());

                // Moves the reader to the CONFIGURATION root element that WriteXml writes, past
                // the XML declaration and anything before it.
                reader.ReadToFollowing("CONFIGURATION");
                
                ConfigurationReader configurationReader = new ConfigurationReader();
                configurationReader.ReadConfigurationDocument(reader, configuration);
                // Russian is loaded before English because LoadMainDictionaryENG runs
                // CorrectEngLanguage, which reads the Russian dictionary field. Bookmarks load
                // last, once the node tree exists, and the document itself is passed to them.
                configuration.LoadMainDictionaryRU();
                configuration.LoadMainDictionaryENG();
                configuration.Bookmarks.Load(configuration.BookmarksFilePath, configuration);

                hasValidationErrors = errors.Length > 0;
                if (hasValidationErrors)
                {
                    Log.LogMessage(Log.Level.Debug, string.Format("Configuration schema errors and warnings:\r\n{0}", errors));
                }
            }
        }

        /// <summary>
        /// Загружает конфигурацию из файла упакованного архива (*.apf).
        /// </summary>
        /// <returns>Объект конфигурации ConfigurationDocument</returns>
        public static ConfigurationDocument Load(string filePath, out bool hasValidationErrors, ProgressCallback progressCallback = null)
        {
            // State is Loading so node changes during the build do not mark the document Edited.
            // The temporary folder is created, locked and given an info file before extraction.
            // With a progress callback SystemUtils extracts and reports percentages; without one
            // FastZip extracts directly.
            State = ConfigurationState.Loading;
            ConfigurationDocument configuration = new ConfigurationDocument();
            configuration.ConfigurationFolder = GenerateFolderPath();
            configuration.CreateFolders();
            configuration.CreateLock();
            configuration.PathConfiguration = filePath;
            configuration.CreateInfoFile();
            hasValidationErrors = false;
            try
            {
                if (progressCallback != null)
                {
                    SystemUtils.ExtractFromArchive(filePath, configuration.ConfigurationFolder,
                        percent => progressCallback.SendProgress(percent));
                }
                else
                {
                    FastZip archive = new FastZip();
                    archive.ExtractZip(filePath, configuration.ConfigurationFolder, null);
                }

                // Settings.MainFile is the XML file inside the unpacked folder; its base stream is
                // handed to the reader, which detects the encoding.
                using (StreamReader txtReader = new StreamReader(Path.Combine(configuration.ConfigurationFolder, Settings.MainFile)))
                {
                    Stream stream = txtReader.BaseStream;
                    Load(stream, configuration, out hasValidationErrors);
                }

                if (progressCallback != null)
                {
                    progressCallback.SendResult(configuration);
                }
            }
            catch (Exception ex)
            {
                // On failure the lock is released, the temporary folder deleted and State
                // restored. Without a callback the exception is rethrown. With one it goes to
                // SendError, and the method still returns the document, whose folder no longer
                // exists.
                configuration.RemoveFolders();
                State = ConfigurationState.Working;
                if (progressCallback == null)
                    throw;
                progressCallback.SendError(ex);
            }
            // State returns to Working here, or in the catch block before a rethrow.
            State = ConfigurationState.Working;
            return configuration;
        }

        /// <summary>
        /// Загружает конфигурацию из любого файла из нужной папки
        /// </summary>
        /// <returns></returns>
        public static ConfigurationDocument LoadFromDirectory(string path, out bool hasValidationErrors, string filePath = null)
        {
            // Reads a configuration that is already unpacked at path: no new folder, no extraction
            // and no CreateFolders. State is restored in finally even when reading throws, and the
            // exception then reaches the caller.
            State = ConfigurationState.Loading;

            ConfigurationDocument configuration = new ConfigurationDocument();
            configuration.ConfigurationFolder = path;
            configuration.PathConfiguration = filePath;
            configuration.CreateLock();
            configuration.CreateInfoFile();
            try
            {
                using (StreamReader txtReader = new StreamReader(configuration.ConfigurationFolder + '\\' + Settings.MainFile))
                {
                    Stream stream = txtReader.BaseStream;
                    Load(stream, configuration, out hasValidationErrors);
                }
            }
            finally
            {
                State = ConfigurationState.Working;
            }
            configuration.Edited = true; // it's temporary, local configuration, not saved yet.

            return configuration;
        }

        /// <summary>
        /// Создаёт (или восстанавливает) блокировку. После этого
        /// другие пользователи не смогут открыть данную
        /// конфигурацию в программе.
        /// </summary>
        private void CreateLock()
        {
            _lock = new FileLock(ConfigurationFolder);
            _lock.Lock();
        }

        private void CreateInfoFile()
        {
            // Must run after PathConfiguration is set, because the info file is created with that
            // path.
            _info = new InfoFile(ConfigurationFolder, PathConfiguration);
        }

        /// <summary>
        /// Возвращает путь к новой временной папке, в которую будут
        /// распакованы файлы конфигурации.
        /// </summary>
        /// <returns></returns>
        private static string GenerateFolderPath()
        {
            // Guid format "N" gives 32 hex digits without hyphens, so each call yields a new
            // folder name under the temporary configurations folder.
            return Path.Combine(Settings.GetTempConfigurationsFolder(), Guid.NewGuid().ToString("N"));
        }

        // Создаёт папки 'Modules', 'Images', 'Dictionaries', 'Bin'
        // (если ранее не созданы)
        private void CreateFolders()
        {
            // CreateDirectory does nothing for a folder that exists and creates missing parents,
            // so the Resources folder is created as needed. The Fonts folder is created as well.
            Directory.CreateDirectory(ConfigurationFolder);
            Directory.CreateDirectory(ImagesFolder);
            Directory.CreateDirectory(ModulesFolder);
            Directory.CreateDirectory(DictionariesFolder);
            Directory.CreateDirectory(BinFolder);
            Directory.CreateDirectory(FontsFolder);
        }

        public void RemoveFolders()
        {
            // The lock is released before the folder is deleted, and the deletion is tried only
            // when the folder exists, so the method can be called again after a failed load.
            if (_lock != null)
            {
                _lock.Unlock();
            }

            if (Directory.Exists(ConfigurationFolder))
            {
                SystemUtils.TryDeleteFolder(ConfigurationFolder, true);
            }
        }

        public static void SaveAllOpenForms()
        {
            // Asks every open editor window, whether print form, design, global module or global
            // menu editor, to save before the XML is written. Invoke runs SaveAll on the thread
            // that owns each form and waits for it, so this also works from a background thread.
            foreach (Form childForm in Application.OpenForms)
            {
                if (childForm is PrintFormDesignerForm)
                {
                    childForm.Invoke(new Action(() => (childForm as PrintFormDesignerForm).SaveAll()));
                }
                else if (childForm is DesignEditorForm)
                {
                    childForm.Invoke(new Action(() => (childForm as DesignEditorForm).SaveAll()));
                }
                else if (childForm is GlobalModuleEditorForm)
                {
                    childForm.Invoke(new Action(() => (childForm as GlobalModuleEditorForm).SaveAll()));
                }
                else if (childForm is GlobalMenuEditorForm)
                {
                    childForm.Invoke(new Action(() => (childForm as GlobalMenuEditorForm).SaveAll()));
                }
            }
        }

        public void SaveXMLCofiguration( ConfigurationDocument configuration, Action<double> progressCallback = null, bool isAutoSave = false  )
        {
            // FileMode.Create truncates any earlier file. The writer produces indented UTF-16
            // (Encoding.Unicode), and the file is closed before it is read back below.
            using(FileStream fs = new FileStream(string.Format(@"{0}\{1}", configuration.ConfigurationFolder, Settings.MainFile), FileMode.Create))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = Encoding.Unicode;
                using(XmlWriter writer = XmlWriter.Create(fs, settings))
                {
                    // Reset to 1000 before every write, so the static counter does not carry its
                    // value over from an earlier save.
                    PopupMenuItem.UniqParam = 1000u;
                    configuration.WriteXml(writer, progressCallback);
                }
            }

            Dictionary<int, Id_TableName> allCatalog = new Dictionary<int, Id_TableName>();
            List<int> errNumbCatalog = new List<int>(); // Номер каталога, в котором находится таблица с неправильным именем 

            using(FileStream fstr = new FileStream(string.Format(@"{0}\{1}", configuration.ConfigurationFolder, Settings.MainFile), FileMode.Open))
            {
                using(XmlReader xmlReader = XmlReader.Create(fstr))
                {
                    // Reading back the written file, rather than the node tree, means the check
                    // sees exactly the TABLENAME values that were saved.
                    allCatalog = configuration.GetAllCatalog(xmlReader);
                    errNumbCatalog = CheckTableName(allCatalog);
                }
            }

            // The dialog and any renaming happen only when at least one catalog fails the check.
            if (errNumbCatalog.Count > 0)
                AskUser(configuration, isAutoSave, allCatalog, errNumbCatalog);
        }
        
        private void AskUser(ConfigurationDocument configuration, bool isAutoSave, Dictionary<int, Id_TableName> allCatalog, List<int> errNmbrCatalog )
        {
            try
            {
                // Reloads the file as an XmlDocument with whitespace kept and no resolver for
                // external references. On the first non-auto save ErrMainXml is shown once: OK
                // renames and remembers the choice, Cancel remembers to skip. Auto saves never
                // prompt or rename. Any exception is shown in a message box instead of failing the
                // save.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(string.Format(@"{0}\{1}", configuration.ConfigurationFolder, Settings.MainFile));

                if (!_isUserWasAsked && !isAutoSave)
                {
                    _isUserWasAsked = true;
                    ErrMainXml errMainXml = new ErrMainXml(errNmbrCatalog, allCatalog);
                    errMainXml.TopMost = true;
                    DialogResult dialogResult = errMainXml.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        errMainXml.Close();
                        configuration._isEditTableName = false;
                    }
                    else if (dialogResult == DialogResult.OK)
                    {
                        configuration._isEditTableName = true;
                        RenameTableName(errNmbrCatalog, allCatalog, ref xmlDoc, configuration);
                    }
                }
                else if (configuration._isEditTableName && !isAutoSave)
                {
                    RenameTableName(errNmbrCatalog, allCatalog, ref xmlDoc, configuration);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Program.Language["CaptionError"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Flags each CATNUM whose TABLENAME does not contain that number as text. CATNUM 12 with
        /// "CH012" passes and "CH05" is flagged. Because only containment is tested, CATNUM 1 with
        /// "CH011" also passes.
        /// </summary>
        private static List<int> CheckTableName(Dictionary<int, Id_TableName> allCatalog)
        {
            List<int> errNumbCatalog = new List<int>();
            for (int i = 0; i < allCatalog.Count; i++)
            {
                int key = allCatalog.ElementAt(i).Key;
                if (!allCatalog.ElementAt(i).Value.tableName.Contains(key.ToString()))
                    errNumbCatalog.Add(key);
            }
            return errNumbCatalog;
        }

        /// <summary>
        /// For each flagged number, finds the CATALOG element whose CATNUM attribute equals it and
        /// sets TABLENAME on its ELEMENTS/HEAD children to "CH0" plus the number; 12 becomes
        /// "CH012", which then passes CheckTableName. The document is saved over the main file once
        /// after all changes, and errors are shown rather than thrown.
        /// </summary>
        private static void RenameTableName(List<int> errNmbrCatalog, Dictionary<int, Id_TableName> allCatalog, ref XmlDocument doc, ConfigurationDocument configuration)
        {
            try
            {
                foreach (int key in errNmbrCatalog)
                {
                    foreach (XmlElement xmlCatalog in doc.GetElementsByTagName(MAIN_XML_CATALOG))
                    {
                        if (xmlCatalog.Attributes[MAIN_XML_CATNUM].Value == key.ToString())
                        {
                            foreach (XmlNode elements in xmlCatalog)
                            {
                                if (elements.Name == MAIN_XML_ELEMENTS)
                                {
                                    foreach (XmlNode head in elements)
                                    {
                                        if (head.Name == MAIN_XML_HEAD)
                                        {
                                            head.Attributes[MAIN_XML_TABLENAME].Value = "CH0" + key.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                doc.Save(string.Format(@"{0}\{1}", configuration.ConfigurationFolder, Settings.MainFile));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Program.Language["CaptionError"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Catalog ID and TABLENAME pair read by GetAllCatalog, stored under the catalog's CATNUM.
        /// </summary>
        public struct Id_TableName 
        {
            public string id;
            public string tableName;
        }

        /// <summary>
        /// Reads the XML forward only. On each CATALOG tag it takes ID and CATNUM from the
        /// attributes, and a missing CATNUM counts as 0. A repeated CATNUM makes Add throw; that
        /// error, like any other, is shown in a message box and null is returned.
        /// </summary>
        public Dictionary<int, Id_TableName> GetAllCatalog(XmlReader xmlReader)
        {
            try
            {
                var xmlAllCatalog = new Dictionary<int, Id_TableName>();
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType != XmlNodeType.EndElement)
                    {
                        string id = null;
                        int CatNm = 0;
                        string tableName = null;
                        if (xmlReader.Name == MAIN_XML_CATALOG)
                        {
                            while (xmlReader.MoveToNextAttribute())
                            {
                                if (xmlReader.Name == MAIN_XML_ID)
                                    id = xmlReader.Value;
                                else if (xmlReader.Name == MAIN_XML_CATNUM)
                                    CatNm = Convert.ToInt32(xmlReader.Value);
                            }

                            // ReadToFollowing moves to the next ELEMENTS and then the next HEAD
                            // element, and TABLENAME is read from that HEAD's attributes. A
                            // catalog for which neither is found is not added.
                            if (xmlReader.ReadToFollowing(MAIN_XML_ELEMENTS) && xmlReader.ReadToFollowing(MAIN_XML_HEAD))
                            {
                                while(xmlReader.MoveToNextAttribute())
                                {
                                    if (xmlReader.Name == MAIN_XML_TABLENAME)
                                        tableName = xmlReader.Value;
                                }
                                xmlAllCatalog.Add(CatNm, new Id_TableName {id = id, tableName = tableName});
                            }
                        }
                    }
                }
                return xmlAllCatalog;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Program.Language["CaptionError"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Сохраняет текущую конфигурацию в указанную папку
        /// плоским файлом (xml).
        /// </summary>
        public static void SaveConfigurationWithoutZip(ConfigurationDocument configuration, Action<double> progressCallback = null,  bool isAutoSave = false)
        {
            // Обновления информации
            configuration._info.LastSave = DateTime.Now;
            // The info file is saved before the forms and the XML, so LastSave changes even when
            // the XML write then fails.
            configuration._info.Save();

            // Сохраняем дочерние окна
            SaveAllOpenForms();

            try
            {
                // SaveAllOpenForms runs first, so open editors have saved their contents before
                // WriteXml serializes the tree.
                configuration.SaveXMLCofiguration(configuration, progressCallback, isAutoSave);
            }
            catch (Exception ex)
            {
                // A failure to write Main.xml is reported, logged and rethrown, so
                // SaveConfiguration does not archive an incomplete file.
                MainForm.Current.Invoke(new Action(() => MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, ex, Program.Language["MsgCannotSaveConfigErr"])));
                Log.LogError(Log.Level.Error, "Unable to save current configuration.", ex);
                throw;
            }

            // Bookmarks are saved on the main form's thread after the XML save succeeded.
            MainForm.Current.Invoke(new Action(() => configuration.Bookmarks.Save(configuration.BookmarksFilePath)));
        }

        /// <summary>
        /// Adds the English main dictionary to the list of files to archive only when that file
        /// exists on disk.
        /// </summary>
        public static void AddMainEngLngToApc(ConfigurationDocument configuration,  ref List<FileSystemInfo> filesToApc)
        {
            if (File.Exists(Path.Combine(configuration.DictionariesFolder, "maineng.lng")))
            {
                FileInfo fileInfo = new FileInfo(Path.Combine(configuration.DictionariesFolder, "maineng.lng"));
                filesToApc.Add(fileInfo);
            }
        }

        public FileSystemInfo[] AllFilesToApc()
        {
            // Files for the .apf archive: everything GetAssociatedFSElements reports, plus
            // maineng.lng when present.
            FileSystemInfo[] files = GetAssociatedFSElements();
            List<FileSystemInfo> filesToApc = new List<FileSystemInfo>();
            filesToApc.AddRange(files);
            AddMainEngLngToApc(this, ref filesToApc);
            return filesToApc.ToArray();
        }

        /// <summary>
        /// Сохраняет текущую конфигурацию в указанный файл
        /// упакованного архива (*.apf).
        /// </summary>
        public static bool SaveConfiguration(string filePath, ConfigurationDocument configuration, ProgressCallback progressCallback = null)
        {
            // Progress weights of the stages: saving the XML 15%, archiving 35%, copying 45% and a
            // final 5%. They add up to 1.
            double[] stagesPercent = { .15, .35, .45, .05 };
            IEnumerator<double> stages = stagesPercent.Cast<double>().GetEnumerator();
            stages.MoveNext();

            double prevStage = 0;
            // Maps a stage's own 0..1 progress onto the whole. Halfway through archiving gives
            // 0.15 + 0.35 × 0.5 = 0.325, and a finished copy gives 0.5 + 0.45 = 0.95.
            Action<double> invokeProgress = percent => progressCallback.SafeSendProgress(prevStage + stages.Current * percent);
            Action nextStage = () =>
            {
                prevStage += stages.Current;
                stages.MoveNext();
            };
            // GetTempFileName creates an empty temporary file. The archive is built there and only
            // then copied over filePath, so a failure while archiving leaves the existing target
            // file as it was. The finally block deletes the temporary file.
            string tempPath = Path.GetTempFileName();

            // Kept because WriteXml may raise _dbVersion during this save; the catch below puts it
            // back when the save fails.
            var oldDbVersion = configuration._dbVersion;

            try
            {
                // проверяем целостность данных конфигурации
                if (!CheckIntegrity(configuration))
                {
                    // A refused dictionary repair stops the save before anything is written, and
                    // the callback gets an error with no exception object.
                    progressCallback.SafeSendError(null);
                    return false;
                }

                // If writing the XML throws, the exception, already reported and logged by
                // SaveConfigurationWithoutZip, skips archiving and reaches the catch below.
                SaveConfigurationWithoutZip(configuration, percent => invokeProgress(percent));
                nextStage();

                // The compression level comes from the current settings, and archive progress runs
                // through invokeProgress as the second stage.
                SystemUtils.CreateArchive(tempPath, configuration.AllFilesToApc(),
                    Settings.Current.ConfigurationCompressionLevel, configuration.ConfigurationFolder,
                    new ProgressCallback(state => invokeProgress(state.ProgressValue)));
                nextStage();

                SystemUtils.CopyFile(tempPath, filePath, true,
                  (copied, total) => invokeProgress((double)copied/total));

                // The info file records the new archive path only after the copy has succeeded.
                configuration._info.FilePath = filePath;
                configuration._info.Save();
                nextStage();

                // после успешного сохранения пометить конфигурацию
                // как не изменённую.
                configuration.Edited = false;
                // Edited = false on the line above also cleared the database flags, so later saves
                // do not raise DBVERSION again.
                progressCallback.SafeSendResult(null);
                return true;
            }
            catch (Exception ex)
            {
                WindowManager.ShowErrorMessage(ex.Message, WindowManager.AdditionalInfoElementType.None);

                // The version is restored only after RequireDBUpdate has set _isDbDirty. Edited is
                // not cleared on this path, so the flags stay set for the next attempt.
                if (configuration._isDbDirty == true)
                    configuration._dbVersion = oldDbVersion;

                progressCallback.SafeSendError(ex);
                return false;
            }
            finally
            {
                try
                {
                    // A failure to delete the temporary file is only logged, so it cannot change
                    // the method's result.
                    if(File.Exists(tempPath))
                        File.Delete(tempPath);
                }
                catch (Exception exc)
                {
                    Log.LogError(Log.Level.Error, "Невозможно удалить временный файл конфигурации", exc);
                }
            }
        }

        /// <summary>
        /// A dictionary reported as corrupted is either regenerated, when the user confirms, or
        /// ends the check with false, which cancels the save. Dictionaries after a refused one are
        /// not checked.
        /// </summary>
        private static bool CheckIntegrity(ConfigurationDocument configuration)
        {
            foreach (Dictionary dictionary in configuration.Resources.Dictionaries.Nodes)
            {
                if(dictionary.IsCorrupted(configuration.DictionariesFolder))
                {
                    if (WindowManager.ShowConfirmationMessage(String.Format(Program.Language["MsgDictionaryCorrupted"], dictionary.Id),
                        WindowManager.AdditionalInfoElementType.None))
                    {
                        dictionary.GenerateLangFile(configuration.DictionariesFolder);
                    }
                    else{
                        return false;
                    }
                }
            }
            return true;
        }

        protected override FileSystemInfo[] GetDependentFSElements()
        {
            // Files that belong to the document itself rather than to a child node: the main XML
            // and the bookmarks file.
            return new FileInfo[] {new FileInfo(Path.Combine(ConfigurationFolder, Settings.MainFile)), 
                                   new FileInfo(BookmarksFilePath)};
        }

        /// <summary>
        /// Writes the CONFIGURATION element: identification attributes, the running assembly's
        /// version, DBVERSION, UNIQUEPARAMS, the CONFIGURATIONFORMS mapping, and then each
        /// top-level node in m_Nodes order. After each node it reports (i+1)/Count, for example
        /// 0.1, 0.2 and so on up to 1.0 for ten nodes.
        /// </summary>
        public void WriteXml(XmlWriter xmlWriter, Action<double> progressCallBack = null)
        {
            Action<double> callProgress = percent => { if(progressCallBack != null) progressCallBack(percent); };

            xmlWriter.WriteStartElement("CONFIGURATION");
            xmlWriter.WriteAttributeString(MAIN_XML_ID, m_Id);
            xmlWriter.WriteAttributeString("AUTHOR", this.m_Author);
            xmlWriter.WriteAttributeString("AUTHOREN", this.m_AuthorEN);
            xmlWriter.WriteAttributeString("VERSION", this.m_Version);
            xmlWriter.WriteAttributeString("DESCRIPTION", this.m_Description);
            xmlWriter.WriteAttributeString("DESCRIPTIONEN", this.m_DescriptionEN);
            xmlWriter.WriteAttributeString("CURRENTDICT", this.m_CurrentDictionary);
            xmlWriter.WriteAttributeString(
                "ConfiguratorVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // The assignment inside the call both stores and writes the value: with
            // _DbUpdateNeeded set, version 4 becomes 5 in the file and in the field. The flag is
            // not cleared here, so each further write before it is cleared raises the version
            // again.
            xmlWriter.WriteAttributeString(
                "DBVERSION", (_dbVersion = _DbUpdateNeeded ? _dbVersion + 1 : _dbVersion).ToString());

            xmlWriter.WriteStartElement("UNIQUEPARAMS");
            xmlWriter.WriteAttributeString("DOCUMENTNUMBER", this.DocumentNumber.ToString());
            xmlWriter.WriteAttributeString("CATALOGNUMBER", this.CatalogNumber.ToString());
            xmlWriter.WriteAttributeString("TABLENUMBER", this.TableNumber.ToString());
            xmlWriter.WriteEndElement();

            // The forms mapping is written before the group nodes, so it follows UNIQUEPARAMS as
            // the second child of CONFIGURATION.
            this.WriteConfigurationForms(xmlWriter);

            for (int i = 0; i < Nodes.Count;i++)
            {
                ((ConfigurationNode)Nodes[i]).WriteXml(xmlWriter);
                callProgress((i + 1d)/Nodes.Count);
            }
            xmlWriter.WriteEndElement();
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            WriteXml(xmlWriter, null);
        }

        /// <summary>
        /// Writes a MODULESNAME tree that maps ids to lowercased module paths, then the XML of each
        /// module once. Dialog, report and global modules appear under two root ids each, one
        /// Russian and one English, with the same contents. Catalogs and documents are likewise
        /// written under paired roots, with their form names in each language.
        /// </summary>
        private void WriteConfigurationForms(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("CONFIGURATIONFORMS");

            var dialogFormModules = NodeUtilities.GetNodes(Forms.DialogForms, node => node is ConfigurationModule).Cast<ConfigurationModule>();
            var reportModules = NodeUtilities.GetNodes(Forms.ReportForms, node => node is ConfigurationModule).Cast<ConfigurationModule>();
            // Main is moved to the end of the global modules, both in the mapping and in the
            // module list written after it.
            var globalModules = MoveMainToEnd(NodeUtilities.GetNodes(GlobalModules, node => node is ConfigurationModule).Cast<ConfigurationModule>());

            xmlWriter.WriteStartElement("MODULESNAME");
            WriteModulesNameMapping(xmlWriter, dialogFormModules, "ФормыДиалогов");
            WriteModulesNameMapping(xmlWriter, dialogFormModules, "DialogForms");
            WriteModulesNameMapping(xmlWriter, reportModules, "ФормыОтчетов");
            WriteModulesNameMapping(xmlWriter, reportModules, "ReportForms");
            WriteModulesNameMapping(xmlWriter, globalModules, "ГлобальныеМодули");
            WriteModulesNameMapping(xmlWriter, globalModules, "Global");

            WriteNodesFormsMapping(xmlWriter, "Catalogs", Catalogs.Nodes,
                node =>
                    {
                        WriteConfigurationModuleMapping(xmlWriter, "ElementForm",
                                                ((Catalog) node).ElementForm);
                        WriteConfigurationModuleMapping(xmlWriter, "ListForm",
                                                ((Catalog) node).ListForm);
                    });

            WriteNodesFormsMapping(xmlWriter, "Справочники", Catalogs.Nodes,
                node =>
                    {
                        WriteConfigurationModuleMapping(xmlWriter, "ФормаЭлемента",
                                                ((Catalog) node).ElementForm);
                        WriteConfigurationModuleMapping(xmlWriter, "ФормаСписка",
                                                ((Catalog) node).ListForm);
                    });

            WriteNodesFormsMapping(xmlWriter, "Documents", Documents.Nodes,
                node =>
                    {
                        WriteConfigurationModuleMapping(xmlWriter, "DocumentForm",
                                                ((Document)node).DocumentForm);
                        WriteConfigurationModuleMapping(xmlWriter, "ListForm", ((Document)node).ListForm);
                    });

            WriteNodesFormsMapping(xmlWriter, "Документы", Documents.Nodes,
                node =>
                    {
                        WriteConfigurationModuleMapping(xmlWriter, "ФормаДокумента",
                                                ((Document) node).DocumentForm);
                        WriteConfigurationModuleMapping(xmlWriter, "ФормаСписка", ((Document) node).ListForm);
                    });
            xmlWriter.WriteEndElement();

            // Union drops modules it has already yielded and keeps first-seen order: catalogs,
            // documents, dialog forms, report forms, then global modules with Main last.
            foreach (var module in NodeUtilities.GetNodes(Catalogs, node => node is ConfigurationModule).Cast<ConfigurationModule>()
                .Union(NodeUtilities.GetNodes(Documents, node => node is ConfigurationModule).Cast<ConfigurationModule>())
                .Union(dialogFormModules).Union(reportModules).Union(globalModules))
            {
                module.WriteModuleXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Moves the first module whose Id is "Main" to the end and keeps the order of the rest:
        /// [A, Main, B] gives A, B, Main. Without a Main the sequence comes back unchanged. The
        /// result is lazy and enumerates the source again each time it is iterated.
        /// </summary>
        private IEnumerable<ConfigurationModule> MoveMainToEnd(IEnumerable<ConfigurationModule> globalModules)
        {
            var before = globalModules.TakeWhile(c => c.Id != "Main");
            var afterAndMain = globalModules.SkipWhile(c => c.Id != "Main");
            var main = afterAndMain.Take(1);
            afterAndMain = afterAndMain.Skip(1);
            return before.Concat(afterAndMain.Concat(main));
        }

        private void WriteNodesFormsMapping(XmlWriter xmlWriter, string rootId, IEnumerable<INode> nodes,
            Action<INode> writeFormsInfoCallback)
        {
            // Flattens one level of folders: a folder is replaced by its direct children, and
            // deeper folders are not expanded.
            nodes = nodes.SelectMany(node => (node is Folder) ? (IEnumerable<INode>)node.Nodes : new[] { node });

            // Writes an ITEM for rootId containing, for each node, a nested ITEM named by its Id
            // whose children the callback writes. Both levels are opened with leaveOpen, so they
            // are closed here.
            WriteNameMappingItem(xmlWriter, rootId, null, true);
            foreach (var node in nodes)
            {
                WriteNameMappingItem(xmlWriter, node.Id, null, true);
                writeFormsInfoCallback(node);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Opens one nested ITEM for each non-null path entry, writes one ITEM per module, then
        /// closes as many elements as it opened. The callers above pass a single entry, so each
        /// list gets one wrapping ITEM.
        /// </summary>
        private static void WriteModulesNameMapping(XmlWriter xmlWriter, IEnumerable<ConfigurationModule> modules, params string[] path)
        {
            if (path != null)
            {
                foreach (var p in path.Where(str => str != null))
                {
                    WriteNameMappingItem(xmlWriter, p, null, true);
                }
            }
            foreach (var module in modules)
            {
                WriteConfigurationModuleMapping(xmlWriter, module.Id, module);
            }

            if (path != null)
                foreach (var p in path.Where(str => str != null))
                {
                    xmlWriter.WriteEndElement();
                }
        }

        /// <summary>
        /// Clears only the pending increase. _isDbDirty stays set, so a later failed
        /// SaveConfiguration can still restore the earlier version.
        /// </summary>
        public void SetDbUploaded() {
            _DbUpdateNeeded = false;
        }

        /// <summary>
        /// VALUE is the module's full tree path joined with underscores and lowercased.
        /// </summary>
        private static void WriteConfigurationModuleMapping(XmlWriter xmlWriter, string itemId, ConfigurationModule module)
        {
            WriteNameMappingItem(xmlWriter, itemId, module.GetFullPath("_").ToLower());
        }

        /// <summary>
        /// With leaveOpen the ITEM stays open for nested items, and the caller must write the
        /// matching end element. VALUE is left out when null.
        /// </summary>
        private static void WriteNameMappingItem(XmlWriter xmlWriter, string id, string value = null, bool leaveOpen = false)
        {
            xmlWriter.WriteStartElement("ITEM");
            xmlWriter.WriteAttributeString(MAIN_XML_ID, id);
            if (value != null)
                xmlWriter.WriteAttributeString("VALUE", value);
            if (!leaveOpen)
                xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes each list in the order GetImageLists returns them: lists inside folders first,
        /// then the Icons group's own.
        /// </summary>
        public void WriteImageListsXml(XmlWriter xmlWriter)
        {
            foreach (ConfigurationImageList imglist in this.GetImageLists())
                imglist.WriteXml(xmlWriter);
        }

        // Создаёт новую конфигурацию.
        public static ConfigurationDocument Create(string Name, string Description, string DescriptionEN, string Author, string AuthorEN, string Version, string nameMainLanguage)
        {
            // Builds a new configuration in a fresh, locked temporary folder with the standard
            // top-level groups. CreateFolders runs first because the main global module file, the
            // global menu module and the main dictionary for nameMainLanguage are then created
            // inside the Modules and Dictionaries folders.
            ConfigurationDocument configurationDoc = new ConfigurationDocument(Name, Description, DescriptionEN, Author, AuthorEN, Version);
            configurationDoc.ConfigurationFolder = GenerateFolderPath();
            configurationDoc.CreateFolders();
            configurationDoc.CreateLock();
            configurationDoc.CreateInfoFile();
            // GlobalModules is added first and gets the global module and the menu module straight
            // away, looked up by the name "GlobalModules".
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.GlobalModules));
            configurationDoc.m_Nodes["GlobalModules"].Nodes.Add(GlobalModule.Create(
                configurationDoc.ModulesFolder + '\\' + configurationDoc.GlobalModuleFileName));
            configurationDoc.m_Nodes["GlobalModules"].Nodes.Add(GlobalMenuModule.Create(configurationDoc.ModulesFolder));
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.Constants));
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.Tables));
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.Documents));
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.Catalogs));
            configurationDoc.m_Nodes.Add(Forms.Create());
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.Enumerations));
            configurationDoc.m_Nodes.Add(new MainGroup(MainGroupType.Numerators));
            configurationDoc.m_Nodes.Add(Configurator.Configuration.Resources.Create());
            configurationDoc.m_Nodes["Resources"].Nodes["Dictionaries"].Nodes.Add(
                Dictionary.CreateMain(configurationDoc.DictionariesFolder, nameMainLanguage));
            return configurationDoc;
        }
        #endregion XML

        #region Compilation

        /// <summary>
        /// Process-wide state shared by all documents. Run, Install and Reinstall poll
        /// isCompilationState while they wait, and check lastCompilationResult to decide whether to
        /// go on.
        /// </summary>
        public static bool isCompilationState;
        public static CompilationResult lastCompilationResult = CompilationResult.None;
        public static bool isInstallationState;
        public static bool uninstCancelled = false;
        public static bool isRunningMobileAppState;

        /// <summary>
        /// Maps each module file name to its full tree path joined with underscores, for the
        /// CompilerManager. Catalogs and documents come through NodeUtilities.GetNodes. Dialog
        /// forms and global modules are read with one level of folders, and report forms only
        /// through their direct ConfigurationForm children. A repeated module name keeps the last
        /// path.
        /// </summary>
        private Hashtable GetFileName_IdScript()
        {
            var table = new Hashtable();

            foreach (ConfigurationNode node in NodeUtilities.GetNodes(Catalogs))
            {
                if (node is ConfigurationForm)
                {
                    table[(node as ConfigurationForm).Module] = (node as ConfigurationForm).GetFullPath("_");
                }
            }
            foreach (ConfigurationNode node in NodeUtilities.GetNodes(Documents))
            {
                if (node is ConfigurationForm)
                {
                    table[(node as ConfigurationForm).Module] = (node as ConfigurationForm).GetFullPath("_");
                }
            }
            // Inside a dialog-form folder every child is cast to ConfigurationForm; nested folders
            // are not expected.
            foreach (INode node in Forms.DialogForms.Nodes)
            {
                if (node is ConfigurationForm)
                {
                    table[(node as ConfigurationForm).Module] = (node as ConfigurationForm).GetFullPath("_");
                }
                else if (node is Folder)
                {
                    foreach (ConfigurationForm form in node.Nodes)
                    {
                        table[form.Module] = form.GetFullPath("_");
                    }
                }
            }
            foreach (ReportForm report in Forms.ReportForms.Nodes)
            {
                foreach (ConfigurationNode node in report.Nodes)
                {
                    if (node is ConfigurationForm)
                    {
                        table[(node as ConfigurationForm).Module] = (node as ConfigurationForm).GetFullPath("_");
                    }
                }
            }
            foreach (INode node in GlobalModules.Nodes)
            {
                if (node is ConfigurationModule)
                {
                    table[(node as ConfigurationModule).Module] = (node as ConfigurationModule).GetFullPath("_");
                }
                else if (node is Folder)
                {
                    foreach (ConfigurationModule form in node.Nodes)
                    {
                        table[form.Module] = form.GetFullPath("_");
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Пакует все apb-файлы и конфигурацию в файл для запуска на устройстве
        /// </summary>
        /// <param name="compileWorker"></param>
        /// <returns></returns>
        private bool CreateZipForExecuteMachine(BackgroundWorker compileWorker)
        {
            // Собираем все библиотеки для запуска на устройстве

            var files = new List<string>();

            // Gathers the compiled binaries, the main XML, the dictionaries, images and fonts.
            // Images and fonts come from Current's folders, the rest from this document's.
            var binFiles = Directory.GetFiles(BinFolder);
            files.AddRange(binFiles);
            // Конфигурацию
            files.Add(Path.Combine(ConfigurationFolder, Settings.MainFile));
            // Словари
            var dicts = Directory.GetFiles(DictionariesFolder);
            files.AddRange(dicts);
            //Изображения
            files.AddRange(Directory.GetFiles(Current.ImagesFolder));
            // Шрифты
            files.AddRange(Directory.GetFiles(Current.FontsFolder));

            // Запаковываем все в зип  для запуска на устройстве
            var execMachZipFile = Path.Combine(ExecMachProjectFolder, ExecMachProjectFileName);
            // The name transform stores each entry under its lowercased file name alone, so the
            // archive has no folders.
            ICSharpCode.SharpZipLib.Core.INameTransform zipNameTransform = new CustomZipNameTransform(s => Path.GetFileName(s).ToLower(), s => s.ToLower());
            FileSystemInfo[] fileInfos = files.Select(f => new FileInfo(f)).ToArray();
            bool success = true;
            // Archive progress from 0 to 1 is forwarded as 0 to 100 percent. Any Error state makes
            // the method return false, which CompileAllInternal turns into a compilation error.
            ProgressCallbackMethod progressCallback = state =>
                                     {
                                         ReportProgressCompilation(compileWorker, (int)(state.ProgressValue * 100)); 
                                         if (state.StateType == OperationProgressState.State.Error)
                                         {
                                             success = false;
                                         }    
                                     };
            ReportProgressCompilation(compileWorker,0);
            SystemUtils.CreateArchive(execMachZipFile, fileInfos, Settings.Current.AssemblyCompressionLevel, zipNameTransform, (ProgressCallback)progressCallback);
            return success;
        }

        public void NotifyBookmarksChanged()
        {
            OnChanged(false);
        }

        private void compileWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clearing isCompilationState here releases the wait loops in Run, Install and
            // Reinstall. A cancelled run passes CancelledCompilationResult to EndCompilation
            // instead of a result.
            isCompilationState = false;
            if (e.Cancelled)
            {
                lastCompilationResult = CompilationResult.Cancelled;
                onEndCompilaton(CancelledCompilationResult);
                return;
            }
            else
            {
                // Only an empty CompilationErrorList counts as OK. A single-script result, a
                // CompilationError or null, is not a list and so is recorded as CompilationError.
                if (e.Result is CompilationErrorList && (e.Result as CompilationErrorList).Count == 0)
                {
                    lastCompilationResult = CompilationResult.OK;
                }
                else
                {
                    lastCompilationResult = CompilationResult.CompilationError;
                }
                onEndCompilaton(e.Result);
            }
        }

        private void runWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Nothing is reported for a cancelled run here; CancelCompileAndRun reports its own
            // cancellation through onEndRunning.
            if (!e.Cancelled)
                onEndRunning(e.Result);
            isRunningMobileAppState = false;
        }

        private void installWorker_InstallWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // As with running, the end callback is skipped on cancellation. The install flag is
            // cleared either way so a new install can start.
            if (!e.Cancelled)
                onEndInstallation(e.Result);
            isInstallationState = false;
        }

        private void reinstallWorker_ReinstallWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
                onEndReinstallation(e.Result);
            isInstallationState = false;
        }

        private void compileWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressChanged is raised through the thread that started the worker, so the bar is
            // updated there. Nothing is shown until a bar has been supplied.
            if (progBar != null)
                progBar.Value = e.ProgressPercentage;
        }

        private void runWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (progBar != null)
                progBar.Value = e.ProgressPercentage;
        }

        private void installWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (progBar != null)
                progBar.Value = e.ProgressPercentage;
        }

        private CompilerManager GetCompileManager()
        {
            // A new CompilerManager is made for every compile, so it always gets the current
            // dictionary path and the current module-to-path map.
            string compilerPath = CompilerFullFileName;
            string modulesSourcePath = ModulesFolder;
            string binFolder = BinFolder;
            string globalNameFile = GlobalName_FullFileName;
            string localNameFile = LocalName_FullFileName;
            string dictFile = CurrentDictionaryPath;

            return new CompilerManager(compilerPath, modulesSourcePath, binFolder, globalNameFile, localNameFile, dictFile,
                                   GetFileName_IdScript(), Settings.ModuleExtension, Program.Language);
        }

        private CompilationErrorList CompileAllInternal(BackgroundWorker compileWorker, bool isRebuild)
        {   
            // A cancelled compile returns its partial list and does not pack. The device archive
            // is built only when there are no errors, and a failed pack adds one error, so the
            // result is not OK.
            CompilationErrorList list = GetCompileManager().CompileAll(compileWorker, isRebuild);

            if (compileWorker.CancellationPending)
                return list;

            if (list.Count == 0 && !CreateZipForExecuteMachine(compileWorker))
            {
                list.Add(new CompilationError(Program.Language["MsgApbFileCreationError"]));
            }
            return list;
        }

        private CompilationError CompileScriptInternal(KeyValuePair<string, string> name_id, BackgroundWorker compileWorker)
        {
            // Any exception is shown in a message box and null is returned, which the completion
            // handler records as CompilationError.
            try
            {
                return GetCompileManager().CompileScript(name_id, compileWorker);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        private void compileWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Переводим систему в режим компиляции конфигурации
            isCompilationState = true;
            // Runs on a worker thread, so BeginCompilation handlers are called away from the UI
            // thread. Cancellation is checked before starting and again after, and setting
            // e.Cancel makes RunWorkerCompleted see Cancelled.
            onBeginCompilation();
            if (CompileWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            object result;
            // The argument picks the job: a name/id pair compiles one script, a bool compiles
            // everything with that rebuild flag, and null throws.
            if (e.Argument is KeyValuePair<string, string>)
            {
                var name_id = (KeyValuePair<string, string>)e.Argument;
                CompilationError error = CompileScriptInternal(name_id, CompileWorker);
                result = error;
            }
            else
            {
                if (e.Argument != null)
                {
                    var list = CompileAllInternal(CompileWorker, (bool)e.Argument);
                    result = list;
                }
                else
                {
                    throw new Exception("Unknown script compilation parameter");
                }
            }
            e.Result = result;
            if (CompileWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sentinel passed to EndCompilation on cancellation, so handlers can tell it apart from a
        /// real result by reference.
        /// </summary>
        public static readonly object CancelledCompilationResult = new object();

        private void runWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Copies the device archive to the emulator or device and starts the app. Cancellation
            // is checked between steps, and progress is reported at 30, 70 and 100 percent.
            isRunningMobileAppState = true;

            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            onBeginRunning();

            // The platform setting picks the Android or the Windows Mobile emulator helper.
            Emulator emulatorSdk;
            if (Settings.Current.ActivePlatform == Platform.Android)
                emulatorSdk = new AndroidEmulator();
            else
                emulatorSdk = new WinmobileEmulator();

            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            emulatorSdk.BringEmulatorWindowToTop();
            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            RunWorker.ReportProgress(30);

            bool copyAssemblySuccess;
            string errorText = String.Empty;
            // Missing utilities and ActiveSync errors are shown to the user here, and any other
            // exception only counts as a failed copy.
            try
            {
                copyAssemblySuccess = emulatorSdk.CopyAssembly(out errorText, Current.ExecMachProjectFilePath);
            }
            catch (UtilityNotFoundException ex)
            {
                WindowManager.ShowErrorMessage(
                    String.Format(Program.Language["MsgUtilityNotFound"], ex.FileName), WindowManager.AdditionalInfoElementType.SettingsAndroid);
                copyAssemblySuccess = false;
            }
            catch (OpenNETCF.Desktop.Communication.RAPIException)
            {
                WindowManager.ShowErrorMessage(Program.Language["MsgActiveSyncNotFound"], WindowManager.AdditionalInfoElementType.None);
                copyAssemblySuccess = false;
            }
            catch
            {
                copyAssemblySuccess = false;
            }

            // A failure leaves a string in e.Result: the helper's own error text when it gave one,
            // otherwise a localized message. On success e.Result stays null.
            if (!copyAssemblySuccess)
            {
                if (errorText.Length > 0)
                    e.Result = errorText;
                else
                    e.Result = Program.Language["MsgConfigurationCopyingFailed"];

                // e.Cancel follows the pending flag, so a cancel requested during the copy
                // suppresses the result in runWorker_RunWorkerCompleted.
                e.Cancel = RunWorker.CancellationPending;
                return;
            }
            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            RunWorker.ReportProgress(70);

            bool requestIsComplete;

            try
            {
                requestIsComplete = emulatorSdk.RunAgentPlus(out errorText);
            }
            catch (UtilityNotFoundException ex)
            {
                WindowManager.ShowErrorMessage(
                    String.Format(Program.Language["MsgUtilityNotFound"], ex.FileName),
                    WindowManager.AdditionalInfoElementType.SettingsAndroid);
                requestIsComplete = false;
            }
            catch (OpenNETCF.Desktop.Communication.RAPIException)
            {
                WindowManager.ShowErrorMessage(Program.Language["MsgActiveSyncNotFound"], WindowManager.AdditionalInfoElementType.None);
                requestIsComplete = false;
            }
            catch
            {
                requestIsComplete = false;
            }

            if (!requestIsComplete)
            {
                if (errorText.Length > 0)
                    e.Result = errorText;
                else
                    e.Result = Program.Language["MsgConfigurationRunFailed"];

                e.Cancel = RunWorker.CancellationPending;
                return;
            }
            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            RunWorker.ReportProgress(100);
        }

        private void installWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Installs the package at installerPath, given as the worker argument, through the
            // emulator helper for the active platform.
            string installerPath = (string)e.Argument;
            Emulator emulatorSdk;
            if (Settings.Current.ActivePlatform == Platform.Android)
                emulatorSdk = new AndroidEmulator();
            else
                emulatorSdk = new WinmobileEmulator();
            // The output builders are shared statics, so they are recreated here before the
            // process they capture starts.
            _procOutSb = new StringBuilder();
            isInstallationState = true;
            string errorText;
            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            onBeginInstallation();

            Log.LogMessage(Log.Level.Info, String.Format("Installation started. Installer file path: {0}", installerPath));

            ((BackgroundWorker)sender).ReportProgress(33);
            bool finished = true;
            Process adbInstProcess;
            var outputText = String.Empty;
            var errorOut = String.Empty;
            ((BackgroundWorker)sender).ReportProgress(66);
            _procOutSb = new StringBuilder();
            _procErrSb = new StringBuilder();
            try
            {
                // When the helper returns a process, it is started with stdout and stderr read
                // asynchronously into the shared builders. It is polled without sleeping until it
                // exits or cancellation is requested, in which case it is killed.
                bool success = emulatorSdk.Install(out errorText, installerPath, out adbInstProcess, false);
                if (adbInstProcess != null)
                {
                    adbInstProcess.OutputDataReceived += proc_OutputDataReceived;
                    adbInstProcess.ErrorDataReceived += proc_ErrorDataReceived;
                    adbInstProcess.Start();
                    adbInstProcess.BeginErrorReadLine();
                    adbInstProcess.BeginOutputReadLine();
                    while (!adbInstProcess.HasExited)
                    {
                        if (((BackgroundWorker)sender).CancellationPending)
                        {
                            adbInstProcess.Kill();
                            e.Cancel = true;
                            adbInstProcess.CancelOutputRead();
                            return;
                        }
                    }
                    outputText = _procOutSb.ToString();
                    errorOut = _procErrSb.ToString();
                    // The install counts as failed on a negative exit code or when the captured
                    // output does not end in "Success". Lines are appended with no separators, so
                    // only the end of the last line matters.
                    if (adbInstProcess.ExitCode < 0 || !outputText.EndsWith("Success"))
                        finished = false;
                }
                
                // The helper's own return value is combined in, so both must succeed. The
                // installer file is deleted here when no exception occurred, and in the failure
                // branch below as well.
                finished &= success;

                if(File.Exists(installerPath))
                    File.Delete(installerPath);
            }
            catch(UtilityNotFoundException ex)
            {
                WindowManager.ShowErrorMessage(
                    String.Format(Program.Language["MsgUtilityNotFound"], ex.FileName),
                    WindowManager.AdditionalInfoElementType.SettingsAndroid);
                finished = false;
                Log.LogError(Log.Level.Error, "Exception", ex);
            }
            catch (System.ComponentModel.Win32Exception ex) {
                WindowManager.ShowErrorMessage(
                    String.Format(Program.Language["MsgUtilityNotFound"], "ADB"),
                    WindowManager.AdditionalInfoElementType.SettingsAndroid);
                finished = false;
                Log.LogError(Log.Level.Error, "Exception", ex);
            }
            catch {
                finished = false;
            }

            // Error text is taken from captured stderr first, then stdout, then a generic
            // localized message.
            if(!finished)
            {
                if(!String.IsNullOrEmpty(errorOut)) {
                    e.Result = Program.Language["MsgInnerADBError"] + " " + errorOut;
                }
                else if(!String.IsNullOrEmpty(outputText)) {
                    e.Result = Program.Language["MsgInnerADBError"] + " " + outputText;
                }
                else {
                    e.Result = Program.Language["MsgApkInstallError"];
                }
                e.Cancel = RunWorker.CancellationPending;
                if (File.Exists(installerPath))
                    File.Delete(installerPath);
                return;
            }
            ((BackgroundWorker)sender).ReportProgress(100);
        }

        private void reinstallWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Uninstalls the app before a reinstall and waits at most WaitTimeout seconds for the
            // process. _uninstallSuccess records the outcome for Reinstall.
            Emulator emulatorSdk;
            if (Settings.Current.ActivePlatform == Platform.Android)
                emulatorSdk = new AndroidEmulator();
            else
                emulatorSdk = new WinmobileEmulator();
            string uninstallError = String.Empty;
            _procOutSb = new StringBuilder();
            _procErrSb = new StringBuilder();
            uninstCancelled = false;
            isInstallationState = true;
            if (((BackgroundWorker)sender).CancellationPending)
            {
                e.Cancel = true;
                uninstCancelled = true;
                return;
            }
            onBeginReinstallation();

            Process adbRemProcess;
            var outputText = String.Empty;
            var errorOut = String.Empty;
            bool finished = true;

            try
            {
                emulatorSdk.Uninstall(out uninstallError, out adbRemProcess, false);

                if (adbRemProcess != null)
                {
                    adbRemProcess.OutputDataReceived += proc_OutputDataReceived;
                    adbRemProcess.ErrorDataReceived += proc_ErrorDataReceived;
                    adbRemProcess.Start();
                    adbRemProcess.BeginOutputReadLine();
                    adbRemProcess.BeginErrorReadLine();
                    // procTimeout holds the start time; the loop polls without sleeping until the
                    // process exits, 120 seconds pass, or cancellation is requested.
                    DateTime procTimeout = DateTime.Now;
                    while (!adbRemProcess.HasExited && (DateTime.Now - procTimeout).TotalSeconds < WaitTimeout)
                    {
                        if (((BackgroundWorker)sender).CancellationPending)
                        {
                            adbRemProcess.Kill();
                            e.Cancel = true;
                            uninstCancelled = true;
                            adbRemProcess.CancelOutputRead();
                            adbRemProcess.CancelErrorRead();
                            Log.LogMessage(Log.Level.Info, "Installation's been cancelled");
                            return;
                        }
                    }

                    // After a timeout the process is killed and the run counts as cancelled, with
                    // a timeout message, rather than as an error.
                    if (!adbRemProcess.HasExited)
                    {
                        adbRemProcess.Kill();
                        uninstCancelled = true; // because it's not error but limit exceed reason to cancel.
                        e.Result = Program.Language["MsgTimeoutExceed"];
                        Log.LogMessage(Log.Level.Info, "Timeout exceeded, ADB process's been killed");
                    }

                    adbRemProcess.CancelOutputRead();
                    adbRemProcess.CancelErrorRead();

                    errorOut = _procErrSb.ToString();
                    outputText = _procOutSb.ToString();

                    // A negative exit code, "INSTALL_FAILED" or "Failure" anywhere in stdout, or
                    // any stderr text at all marks the uninstall as failed.
                    if(adbRemProcess.ExitCode < 0 || outputText.IndexOf("INSTALL_FAILED") >= 0 || outputText.IndexOf("Failure") >= 0 || errorOut.Length > 0)
                        finished = false;
                    Log.LogMessage(Log.Level.Info, String.Format("Installation process finished. Success = {0}", finished));
                }
            }
            catch (UtilityNotFoundException ex)
            {
                Log.LogMessage(Log.Level.Error, "ADB utility not found.");

                WindowManager.ShowErrorMessage(
                    String.Format(Program.Language["MsgUtilityNotFound"], ex.FileName),
                    WindowManager.AdditionalInfoElementType.SettingsAndroid);
                
                finished = false;
            }
            catch (Exception exc)
            {
                Log.LogError(Log.Level.Error, "Exception caught!", exc);
                finished = false;
            }

            // The failure text is chosen in the same order as for installing, and
            // _uninstallSuccess is set to false so Reinstall does not go on to install.
            if (!finished)
            {
                if (!String.IsNullOrEmpty(errorOut))
                {
                    e.Result = Program.Language["MsgInnerADBError"] + " " + errorOut;
                }
                else if  (!String.IsNullOrEmpty(outputText))
                {
                    e.Result = Program.Language["MsgInnerADBError"] + " " + outputText;
                }
                else
                {
                    e.Result = Program.Language["MsgApkInstallError"];
                }

                e.Cancel = RunWorker.CancellationPending;
                _uninstallSuccess = false;
                return;
            }
            _uninstallSuccess = true;
        }

        /// <summary>
        /// Upper limit in seconds for the uninstall process in reinstallWorker_DoWork.
        /// </summary>
        private const int WaitTimeout = 120;
        /// <summary>
        /// Static and recreated by each worker run, so output is captured for one ADB process at a
        /// time.
        /// </summary>
        static StringBuilder _procOutSb;
        static StringBuilder _procErrSb;

        /// <summary>
        /// Called on a thread-pool thread for each line. The last call has null Data and appends
        /// nothing, since StringBuilder.Append ignores a null string.
        /// </summary>
        private static void proc_OutputDataReceived(object sendingProcess, DataReceivedEventArgs outLine)
        {
            Log.LogMessage(Log.Level.Info, String.Format("ADB output recieved: {0}", outLine.Data));
            _procOutSb.Append(outLine.Data);
        }

        private static void proc_ErrorDataReceived(object sendingProcess, DataReceivedEventArgs errLine)
        {
            Log.LogMessage(Log.Level.Info, String.Format("ADB error recieved: {0}", errLine.Data));
            _procErrSb.Append(errLine.Data);
        }

        /// <summary>
        /// Public static delegate fields rather than events, so assigning one replaces every
        /// earlier handler. The on-methods below call them only when they are not null.
        /// </summary>
        public delegate void BeginActionHandler();
        public static BeginActionHandler BeginCompilation;
        public static BeginActionHandler BeginRunning;
        public static BeginActionHandler BeginInstallation;
        public static BeginActionHandler BeginReinstallation;

        /// <summary>
        /// End handlers receive the worker's result: an error list, an error string, null on
        /// success, or CancelledCompilationResult.
        /// </summary>
        public delegate void EndActionHanler(Object compilationResult);
        public static EndActionHanler EndInstallation;
        public static EndActionHanler EndCompilation;
        public static EndActionHanler EndRunning;
        public static EndActionHanler EndReinstallation;

        private void onBeginCompilation()
        {
            if (BeginCompilation != null)
                BeginCompilation();
        }

        private void onBeginRunning()
        {
            if (BeginRunning != null)
                BeginRunning();
        }

        private void onBeginInstallation()
        {
            if (BeginInstallation != null)
                BeginInstallation();
        }

        private void onBeginReinstallation()
        {
            if (BeginReinstallation != null)
                BeginReinstallation();
        }

        private void onEndCompilaton(Object compilationResult)
        {
            if (EndCompilation != null)
                EndCompilation(compilationResult);
        }

        private void onEndRunning(Object runningResult)
        {
            if (EndRunning != null)
                EndRunning(runningResult);
        }

        private void onEndInstallation(Object installResult)
        {
            if (EndInstallation != null)
                EndInstallation(installResult);
        }

        private void onEndReinstallation(Object reinstallResult)
        {
            if (EndReinstallation != null)
                EndReinstallation(reinstallResult);
        }

        /// <summary>
        /// Created on first access with progress and cancellation support and its handlers
        /// attached. The run, install and uninstall workers follow the same pattern.
        /// </summary>
        private BackgroundWorker _compileWorker;
        private BackgroundWorker CompileWorker
        {
            get
            {
                if (_compileWorker == null)
                {
                    var compileWorker = new BackgroundWorker();
                    compileWorker.WorkerReportsProgress = true;
                    compileWorker.WorkerSupportsCancellation = true;

                    compileWorker.DoWork += new DoWorkEventHandler(compileWorker_DoWork);
                    compileWorker.ProgressChanged += new ProgressChangedEventHandler(compileWorker_ProgressChanged);
                    compileWorker.RunWorkerCompleted += compileWorker_RunWorkerCompleted;
                    _compileWorker = compileWorker;
                }
                return _compileWorker;
            }
        }

        private BackgroundWorker _runWorker;
        private BackgroundWorker RunWorker
        {
            get
            {
                if (_runWorker == null)
                {
                    var runWorker = new BackgroundWorker();
                    runWorker.WorkerReportsProgress = true;
                    runWorker.WorkerSupportsCancellation = true;
                    runWorker.DoWork += new DoWorkEventHandler(runWorker_DoWork);
                    runWorker.ProgressChanged += new ProgressChangedEventHandler(runWorker_ProgressChanged);
                    runWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(runWorker_RunWorkerCompleted);
                    _runWorker = runWorker;
                }
                return _runWorker;
            }
        }

        private BackgroundWorker _installWorker;
        private BackgroundWorker InstallWorker
        {
            get
            {
                if (_installWorker == null)
                {
                    var installWorker = new BackgroundWorker();
                    installWorker.WorkerReportsProgress = true;
                    installWorker.WorkerSupportsCancellation = true;
                    installWorker.DoWork += new DoWorkEventHandler(installWorker_DoWork);
                    installWorker.ProgressChanged += new ProgressChangedEventHandler(installWorker_ProgressChanged);
                    installWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(installWorker_InstallWorkerCompleted);
                    _installWorker = installWorker;
                }
                return _installWorker;
            }
        }

        private BackgroundWorker _reinstallWorker;

        /// <summary>
        /// Reports no progress, so ReportProgress must not be called on it. CancelCompileAndRun and
        /// Reinstall set its field to null to force a new worker.
        /// </summary>
        private BackgroundWorker DeinstallWorker
        {
            get
            {
                if (_reinstallWorker == null)
                {
                    var reinstallWorker = new BackgroundWorker();
                    reinstallWorker.WorkerReportsProgress = false;
                    reinstallWorker.WorkerSupportsCancellation = true;
                    reinstallWorker.DoWork += new DoWorkEventHandler(reinstallWorker_DoWork);
                    reinstallWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(reinstallWorker_ReinstallWorkerCompleted);
                    _reinstallWorker = reinstallWorker;
                }
                return _reinstallWorker;
            }
        }

        /// <summary>
        /// Bar passed to the last CompileAll or CompileScript. The compile, run and install
        /// progress handlers all write to it.
        /// </summary>
        private ToolStripProgressBar progBar;
        const string JARSIGNER_PATH = @"bin\jarsigner.exe";

        public void CancelCompileAndRun()
        {
            // The compile worker is only asked to cancel; its completion handler then reports the
            // cancellation.
            if (CompileWorker.IsBusy)
                CompileWorker.CancelAsync();

            // For the run, install and uninstall workers the cancel is requested and the field set
            // to null, so the next access creates a fresh worker. The end callback is called at
            // once with a cancellation message.
            if (RunWorker.IsBusy)
            {
                RunWorker.CancelAsync();
                _runWorker = null;
                onEndRunning(Program.Language["MsgConfigurationRunCanceled"]);
            }

            if (InstallWorker.IsBusy)
            {
                InstallWorker.CancelAsync();
                _installWorker = null;
                onEndInstallation(Program.Language["MsgConfigurationInstallationCanceled"]);
            }

            if (DeinstallWorker.IsBusy)
            {
                DeinstallWorker.CancelAsync();
                _reinstallWorker = null;
                uninstCancelled = true;
                onEndReinstallation(Program.Language["MsgConfigurationReinstallationCanceled"]);
            }
        }

        public void CompileAll(ToolStripProgressBar compilationProgBar, bool isRebuild)
        {

            var imgNodes = new List <ConfigurationNode> ();
            imgNodes = Resources.Icons.ToList();
            // Assigning IconsWithImages to itself runs that property's setter for each image list.
            // The node whose Text equals the literal is skipped.
            for(int i = 0; i < imgNodes.Count; i++)
            {
                if(imgNodes[i].Text != "Иконки")
                {
                    ((ConfigurationImageList) imgNodes[i]).IconsWithImages = ((ConfigurationImageList) imgNodes[i]).IconsWithImages;
                }
            }
            // сохранение пути - чтобы компилировать глобальный модуль с учетом положения исходной конфигурации
            MainForm.Current.Save(ConfigurationDocument.Current.PathConfiguration);
            // Set before the worker starts, so callers waiting on the flag do not pass through
            // early. A failed save clears it and records CompilationError instead of compiling.
            isCompilationState = true;
            try
            {
                SaveConfigurationWithoutZip(Current);
            }
            catch (Exception)
            {
                // Already reported and logged; a half-written main.xml is not compiled.
                isCompilationState = false;
                lastCompilationResult = CompilationResult.CompilationError;
                return;
            }
            progBar = compilationProgBar;
            // When a compile is already running, no new one starts and this call's isRebuild is
            // ignored.
            if (!CompileWorker.IsBusy)
                CompileWorker.RunWorkerAsync(isRebuild);
        }

        public void Run(ToolStripProgressBar runnigProgBar)
        {

            // комиляция
            CompileAll(runnigProgBar, true);

            // Waits for the compile by pumping the message loop. When called on the UI thread,
            // RunWorkerCompleted arrives through this loop, and that handler clears
            // isCompilationState. The run worker starts only after an OK result and when it is not
            // already busy.
            while (isCompilationState)
            {
                Application.DoEvents();
            }

            if (lastCompilationResult == CompilationResult.OK)
            {
                if (!RunWorker.IsBusy)
                    RunWorker.RunWorkerAsync();
            }
        }

        public void CompileScript(ToolStripProgressBar compilationProgBar, KeyValuePair<string, string> name_id)
        {
            // Saves open editors and compiles one script, without writing the XML first. It must
            // not be called while a compile is running, since RunWorkerAsync throws
            // InvalidOperationException on a busy worker.
            SaveAllOpenForms();
            progBar = compilationProgBar;
            CompileWorker.RunWorkerAsync(name_id);
        }

        private void InsertConfig(string apk, string config, string dbFile)
        {
            // Changes collected between BeginUpdate and CommitUpdate are applied together, so
            // entries can be deleted while the archive is enumerated. The file is then closed.
            var zip = new ZipFile(apk);
            zip.BeginUpdate();
            // res/raw/config_apb - удаляем конфиг и заменяем его.
            // META-INF/* - все файлы информации о цифровой подписи приложения,
            // поскольку в противном случае при инициализации активити возникает исключение
            // Failed to read line from META-INF/reso.SF
            foreach(ZipEntry entry in zip)
            {
                if(entry.Name.StartsWith("res/raw/") || entry.Name.StartsWith("META-INF/"))
                    zip.Delete(entry);
            }
            zip.Add(config, "/res/raw/config_apb");
            if (!String.IsNullOrEmpty(dbFile))
                zip.Add(dbFile, "/res/raw/base_db");
            zip.CommitUpdate();
            zip.Close();
        }

        public void CreateApkFile(string filename, out Process process, out string tmpname, string dbFile = null, bool noCancellation = true, string initialApk = null)
        {
            // Copies the base apk (agentp2.apk beside the program unless initialApk is given) to a
            // temporary file, inserts the device archive and any database, and runs jarsigner from
            // the Java SDK. jarsigner writes a signed copy to filename using the keystore beside
            // the program.
            string apkpath;
            if (string.IsNullOrEmpty(initialApk))
                apkpath = Path.Combine(Application.StartupPath, "agentp2.apk");
            else
                apkpath = initialApk;

            tmpname = Path.GetTempFileName();
            File.Copy(apkpath, tmpname, true);

            string keystore = Path.Combine(Application.StartupPath, "ap.keystore");
            InsertConfig(tmpname, ConfigurationDocument.Current.ExecMachProjectFilePath, dbFile);
            string outStr, errStr;
            EmulatorSdk.RunUtility(Path.Combine(Settings.Current.JavaSdkPath, JARSIGNER_PATH),
              String.Format("-keystore \"{0}\" -storepass KEYSTORE_PASSWORD -signedjar \"{1}\" \"{2}\" ap.keystore", keystore, filename, tmpname), out outStr,
              out errStr, out process, -1, noCancellation);
            // With noCancellation the temporary file is deleted and any jarsigner stdout is thrown
            // as an exception. Otherwise the caller receives the process and tmpname and must wait
            // for it and clean up.
            if(noCancellation)
            {
                if(File.Exists(tmpname))
                    File.Delete(tmpname);
                if(outStr.Length > 0)
                    throw new Exception(outStr);
            }
        }

        public void Install(ToolStripProgressBar instProgBar, string installerPath)
        {
            // Compiles and waits as Run does, then starts the install worker with the installer
            // path. Nothing is installed unless the compile ended OK.
            CompileAll(instProgBar, true);

            while (isCompilationState)
            {
                Application.DoEvents();
            }

            if (lastCompilationResult == CompilationResult.OK)
            {
                InstallWorker.RunWorkerAsync(installerPath);
            }
        }

        public void Reinstall(ToolStripProgressBar reinstProgBar, string installerPath)
        {
            // Compiles and waits, then runs the uninstall worker and pumps the message loop until
            // it finishes. The install starts only when the uninstall was neither cancelled nor
            // failed.
            CompileAll(reinstProgBar, true);

            while (isCompilationState)
            {
                Application.DoEvents();
            }

            if (lastCompilationResult == CompilationResult.OK)
            {
                DeinstallWorker.RunWorkerAsync();
                while (DeinstallWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                if (DeinstallWorker.IsBusy)
                {
                    DeinstallWorker.CancelAsync();
                    _reinstallWorker = null;
                    uninstCancelled = true;
                    throw new Exception("Time limit exceed");
                }

                if (!uninstCancelled && _uninstallSuccess)
                    InstallWorker.RunWorkerAsync(installerPath);
                else
                    uninstCancelled = false; // чтоб при следующем запуске было OK
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        public void ReportProgressCompilation(BackgroundWorker compilationWorker, int percent)
        {
            // Progress is reported through the CompileWorker property, as a percentage from 0 to
            // 100.
            CompilerManager.ReportProgress(CompileWorker, percent);
        }

        #endregion Compilation

        private string BookmarksFilePath
        {
            // The bookmarks file sits inside the working folder and is listed by
            // GetDependentFSElements, so it is archived with the configuration.
            get { return Path.Combine(ConfigurationFolder, "bookmarks"); }
        }
        /// <summary>
        /// Set by RequireDBUpdate and cleared together with Edited. It tells SaveConfiguration that
        /// a failed save must restore the earlier DbVersion.
        /// </summary>
        private bool _isDbDirty;
        private MdiChildBase m_TreeForm;
        /// <summary>
        /// While set, each WriteXml raises DbVersion by one. It is cleared when Edited becomes
        /// false or by SetDbUploaded.
        /// </summary>
        bool _DbUpdateNeeded = false;
        /// <summary>
        /// Outcome of the last uninstall run, checked by Reinstall. It starts true.
        /// </summary>
        private bool _uninstallSuccess = true;
        /// <summary>
        /// Loaded by Load and saved by SaveConfigurationWithoutZip on the main form's thread, in
        /// the bookmarks file.
        /// </summary>
        internal readonly Bookmarks Bookmarks = new Bookmarks();

        public static object ThreadApartment { get; private set; }

        public INode FindNodeWithGuid(string guid)
        {
            // Depth-first, pre-order search over the whole tree. The lazy LINQ stops at the first
            // match, so the order of top-level nodes decides among duplicate GUIDs.
            return this.Nodes.Select(node => FindNodeWithGuidRecursive(node, guid)).FirstOrDefault(result => result != null);
        }

        private INode FindNodeWithGuidRecursive(INode nodeToSearch, string guid)
        {
            // GUIDs are compared without regard to case; nodes that are not IUniquelyIdentified
            // are only descended into.
            if (nodeToSearch is IUniquelyIdentified && string.Compare(((IUniquelyIdentified)nodeToSearch).GUID, guid, ignoreCase: true) == 0)
            {
                return nodeToSearch;
            }

            return nodeToSearch.Nodes.Select(node => FindNodeWithGuidRecursive(node, guid)).FirstOrDefault(result => result != null);
        }
        #region ConfigurationForm
        [XmlIgnore]
        public MdiChildBase TreeForm
        {
            get { return m_TreeForm; }
            set
            {
                // Assigning a form hooks its FormClosed, so the reference clears itself when that
                // window closes.
                m_TreeForm = value;
                m_TreeForm.FormClosed += TreeForm_FormClosed;
            }
        }

        private void TreeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_TreeForm = null;
        }

        public override bool CanDelete
        {
            // The root document cannot be deleted from the tree.
            get { return false; }
        }

        public HelpCommand GetCommand()
        {
            // Context help for the document opens the ConfigurationTree topic.
            return HelpCommand.CreateTopicCommand("ConfigurationTree"); 
        }
        #endregion ConfigurationForm
    }
}
