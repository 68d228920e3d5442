using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Linq;
using System.Linq.Expressions;
using Configurator.Configuration;
using Configurator.UI;
using Timer = System.Timers.Timer;

namespace Configurator.Utils
{
    public class SettingChangedEventArgs : EventArgs
    {
        public SettingChangedEventArgs(string settingName)
        {
            SettingName = settingName;
        }

        public string SettingName { get; private set; } 
    }
    /// <summary>
    /// Class represents all settings used by application. It is serialized in file settings.xml.
    /// </summary>
    public class Settings
    {
        [NonSerialized]
        private static bool _corruptedFile = false;
        public static bool CorruptedFile
        {
            get { return _corruptedFile; }
            set { _corruptedFile = value; }
        }
        private const string m_ApplicationName = "Configurator";
        private const string m_Company = "Northwind Soft";
        private const string m_FileName = "settings.xml";
        private const string m_DefaultLanguage = "default.lng";
        private const string m_ModuleExtension = ".l9";
        private const string m_LanguageExtension = ".lng";
        private const string m_GlobalMainButtonMenu = "MainButtonMenu";
        private const string m_MainFile = "main.xml";
        private const string m_ExecMachProjectExtention = ".apb";
        private const string m_globalModuleL9 = "main.l9";
        private const string m_globalModuleBin = "main.bin";
        private const string m_GlobalMenuModule = "GlobalMenu";
        #region Fields

        private static Settings m_CurrentSettings;
        private const string UserSizesFileName = "UserFormSizes.xml";
        #endregion
        #region Events

        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        #endregion

        #region Methods

        private void OnSettingChanged(string settingName)
        {
            if(SettingChanged != null)
                SettingChanged(this, new SettingChangedEventArgs(settingName));
        }

        /// <summary>
        /// Gets the path to the folder where configuration file is stored.
        /// </summary>
        public static string ApplicationDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + m_Company + @"\" + m_ApplicationName; }
        }

