/*
 * Shows a settings dialog. The constructor copies values from Settings.Current into the controls.
 * OK and Apply write them back, save them, and pass them on to the auto-save manager and the open
 * configuration document. A worker thread lists the installed font families, keeps only the ones
 * that measure as monospaced, and hands the list to the UI thread through the dispatcher; the font
 * name box stays disabled until then. While the window is open it rebuilds the bracket choices
 * whenever the program language changes, and a separate converter shows only the file-name part of
 * a path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Threading;
using System.Windows.Media;
using System.Windows.Data;
using Configurator.UI.Utils;
using Configurator.Utils;
using LanguageUtilities;
using System.Windows.Forms;
using System.Windows.Input;
using System.Drawing.Text;
using System.Drawing;
using Configurator.Configuration;
using System.Windows.Interop;

namespace Configurator.UI.Forms
{
    /// <summary>
    /// Логика взаимодействия для SettingsForm.xaml
    /// </summary>
    public partial class SettingsForm : System.Windows.Window, ISupportsContextHelp
    {
        /// <summary>
        /// ActivateTab maps each value to its tab page; a value outside these four leaves the
        /// current selection as it is.
        /// </summary>
        public enum Tab
        {
            General,
            CodeEditor,
            Languages,
            Android
        }

        /// <summary>
        /// Started by the constructor. CommitSettings checks IsAlive so that it does not take a
        /// font name from the box before BackgroundLoad has filled it.
        /// </summary>
        Thread _loadingThread;

        public SettingsForm()
        {
            InitializeComponent();
            // The shield image is set only when the system has UAC and the process is not running
            // as administrator.
            if (Program.HasOSUAC() && !Program.IsAdministrator())
                imgShield.Source = WpfUtils.BitmapToImageSource(System.Drawing.Icon.FromHandle(Program.GetStockIcon(StockIconIdentifier.Shield, StockIconOptions.Small | StockIconOptions.Handle)).ToBitmap());
            // Both stay in this state until BackgroundLoad re-enables the box and hides the
            // progress indicator on the UI thread.
            cbFontName.IsEnabled = false;
            fontsLoadingProgress.Visibility = System.Windows.Visibility.Visible;

            // The item sources are filled before InitSettings runs, because InitSettings selects
            // entries by index, item and value, and those only match once the items exist.
            cbFontSize.ItemsSource = GetFontSizes();
            cbFunctionBrackets.ItemsSource = GetFunctionBracketsTypes();
            cbSyntaxLanguage.ItemsSource = GetSyntaxLanguages();
            listViewLangs.ItemsSource = GetConfiguratorLanguages();
            cbConfigurationCompressionLevel.ItemsSource = GetCompressionLevels();
            cbAssemblyCompressionLevel.ItemsSource = GetCompressionLevels();
            // The thread starts before InitSettings, so the font name is never set here;
            // BackgroundLoad sets it once the list is ready.
            _loadingThread = new Thread(new ThreadStart(BackgroundLoad));
            _loadingThread.Start();
            InitSettings();
            // Centres the dialog on the main window. For example, main Left 100 and Width 800 with
            // this Width 400 gives 100 + 400 - 200 = 300.
            Left = MainForm.Current.Left + MainForm.Current.Width / 2 - this.Width / 2;
            Top = MainForm.Current.Top + MainForm.Current.Height / 2 - this.Height / 2;
        }

        public void ActivateTab(Tab tab)
        {
            switch (tab)
            {
                case Tab.General:
                    tabControl.SelectedItem = tabGeneral;
                    break;
                case Tab.CodeEditor:
                    tabControl.SelectedItem = tabCodeEditor;
                    break;
                case Tab.Languages:
                    tabControl.SelectedItem = tabLanguages;
                    break;
                case Tab.Android:
                    tabControl.SelectedItem = tabAndroid;
                    break;
            }
        }

        private void InitSettings()
        {
            // Each radio button is checked only when the stored value equals its own option.
            rbSaveBeforeRun_No.IsChecked = Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.No;
            rbSaveBeforeRun_Request.IsChecked = Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.Request;
            rbSaveBeforeRun_Yes.IsChecked = Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.Yes;

            chkAutoSave.IsChecked = Settings.Current.AutoSaveEnabled;
            numAutoSavePeriod.Value = Settings.Current.AutoSavePeriod;

            chkFileAssociations.IsChecked = Settings.Current.CheckForFileAssociations;
            UpdateFileAssociationStatus();

            chkCheckUpdates.IsChecked = Settings.Current.CheckUpdatesAtStartup;

            cbConfigurationCompressionLevel.SelectedValue = Settings.Current.ConfigurationCompressionLevel;
            cbAssemblyCompressionLevel.SelectedValue = Settings.Current.AssemblyCompressionLevel;

            txtAndroidSDKPath.Text = Settings.Current.AndroidSDKPath;
            txtJDKPath.Text = Settings.Current.JavaSdkPath;

            // A size of 0 is treated as unset, so the box keeps its default text.
            if (Settings.Current.EditorFont.Size != 0)
                cbFontSize.Text = Settings.Current.EditorFont.Size.ToString();

            chkShowLineNumbers.IsChecked = Settings.Current.ShowLineNumbersInCodeEditor;
            // The enum value is used directly as an index. This depends on the enum order matching
            // the two entries built by GetFunctionBracketsTypes.
            cbFunctionBrackets.SelectedIndex = (int)Settings.Current.FunctionBracketsType;

            cbSyntaxLanguage.SelectedItem = Settings.Current.SyntaxLanguage;

            // GetConfiguratorLanguages puts the Program.Language instance itself into the list for
            // the current file, so this value appears among the items.
            listViewLangs.SelectedValue = Program.Language;
        }

        private void CommitSettings()
        {
            // If no radio button is checked, SaveBeforeRun keeps its previous value.
            if (rbSaveBeforeRun_No.IsChecked.Value) Settings.Current.SaveBeforeRun = SaveBeforeRunSetting.No;
            if (rbSaveBeforeRun_Request.IsChecked.Value) Settings.Current.SaveBeforeRun = SaveBeforeRunSetting.Request;
            if (rbSaveBeforeRun_Yes.IsChecked.Value) Settings.Current.SaveBeforeRun = SaveBeforeRunSetting.Yes;

            Settings.Current.AutoSaveEnabled = chkAutoSave.IsChecked.Value;
            Settings.Current.AutoSavePeriod = (int)numAutoSavePeriod.Value;

            Settings.Current.CheckForFileAssociations = chkFileAssociations.IsChecked.Value;

            Settings.Current.CheckUpdatesAtStartup = chkCheckUpdates.IsChecked.Value;

            Settings.Current.ConfigurationCompressionLevel = (CompressionLevel)cbConfigurationCompressionLevel.SelectedValue;
            Settings.Current.AssemblyCompressionLevel = (CompressionLevel)cbAssemblyCompressionLevel.SelectedValue;

            Settings.Current.AndroidSDKPath = txtAndroidSDKPath.Text;
            Settings.Current.JavaSdkPath = txtJDKPath.Text;

            // The font is updated only when both boxes have a list selection. Text typed into a
            // box that is not in its list gives index -1 and leaves the font unchanged.
            if (cbFontName.SelectedIndex != -1 && cbFontSize.SelectedIndex != -1)
            {
                Settings.StructureEditorFont font = Settings.Current.EditorFont;
                // While fonts are still loading, the previous name is kept and only the size is
                // changed.
                if (!_loadingThread.IsAlive) font.Name = cbFontName.Text;
                // A selected index other than -1 means the text is one of the listed sizes, 6 to
                // 24, so it parses.
                font.Size = int.Parse(cbFontSize.Text);
                // The edited copy is assigned back to EditorFont to store the change.
                Settings.Current.EditorFont = font;
            }
            Settings.Current.ShowLineNumbersInCodeEditor = chkShowLineNumbers.IsChecked.Value;
            Settings.Current.FunctionBracketsType = (FunctionBrackets)cbFunctionBrackets.SelectedIndex;

            Settings.Current.SyntaxLanguage = (SyntaxLanguage)cbSyntaxLanguage.SelectedItem;
            // With nothing selected, the current language stays as it is.
            if (listViewLangs.SelectedValue != null)
                Program.Language = (Language)listViewLangs.SelectedValue;

            // Auto-save timing is applied first, then the settings are saved, then the open
            // document, if any, refreshes to the new values.
            AutoSaveManager.ApplySettings();
            Settings.Save();

            if (ConfigurationDocument.Current != null)
                ConfigurationDocument.Current.ApplySettingsChanges();
        }

        /// <summary>
        /// Runs on _loadingThread. Listing and measuring fonts happens off the UI thread; Invoke
        /// blocks this thread until the controls have been updated.
        /// </summary>
        private void BackgroundLoad()
        {
            string[] fonts = GetInstalledFonts();
            cbFontName.Dispatcher.Invoke((System.Action)(() =>
            {
                cbFontName.ItemsSource = fonts;
                // The saved name is set after ItemsSource so that it can match an entry in the new
                // list.
                if (Settings.Current.EditorFont.Name != null) cbFontName.Text = Settings.Current.EditorFont.Name;
                fontsLoadingProgress.Visibility = System.Windows.Visibility.Hidden;
                cbFontName.IsEnabled = true;
            }));
        }

        private void UpdateFileAssociationStatus()
        {
            bool exists = Program.IsAssociated();
            // Chooses the localized status text and its colour: green when associated, red when
            // not.
            lAssociationStatus.Text = Program.Language[exists ? "SettingsAssociated" : "SettingsNotAssociated"];
            lAssociationStatus.Foreground = new SolidColorBrush(exists ? Colors.Green : Colors.Red);
        }

        /// <summary>
        /// The entry order has to match the FunctionBrackets values, because the combo box index is
        /// cast to and from that enum. The second entry inserts the current tree language's
        /// end-of-function and end-of-procedure words into its format string.
        /// </summary>
        private static string[] GetFunctionBracketsTypes()
        {
            ConfigurationTreeLanguage lang = ConfigurationTreeLanguage.GetCurrentLanguage();
            return new string[]
                {
                    Program.Language["SettingsBracketTypeSlashes"],
                    string.Format(Program.Language["SettingsBracketTypeSigns"], lang.EndFunctionWord, lang.EndProcedureWord)
                };
        }
        /// <summary>
        /// Sizes 6 to 24 inclusive, which is 19 entries.
        /// </summary>
        private int[] GetFontSizes()
        {
            List<int> sizes = new List<int>();
            for (int i = 6; i < 25; i++) sizes.Add(i);
            return sizes.ToArray();
        }
        /// <summary>
        /// Only families that DetectMonospaced accepts are kept.
        /// </summary>
        private string[] GetInstalledFonts()
        {
            List<string> fonts = new List<string>();
            InstalledFontCollection fontCollection = new InstalledFontCollection();
            foreach (System.Drawing.FontFamily family in fontCollection.Families)
                if (DetectMonospaced(family)) fonts.Add(family.Name);
            return fonts.ToArray();
        }
        /// <summary>
        /// Uses Regular, or else the first available style among Bold, Italic and Bold Italic. It
        /// then measures "i." and "mw" at 10 points; equal widths mean narrow and wide glyphs take
        /// the same space. In a proportional font "i." comes out narrower, so the result is false.
        /// </summary>
        private static bool DetectMonospaced(System.Drawing.FontFamily fontFamily)
        {
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (!fontFamily.IsStyleAvailable(fontStyle))
            {
                if (fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Bold)) fontStyle = System.Drawing.FontStyle.Bold;
                else if (fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Italic)) fontStyle = System.Drawing.FontStyle.Italic;
                else if (fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)) fontStyle = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
            }

            using (Font font = new Font(fontFamily, 10, fontStyle))
            {
                int fontWidth1 = TextRenderer.MeasureText("i.", font).Width;
                int fontWidth2 = TextRenderer.MeasureText("mw", font).Width;
                return fontWidth1 == fontWidth2;
            }
        }
        private Language[] GetConfiguratorLanguages()
        {
            // Lists every .lng file in the languages folder. Each file is loaded from disk except
            // the current language's, which reuses the object already in use.
            string[] files = Directory.GetFiles(Settings.LanguagesFolder, "*.lng");
            Language[] languages = new Language[files.Length];

            for (int i = 0; i < files.Length; i++)
            {
                // This is a plain string comparison of the paths.
                if (Program.Language.Path == files[i])
                    languages[i] = Program.Language;
                else
                    languages[i] = LanguageUtilities.Language.Load(files[i]);
            }
            return languages;
        }
        private SyntaxLanguage[] GetSyntaxLanguages()
        {
            return new SyntaxLanguage[] { SyntaxLanguage.English, SyntaxLanguage.Russian };
        }
        private Dictionary<CompressionLevel, string> GetCompressionLevels()
        {
            return new Dictionary<CompressionLevel, string>()
                {
                    { CompressionLevel.NoCompression, Program.Language["CompressionLevel_NoCompression"] },
                    { CompressionLevel.Fastest, Program.Language["CompressionLevel_Fastest"] },
                    { CompressionLevel.Normal, Program.Language["CompressionLevel_Normal"] },
                    { CompressionLevel.Maximum, Program.Language["CompressionLevel_Maximum"] },
                };
        }

        /// <summary>
        /// Commits, then sets DialogResult to true before closing, so a caller that opened the
        /// dialog modally sees a confirmed result.
        /// </summary>
        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommitSettings();
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Same commit as OK, but the window stays open.
        /// </summary>
        private void btnApply_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommitSettings();
        }

        private void btnAssociateWithApc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Program.Associate())
                WindowManager.ShowInformationMessage(Program.Language["AssociationCompleted"]);
            else
                WindowManager.ShowErrorMessage(Program.Language["AssociationFailed"]);
            // The status label is refreshed whether the association succeeded or failed.
            UpdateFileAssociationStatus();
        }

        /// <summary>
        /// Resetting ItemsSource clears the selection, so the index is saved before the rebuild and
        /// restored afterwards.
        /// </summary>
        private void Program_LanguageChanged(object sender, EventArgs e)
        {
            int i = cbFunctionBrackets.SelectedIndex;
            cbFunctionBrackets.ItemsSource = GetFunctionBracketsTypes();
            cbFunctionBrackets.SelectedIndex = i;
        }

        /// <summary>
        /// Subscribed on Loaded and removed on Closed, so the program-wide event does not reach
        /// this window after it closes.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Program.LanguageChanged += Program_LanguageChanged;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Program.LanguageChanged -= Program_LanguageChanged;
        }

        /// <summary>
        /// The dialog opens at the folder in the text box. Cancelling leaves the text unchanged.
        /// </summary>
        private void btnAndroidSDKPath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = txtAndroidSDKPath.Text;
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                txtAndroidSDKPath.Text = folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Same pattern as the Android SDK picker, applied to the JDK path box.
        /// </summary>
        private void btnJDKPath_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = txtJDKPath.Text;
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                txtJDKPath.Text = folderBrowserDialog.SelectedPath;
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F1 opens help for this window, using the topic that GetCommand returns.
            if (e.Key == Key.F1)
            {
                MainForm.ShowHelp(MainForm.Current, this);
            }
        }

        /// <summary>
        /// Supplies the context help topic for this dialog.
        /// </summary>
        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("ConfiguratorSettings");
        }
    }

    /// <summary>
    /// Преобразовывает значение-путь к файлу в имя файла.
    /// </summary>
    public class FilePathConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The value is cast to string and reduced to its last path segment. For example,
        /// "C:\Langs\en.lng" becomes "en.lng".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Path.GetFileName((string)value);
        }

        /// <summary>
        /// Conversion runs one way only; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