        public static string LocalApplicationDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + m_Company + @"\" + m_ApplicationName; } 
        }
        /// <summary>
        /// Gets the path to the configuration file.
        /// </summary>
        public static string SettingsFilePath
        {
            get { return ApplicationDataFolder + @"\" + m_FileName; }
        }

        /// <summary>
        /// Gets the path to folder where languages are stored.
        /// </summary>
        public static string LanguagesFolder
        {
            get { return ApplicationDataFolder + @"\Languages"; }
        }

        /// <summary>
        /// Gets the global main button menu string.
        /// </summary>
        public static string GlobalMainButtonMenu
        {
            get { return m_GlobalMainButtonMenu; }
        }

        /// <summary>
        /// Gets the language extension.
        /// </summary>
        public static string LanguageExtension
        {
            get { return m_LanguageExtension; }
        } 

        /// <summary>
        /// Gets a value that shows if settings file exists in ApplicationDataFolder.
        /// </summary>
        public static bool FileExists
        {
            get
            {
                return File.Exists(SettingsFilePath);
            }
        }

        public static string GetTempConfigurationsFolder()
        {
            string dirName = Path.Combine(LocalApplicationDataFolder, "Configurations");
            if (!Directory.Exists(dirName))
                Directory.CreateDirectory(dirName);
            return dirName;
        }

        public static IEnumerable<FormSize> GetUserFormSizes()
        {
            try
            {
                List<FormSize> result = new List<FormSize>();
                using (XmlReader reader = XmlReader.Create(Path.Combine(ApplicationDataFolder, UserSizesFileName)))
                {
                    reader.ReadToFollowing("UserFormSizes");
                    while (reader.Read())
                    {
                        if (reader.Name == "UserFormSizes" && reader.NodeType == XmlNodeType.EndElement)
                            break;
                        if (reader.Name == "FormSize")
                        {
                            try
                            {
                                result.Add(new FormSize(reader.GetAttribute("Id"), Convert.ToInt32(reader.GetAttribute("Width")), Convert.ToInt32(reader.GetAttribute("Height")), true));
                            }
                            catch (Exception e)
                            {
                                Log.LogError(Log.Level.Warn, "Error while loading user size", e);
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Log.LogError(Log.Level.Warn, "Error while loading user sizes", e);
                return new FormSize[0];
            }
        }

        public static void SaveUserFormSizes(IEnumerable<FormSize> sizes)
        {
            string filePath = Path.Combine(ApplicationDataFolder, UserSizesFileName);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("UserFormSizes");
                foreach (FormSize size in sizes)
                {
                    writer.WriteStartElement("FormSize");
                    writer.WriteAttributeString("Id", size.Id);
                    writer.WriteAttributeString("Width", size.Width.ToString());
                    writer.WriteAttributeString("Height", size.Height.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Loads configuration file data in Current property.
        /// </summary>
        public static void Load()
        {
            var serialezer = new XmlSerializer(typeof (Settings));
            using (var file = new StreamReader(SettingsFilePath))
            {
                m_CurrentSettings = (Settings) serialezer.Deserialize(file);
            }
        }

        /// <summary>
        /// Gets the current configuration.
        /// </summary>
        public static Settings Current
        {
            get { return m_CurrentSettings; }
        }

        /// <summary>
        /// Creates new configuration file in ApplicationDataFilder created from
        /// default values and loads it. If configuration file already exist it
        /// is being replaced by new.
        /// </summary>
        public static void CreateSample()
        {
            m_CurrentSettings = new Settings();
            Save();
        }

        /// <summary>
        /// Saves current configuration in configuration file.
        /// </summary>
        public static void Save()
        {
            if (!Directory.Exists(ApplicationDataFolder))
                Directory.CreateDirectory(ApplicationDataFolder);
            var serialezer = new XmlSerializer(typeof(Settings));
            using (var file = new StreamWriter(SettingsFilePath))
            {
                serialezer.Serialize(file, m_CurrentSettings);
            }
        }

        /// <summary>
        /// Gets the file name of the default language.
        /// </summary>
        public static string DefaultLanguageFileName
        {
            get { return m_DefaultLanguage; }
        }

        /// <summary>
        /// Gets the path to default language file.
        /// </summary>
        public static string DefaultLanguageFilePath
        {
            get { return Settings.LanguagesFolder + @"\" + DefaultLanguageFileName; }
        }

        /// <summary>
        /// Gets the module extension.
        /// </summary>
        public static string ModuleExtension
        {
            get { return m_ModuleExtension; }
        } 

        /// <summary>
        /// Gets the name of main file.
        /// </summary>
        public static string MainFile
        {
            get { return m_MainFile; }
        }

        public static string GlobalMenuModule
        {
            get { return m_GlobalMenuModule; }
        }

        /// <summary>
        /// Gets the executed machine project extention.
        /// </summary>
        public static string ExecMachProjectExtention
        {
            get { return m_ExecMachProjectExtention; }
        }

        /// <summary>
        /// Gets the l9 global module name.
        /// </summary>
        public static string GlobalModuleL9
        {
            get { return m_globalModuleL9; }
        }

        /// <summary>
        /// Gets the bin global module name.
        /// </summary>
        public static string GlobalModuleBin
        {
            get { return m_globalModuleBin; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the file name of current language.
        /// </summary>
        public string LanguageFileName 
        {
            get { return m_LanguageFileName; }
            set { m_LanguageFileName = value; }
        }

        /// <summary>
        /// Gets the file name of current language.
        /// </summary>
        public string LanguageFilePath
        {
            get 
            {
                if (string.IsNullOrEmpty(LanguageFileName))
                    return null;
                return Settings.LanguagesFolder + @"\" + LanguageFileName;
            } 
        }

        /// <summary>
        /// Gets or sets the string collection of last searched texts.
        /// </summary>
        public StringCollection LastSearches
        {
            get { return m_LastSearches; }
            set { m_LastSearches = value; }
        }

        /// <summary>
        /// Adds specified texts to last searches collection.
        /// </summary>
        /// <param name="search">The text to add.</param>
        public void AddSearch(string search)
        {
            if (m_LastSearches.Contains(search))
                m_LastSearches.Remove(search);
            if (m_LastSearches.Count == 10)
                m_LastSearches.RemoveAt(9);
            m_LastSearches.Insert(0, search);
        }

        /// <summary>
        /// Gets or sets the value of syntax language used by application.
        /// </summary>
        public SyntaxLanguage SyntaxLanguage
        {
            get { return m_SyntaxLanguage; }
            set 
            { 
                m_SyntaxLanguage = value;
                OnSettingChanged("SyntaxLanguage");
            }
        } 

        /// <summary>
        /// Gets or sets the value of save before run settings.
        /// </summary>
        public SaveBeforeRunSetting SaveBeforeRun
        {
            get { return m_SaveBeforeRun; }
            set { m_SaveBeforeRun = value; }
        }

        /// <summary>
        /// Gets or sets the value of split container splitter in MenuEditor form.
        /// </summary>
        public int MenuEditorMSplitter
        {
            get { return m_MenuEditorMSplitter; }
            set { m_MenuEditorMSplitter = value; }
        }

        /// <summary>
        /// Gets or sets the value of splitter in DesignerBrowserForm.
        /// </summary>
        public int DesignerMSplitter1
        {
            get { return m_DesignerMSplitter1; }
            set { m_DesignerMSplitter1 = value; }
        }

        /// <summary>
        /// Gets or sets the value of splitter in DesignerBrowserForm.
        /// </summary>
        public int DesignerMSplitter2
        {
            get { return m_DesignerMSplitter2; }
            set { m_DesignerMSplitter2 = value; }
        }

        /// <summary>
        /// Gets or sets the value of splitter in DesignerBrowserForm.
        /// </summary>
        public int DesignerMSplitter3
        {
            get { return m_DesignerMSplitter3; }
            set { m_DesignerMSplitter3 = value; }
        }

        /// <summary>
        /// Gets or sets the value of splitter in DesignerBrowserForm.
        /// </summary>
        public int DesignerMSplitter4
        {
            get { return m_DesignerMSplitter4; }
            set { m_DesignerMSplitter4 = value; }
        }

        /// <summary>
        /// Gets a collection that stores paths to 10 recently opened files.
        /// </summary>
        [XmlArrayItem("FileName")]
        public OpenedFilePathCollection RecentOpenedFiles
        {
           get
           {
               return _recentOpenedFiles;
           }
        }

        /// <summary>
        /// Gets or sets the editor font.
        /// </summary>
        public StructureEditorFont EditorFont
        {
            get { return m_EditorFont; }
            set 
            { 
                m_EditorFont = value;
                OnSettingChanged("EditorFont");
            }
        }
        
        /// <summary>
        /// Gets or sets a value that shows if line numbers in single file editor are visible.
        /// </summary>
        public bool ShowLineNumbersInCodeEditor
        {
            get { return _lineNumbersInCodeEditor; }
            set
            {
                _lineNumbersInCodeEditor = value;
                OnSettingChanged("ShowLineNumbersInCodeEditor");
            }
        }

        /// <summary>
        /// Gets or sets the function brackets type.
        /// </summary>
        public UI.Utils.FunctionBrackets FunctionBracketsType
        {
            get { return _functionBracketsType; }
            set
            {
                _functionBracketsType = value;
                OnSettingChanged("FunctionBracketsType");
            }
        }

        /// <summary>
        /// Gets or sets the name of person that will be contacted in case of bug report.
        /// </summary>
        public string BugReportContactName { get; set; }

        /// <summary>
        /// Gets or sets the email of person that will be contacted in case of bug report.
        /// </summary>
        public string BugReportContactEmail { get; set; }

        /// <summary>
        /// Address the update check asks for "version;download url".
        /// </summary>
        public string UpdateUrl { get; set; } = "http://updates.example/confupdate.php";

        /// <summary>
        /// Address bug reports are posted to.
        /// </summary>
        public string BugReportUrl { get; set; } = "http://reports.example/confreport.php";

        /// <summary>
        /// Gets or sets the value that shows whether to check file associations or not.
        /// </summary>
        public bool CheckForFileAssociations
        {
            get { return _checkForFileAssociations; }
            set
            {
                _checkForFileAssociations = value;
                OnSettingChanged("CheckForFileAssociations");
            }
        }

        /// <summary>
        /// Gets or sets a value that shows whether to check for updatates at startup.
        /// </summary>
        public bool CheckUpdatesAtStartup
        {
            get { return _checkUpdatesAtStartup; }
            set
            {
                _checkUpdatesAtStartup = value;
                OnSettingChanged("CheckUpdatesAtStartup");
            }
        }

        /// <summary>
        /// Gets or sets the main form location.
        /// </summary>
        public Point MainFormLocation { get; set; }

        /// <summary>
        /// Gets or sets the main form state.
        /// </summary>
        public FormWindowState MainFormState
        {
            get { return _mainFormState; }
            set { _mainFormState = value; }
        }

        /// <summary>
        /// Gets or sets the main form size.
        /// </summary>
        public Size MainFormSize
        {
            get { return _mainFormSize; }
            set { _mainFormSize = value; }
        }

        /// <summary>
        /// Gets or sets a value that shows whether to restore MDI windows state or not.
        /// </summary>
        public bool MdiWindowsMaximized
        {
            get { return _mdiWindowsMaximized; }
            set { _mdiWindowsMaximized = value; }
        }

        /// <summary>
        /// Gets or sets a value that shows whether to enable auto save or not.
        /// </summary>
        public bool AutoSaveEnabled
        {
            get { return _autoSaveEnabled; }
            set { _autoSaveEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a num that determines period of configuration auto save.
        /// </summary>
        public int AutoSavePeriod
        {
            get { return _autoSavePeriod; }
            set { _autoSavePeriod = value; }
        }

        /// <summary>
        /// Gets or sets the last open/save file dialogs path.
        /// </summary>
        public string LastOpenSavePath
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the last value of PropertyGrid sort.
        /// </summary>
        public PropertySort PropertySort
        {
            get { return _propertySort; }
            set { _propertySort = value; }
        }

        /// <summary>
        /// Gets or sets the configuration compression level.
        /// </summary>
        public CompressionLevel ConfigurationCompressionLevel
        {
            get { return _configurationCompressionLevel; }
            set { _configurationCompressionLevel = value; }
        }

        /// <summary>
        /// Gets or sets the assembly compression level.
        /// </summary>
        public CompressionLevel AssemblyCompressionLevel
        {
            get { return _assemblyCompressionLevel; }
            set { _assemblyCompressionLevel = value; }
        }

        public Platform ActivePlatform
        {
            get { return _activePlatform; }
            set { _activePlatform = value; }
        }

        public string AndroidSDKPath
        {
            get { return _androidSdkPath; }
            set { _androidSdkPath = value; }
        }

        public string JavaSdkPath
        {
            get { return _javaSdkPath; }
            set { _javaSdkPath = value; }
        }
        public string NewApkPath
        {
            get { return _newApkPath; }
            set { _newApkPath = value; }
        }
        public string InitialApkPath
        {
            get { return _initialApkPath; }
            set { _initialApkPath = value; }
        }
        public string AndroidDbPath
        {
            get { return _androidDbPath; }
            set { _androidDbPath = value; }
        }
        public string AndroidSignFilePath
        {
            get { return _androidSignFilePath; }
            set { _androidSignFilePath = value; }
        }
        public string AndroidKeyPass
        {
            get { return _androidKeyPass; }
            set { _androidKeyPass = value; }
        }
        public string AndroidKeyAlias
        {
            get { return _androidKeyAlias; }
            set { _androidKeyAlias = value; }
        }
        public string AndroidKeyPassphrase
        {
            get { return _androidKeyPassphrase; }
            set { _androidKeyPassphrase = value; }
        }
        public string InitialCabPath
        {
            get { return _initialCabPath; }
            set { _initialCabPath = value; }
        }
        public string NewCabPath
        {
            get { return _newCabPath; }
            set { _newCabPath = value; }
        }
        public string WinDbPath
        {
            get { return _winDbPath; }
            set { _winDbPath = value; }
        }
        public bool AutoCompleteConstructions
        {
            get {return _autoCompleteConstructions;}
            set {_autoCompleteConstructions = value;}
        }
        public string primaryColor
        {
            get { return _primaryColor; }
            set { _primaryColor = value; }
        }
        public string secondaryColor
        {
            get { return _secondaryColor; }
            set { _secondaryColor = value; }
        }
        public string accientColor
        {
            get { return _accientColor; }
            set { _accientColor = value; }
        }
        public string mainButtonColor
        {
            get { return _mainButtonColor; }
            set { _mainButtonColor = value; }
        }
        public string splashLogo
        {
            get { return _splashLogo; }
            set { _splashLogo = value; }
        }
        public string splashBackground
        {
            get { return _splashBackground; }
            set { _splashBackground = value; }
        }
        public string formIcon
        {
            get { return _formIcon; }
            set { _formIcon = value; }
        }
        public FormFillType formFillType
        {
            get { return _formFillType; }
            set { _formFillType = value; }
        }
        public string fillFormColor
        {
            get { return _fillFormColor; }
            set { _fillFormColor = value; }
        }
        public string fillFormPicture
        {
            get { return _fillFormPicture; }
            set {_fillFormPicture = value;}
        }
        public string fillFormPattern
        {
            get { return _fillFormPattern; }
            set { _fillFormPattern = value; }
        }

        public bool InfoWindowVisible
        {
            get { return _infoWindowVisible; }
            set { _infoWindowVisible = value; }
        }

        public Point InfoWindowLocation { get; set; }
        
        public bool InfoWindowDocked
        {
            get { return _infoWindowDocked; }
            set { _infoWindowDocked = value; }
        }

        public Size InfoWindowSize
        {
            get { return _infoWindowSize; }
            set { _infoWindowSize = value; }
        }
        #endregion

        #region NestedTypes

        /// <summary>
        /// Represents a serialized editor font.
        /// </summary>
        public struct StructureEditorFont
        {
            [XmlAttribute("Name")]
            public string Name;
            [XmlAttribute("Size")]
            public int Size;

            public StructureEditorFont(string FontName, int FontSize)
            {
                Name = FontName;
                Size = FontSize;
            }
        }
        #endregion

        #region Defaults
        private string m_LanguageFileName = m_DefaultLanguage;
        private StringCollection m_LastSearches = new StringCollection();
        private SaveBeforeRunSetting m_SaveBeforeRun = SaveBeforeRunSetting.Yes;
        private int m_MenuEditorMSplitter = 140;
        private int m_DesignerMSplitter1 = 200;
        private int m_DesignerMSplitter2 = 355;
        private int m_DesignerMSplitter3 = 132;
        private int m_DesignerMSplitter4 = 320;
        private OpenedFilePathCollection _recentOpenedFiles = new OpenedFilePathCollection { MaxItemCount = 10 };        
        private StructureEditorFont m_EditorFont = new StructureEditorFont("Courier New", 10);
        private bool _lineNumbersInCodeEditor = true;
        private bool _checkForFileAssociations = true;
        private bool _checkUpdatesAtStartup = true;
        private FormWindowState _mainFormState = FormWindowState.Maximized;
        private Size _mainFormSize = new Size(800, 600);
        private bool _autoSaveEnabled = true;
        private int _autoSavePeriod = 2;
        private PropertySort _propertySort = PropertySort.Categorized;
        private CompressionLevel _configurationCompressionLevel = CompressionLevel.Normal;
        private CompressionLevel _assemblyCompressionLevel = CompressionLevel.Normal;
        private string _androidSdkPath = @"C:\Program Files\Android\android-sdk-windows\";//for Android
        private string _javaSdkPath = @"C:\Program Files\Java\jdk1.6.0_23\";//for Android
        private string _newApkPath = System.Windows.Forms.Application.StartupPath;
        private string _initialApkPath = String.Empty;
        private string _androidDbPath = String.Empty;        
        private string _androidSignFilePath = String.Empty;
        //по умолчанию
        private string _androidKeyPass = "<ANDROID_KEY_PASSWORD>";
        private string _androidKeyAlias = "samplekey";
        private string _androidKeyPassphrase = "<ANDROID_KEY_PASSPHRASE>"; //for Android
         
        private string _initialCabPath = String.Empty;
        private string _newCabPath = String.Empty;
        private string _winDbPath = String.Empty;//for Windows
        private bool _autoCompleteConstructions = true;

        //тема
        //по умолчанию
        private string _primaryColor = "#0081C9";
        private string _secondaryColor = "#A1D2EE";
        private string _accientColor = "#9CDA55";
        private string _mainButtonColor = "#0081C9";
        private string _splashLogo = "По умолчанию";
        private string _splashBackground = "По умолчанию";
        private string _formIcon = "По умолчанию";
        private FormFillType _formFillType = FormFillType.Pattern;
        private string _fillFormColor = "#FFFFFF";
        private string _fillFormPicture = "По умолчанию";
        private string _fillFormPattern = "По умолчанию";

        private bool _mdiWindowsMaximized = false;
        private SyntaxLanguage m_SyntaxLanguage;
        private UI.Utils.FunctionBrackets _functionBracketsType;
        private Platform _activePlatform;
        //инфо-окно
        private bool _infoWindowVisible = true;
        private bool _infoWindowDocked = true;
        private Size _infoWindowSize = new Size(800, 100);
        #endregion
    }
}
