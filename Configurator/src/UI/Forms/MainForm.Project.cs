/*
 * Handles the main window's toolbar and menu commands: clipboard and search, alignment in the
 * design editor, compiling and running the configuration, building and installing the installer
 * package, recovering saved configurations, and storing the window's size and place in the
 * settings. Most commands work on ConfigurationDocument.Current and do nothing when it is null.
 * Installer commands either show InstallerCreationForm, which writes its values to
 * Settings.Current, or read those saved settings directly, then call CreateApk or the emulator's
 * CreateInstaller and pass the resulting path to InstallApk or ReinstallApk. FormClosing sets
 * _closingState, and Activated reads it, so menus stop being refreshed once closing is confirmed.
 */
namespace Configurator.UI.Forms {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Reflection.Emit;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Documents;
	using System.Windows.Forms;
	using System.Windows.Forms.Integration;
	using System.Windows.Input;
	using System.Windows.Interop;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using System.Windows.Threading;
	using System.Xml;
	using System.Xml.Serialization;
	using BalloonWPF;
	using Compilation;
	using Configurator.Configuration;
	using Configurator.UI;
	using Configurator.UI.Forms;
	using Configurator.UI.Utils;
	using Configurator.UI.Utils.Editors;
	using Configurator.UI.Utils.FindReplace;
	using Configurator.Utils;
	using Control = System.Windows.Forms.Control;
	using MessageBox = System.Windows.Forms.MessageBox;
	using Path = System.IO.Path;
	using Point = System.Drawing.Point;

    public partial class MainForm : MdiParentBase, ISupportsContextHelp {

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components is only disposed when disposing is true; when the call comes from a
            // finalizer, managed objects are left alone.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The command is chosen by the button's Name string, so a renamed toolbar button stops
        /// working without any error. The handler does nothing when the active editor is not an
        /// IDesignEditor, when the sender is not a ToolStripButton, or when the name matches no
        /// case.
        /// </summary>
        void toolStripButtonDesignEditor_Click(object sender, EventArgs e) {
            IDesignEditor editor = EditorsManager.ActiveEditor as IDesignEditor;
            if (sender is ToolStripButton && editor != null) {
                switch ((sender as ToolStripButton).Name) {
                    case "toolStripButtonAlignLeft":
                        editor.AlignLeft();
                        break;
                    case "toolStripButtonAlignRight":
                        editor.AlignRight();
                        break;
                    case "toolStripButtonAlignTop":
                        editor.AlignTop();
                        break;
                    case "toolStripButtonAlignBottom":
                        editor.AlignBottom();
                        break;
                    case "toolStripButtonCenterHor":
                        editor.CenterHorizontally();
                        break;
                    case "toolStripButtonCenterVert":
                        editor.CenterVertically();
                        break;
                    case "toolStripButtonSameWidth":
                        editor.SameWidth();
                        break;
                    case "toolStripButtonSameHeight":
                        editor.SameHeight();
                        break;
                    case "toolStripButtonSameSize":
                        editor.SameSize();
                        break;
                    case "toolStripButtonHorizontalSpacingEqual":
                        editor.MakeHorizontalSpacingEqual();
                        break;
                    case "toolStripButtonVerticalSpacingEqual":
                        editor.MakeVerticalSpacingEqual();
                        break;
                }
            }
        }

        /// <summary>
        /// Copy runs only when the active MDI child implements IClipboardWindow; with any other
        /// child, or with none, the click does nothing.
        /// </summary>
        private void toolStripButtonCopyToClipBoard_Click(object sender, EventArgs e) {
            if (ActiveMdiChild is IClipboardWindow) {
                (ActiveMdiChild as IClipboardWindow).Copy();
            }
        }

        /// <summary>
        /// Like copy, cut works only on an active child that implements IClipboardWindow.
        /// </summary>
        private void toolStripButtonCutToClipBoard_Click(object sender, EventArgs e) {
            if (ActiveMdiChild is IClipboardWindow) {
                (ActiveMdiChild as IClipboardWindow).Cut();
            }
        }

        /// <summary>
        /// Paste goes through the form's own Paste method and not through the IClipboardWindow
        /// check that copy and cut use.
        /// </summary>
        private void toolStripButtonPasteFromClipBoard_Click(object sender, EventArgs e) {
            Paste();
        }

        /// <summary>
        /// Opens the find and replace window in Find mode, limited to the current search area.
        /// </summary>
        private void toolStripButtonFind_Click(object sender, EventArgs e) {
            ShowFindReplaceWindow(SearchMode.Find, SearchOptions.SearchArea.Current);
        }

        /// <summary>
        /// An empty search box is ignored. Otherwise the combo box text is passed to SearchManager
        /// exactly as typed, with no trimming.
        /// </summary>
        private void toolStripButtonFindForward_Click(object sender, EventArgs e) {
            if (toolStripComboBoxFind.Text.Length > 0) {
                SearchManager.FindNext(toolStripComboBoxFind.Text);
            }
        }

        private void toolStripButtonFindBackward_Click(object sender, EventArgs e) {
            if (toolStripComboBoxFind.Text.Length > 0) {
                SearchManager.FindPrevious(toolStripComboBoxFind.Text);
            }
        }

        /// <summary>
        /// When m_ConfigurationTreeForm is null the button still toggles its checked state, but no
        /// form is added or removed.
        /// </summary>
        private void toolStripButtonShowConfigurationTree_CheckedChanged(object sender, EventArgs e) {
            if (m_ConfigurationTreeForm != null) {
                if (toolStripButtonShowConfigurationTree.Checked) {
                    AddMdiChildForm(m_ConfigurationTreeForm);
                } else {
                    RemoveMdiChildForm(m_ConfigurationTreeForm);
                }
            }
        }

        public bool ShowConfigurationTree {
            get {
                return toolStripButtonShowConfigurationTree.Checked;
            }
            set {
                // Assigning only on a real change means CheckedChanged adds or removes the tree
                // form once per actual switch.
                if (ShowConfigurationTree != value) {
                    toolStripButtonShowConfigurationTree.Checked = value;
                }
            }
        }

        /// <summary>
        /// Runs after the close has been confirmed by MainForm_FormClosing and removes the current
        /// document's folders.
        /// </summary>
        void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
            if (ConfigurationDocument.Current != null) {
                ConfigurationDocument.Current.RemoveFolders();
            }
        }

        /// <summary>
        /// Скомпилировать конфигурацию
        /// </summary>
        /// <param name="isRebuild">Произвести полную перекомпиляцию?</param>
		void CompileConfiguration(bool isRebuild) {
            // Both dictionaries are saved before the translation check, so they stay saved even if
            // the user then cancels. When the English dictionary has untranslated items, compiling
            // needs OK from the user. The dialog's caption is a fixed string and is not taken from
            // Program.Language.
            if (ConfigurationDocument.Current != null) {
                ConfigurationDocument.Current.MainDictionaryRU.Save();
                ConfigurationDocument.Current.MainDictionaryENG.Save();
                if (!ConfigurationDocument.Current.MainDictionaryENG.IsAllItemsTranslated()) {
                    DialogResult ret = MessageBox.Show(Program.Language["MsgBeforeCompileNotAllStrTranslate"], "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (ret == DialogResult.OK) {
                        ConfigurationDocument.Current.CompileAll(progBar, isRebuild);
                    }
                } else {
                    ConfigurationDocument.Current.CompileAll(progBar, isRebuild);
                }
            }
        }

        /// <summary>
        /// Stops both compiling and running through the current document. It does nothing when no
        /// document is open.
        /// </summary>
        void CancelCompilation() {
            if (ConfigurationDocument.Current != null) {
                ConfigurationDocument.Current.CancelCompileAndRun();
            }
        }

        /// <summary>
        /// An edited document first has its dictionaries saved. SaveBeforeRun decides what happens
        /// next: Yes saves the configuration, Request asks the user (Cancel stops the run, Yes
        /// saves, No runs without saving), and any other value runs without saving. A document with
        /// no path goes through SaveAs.
        /// </summary>
        void RunConfiguration() {
            if (ConfigurationDocument.Current != null) {
                if (ConfigurationDocument.Current.Edited) {
                    ConfigurationDocument.Current.MainDictionaryRU.Save();
                    ConfigurationDocument.Current.MainDictionaryENG.Save();
                    bool yes = (Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.Yes);
                    if (Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.Request) {
                        DialogResult ret = MessageBox.Show(Program.Language["MsgSaveConfigBeforeRunRequest"], Program.Language["MsgAttention"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (ret == DialogResult.Cancel) {
                            return;
                        }
                        if (ret == DialogResult.Yes) {
                            yes = true;
                        }
                    }
                    if (yes) {
                        if (ConfigurationDocument.Current.PathConfiguration != null) {
                            Save(ConfigurationDocument.Current.PathConfiguration);
                        } else {
                            SaveAs();
                        }
                    }
                }
                // This is reached for unedited documents too, and whatever Save or SaveAs
                // returned.
                ConfigurationDocument.Current.Run(progBar);


            }
        }

        /// <summary>
        /// Android gets an AndroidEmulator and every other platform a WinmobileEmulator. The
        /// emulator window is brought to the front before the application starts in it, and the
        /// output string from RunSolvoRia is not read.
        /// </summary>
        private void RunWithoutCopy() {
            Configurator.Utils.EmulationSdk.Emulator emulator;
            if (Settings.Current.ActivePlatform == Platform.Android) {
                emulator = new Configurator.Utils.EmulationSdk.AndroidEmulator();
            } else {
                emulator = new Configurator.Utils.EmulationSdk.WinmobileEmulator();
            }

            emulator.BringEmulatorWindowToTop();
            string stringResult;
            emulator.RunSolvoRia(out stringResult);
        }

        /// <summary>
        /// Returns the module name and its full path joined with "_" for the three script editor
        /// forms. For any other active child, or none, it returns default(KeyValuePair), whose Key
        /// and Value are both null.
        /// </summary>
        KeyValuePair<string, string> GetCurScriptNameAndId() {
            string moduleName = string.Empty;
            string id = string.Empty;
            if (ActiveMdiChild is GlobalModuleEditorForm) {
                moduleName = (ActiveMdiChild as GlobalModuleEditorForm).GlobalModule.Module;
                id = (ActiveMdiChild as GlobalModuleEditorForm).GlobalModule.GetFullPath("_");
            } else if (ActiveMdiChild is DesignEditorForm) {
                moduleName = (ActiveMdiChild as DesignEditorForm).ConfigurationForm.Module;
                id = (ActiveMdiChild as DesignEditorForm).ConfigurationForm.GetFullPath("_");
            } else if (ActiveMdiChild is GlobalMenuEditorForm) {
                moduleName = (ActiveMdiChild as GlobalMenuEditorForm).Module;
                id = (ActiveMdiChild as GlobalMenuEditorForm).GlobalMenuModule.GetFullPath("_");
            } else
                return new KeyValuePair<string, string>();

            return new KeyValuePair<string, string>(moduleName, id);
        }

        /// <summary>
        /// The dictionaries are saved before the script check, so they are saved even when the
        /// active window holds no script. A null Key from GetCurScriptNameAndId passes
        /// IsNullOrEmpty and ends the method. Exceptions from CompileScript are shown in a plain
        /// message box and not thrown on.
        /// </summary>
        void CompileCurrentScript() {
            ConfigurationDocument.Current.MainDictionaryRU.Save();
            ConfigurationDocument.Current.MainDictionaryENG.Save();
            KeyValuePair<string, string> scriptNameAndId = GetCurScriptNameAndId();
            if (string.IsNullOrEmpty(scriptNameAndId.Key)) {
                return;
            }
            try {
                ConfigurationDocument.Current.CompileScript(progBar, scriptNameAndId);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Only an edited document asks the user. Cancel keeps the form open. Yes saves to the
        /// known path, or through SaveAs when there is none, and keeps the form open if saving
        /// fails. No closes without saving.
        /// </summary>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (ConfigurationDocument.Current != null && ConfigurationDocument.Current.Edited) {
                DialogResult ret = MessageBox.Show(Program.Language["MsgConfirmSaveConfig"],
                    Program.Language["MsgAttention"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (ret == DialogResult.Cancel) {
                    e.Cancel = true;
                } else if (ret == DialogResult.Yes) {
                    if (ConfigurationDocument.Current.PathConfiguration != null) {
                        if (!Save(ConfigurationDocument.Current.PathConfiguration)) {
                            e.Cancel = true;
                        }
                    } else {
                        if (!SaveAs()) {
                            e.Cancel = true;
                        }
                    }
                }
            }
            // MainForm_Activated reads this flag so that it stops updating menu items once closing
            // goes ahead.
            _closingState = !e.Cancel;
        }

        private void CompileCurMenuItem_Click(object sender, EventArgs e) {
            CompileCurrentScript();
        }

        private void CompileAllMenuItem_Click(object sender, EventArgs e) {
            CompileConfiguration(false);
        }

        private void RebuildAllMenuItem_Click(object sender, EventArgs e) {
            CompileConfiguration(true);
        }

        private void tbtnCompileAll_Click(object sender, EventArgs e) {
            CompileConfiguration(false);
        }

        /// <summary>
        /// The Run button builds an installer into a temporary file from the saved settings and
        /// installs it. It does not call RunConfiguration.
        /// </summary>
        private void tbtnRun_Click(object sender, EventArgs e) {
            IstallInstallConfigWithCurrentOptions();
        }

        private void tbtnCompileCurrentScript_Click(object sender, EventArgs e) {
            CompileCurrentScript();
        }

        /// <summary>
        /// A report is sent with a null argument, so no exception is attached to it.
        /// </summary>
        private void tsmiSendBugReport_Click(object sender, EventArgs e) {
            Program.SendCrushReport(null);
        }

        private void tsmiCheckForUpdates_Click(object sender, EventArgs e) {
            UpdateWindow.CheckForUpdates();
        }

        void miRunProject_Click(object sender, System.EventArgs e) {
            // Like tbtnRun, this menu item builds and installs rather than running the
            // configuration in place.
            IstallInstallConfigWithCurrentOptions();
        }

        protected override void OnMdiChildActivate(EventArgs e) {
            // The search status text is cleared before the base class raises MdiChildActivate, so
            // a result message from one window is not shown for another.
            SetSearchStatusText(null);
            base.OnMdiChildActivate(e);
        }

        /// <summary>
        /// Возвращает контекстную справку по текущему вкладке окна.
        /// </summary>
        public HelpCommand GetCommand() {
            // Returns the "Introduction" topic whichever tab or child window is active.
            return HelpCommand.CreateTopicCommand("Introduction");
        }

        private void miCollapseChildren_Click(object sender, EventArgs e) {
            // Collapse and expand work only when the configuration tree is the active MDI child.
            if (ActiveMdiChild is ConfigurationTreeForm) {
                (ActiveMdiChild as ConfigurationTreeForm).CollapseChildrenNodes();
            }
        }

        private void miExpandChildren_Click(object sender, EventArgs e) {
            if (ActiveMdiChild is ConfigurationTreeForm) {
                (ActiveMdiChild as ConfigurationTreeForm).ExpandChildrenNodes();
            }
        }


        private void tsmiConfigurationRecovery_Click(object sender, EventArgs e) {
            // Scans the temporary configurations folder for recovery entries, using the main file
            // name and a false flag, and shows the results.
            var recoveryData = ConfigurationRecoveryUtils.Scan(Settings.GetTempConfigurationsFolder(), Settings.MainFile, false);
            ShowRecoveryWindow(recoveryData);
        }

        private void ShowRecoveryWindow(IEnumerable<ConfigurationRecoveryData> data) {
            var recoveryWindow = new ConfigurationRecoveryWindow();
            var interopHelper = new WindowInteropHelper(recoveryWindow);
            // Setting the owner through WindowInteropHelper keeps this WPF window over the Windows
            // Forms main window while it is modal.
            interopHelper.Owner = Handle;

            // Each handler casts sender back to ConfigurationRecoveryWindow, so these events must
            // be raised by the window itself.
            recoveryWindow.Open += recoveryWindow_Open;
            recoveryWindow.Save += recoveryWindow_Save;
            recoveryWindow.Delete += recoveryWindow_Delete;
            recoveryWindow.DeleteAll += recoveryWindow_DeleteAll;

            recoveryWindow.RecoveryData = data;
            // ShowDialog blocks until the window closes, and the handlers run while it is open.
            recoveryWindow.ShowDialog();
        }

        /// <summary>
        /// Anything but Yes leaves the data and the window untouched. After Yes, the list is set to
        /// null even if Delete threw, and the window is closed in every case.
        /// </summary>
        void recoveryWindow_DeleteAll(object sender, EventArgs e) {
            var res = MessageBox.Show(Program.Language["WarningDeleteRecoveryData"], Program.Language["MessageBoxCaption"],
                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (res != DialogResult.Yes) {
                return;
            }

            var recoveryWindow = (ConfigurationRecoveryWindow)sender;
            if (recoveryWindow.RecoveryData != null) {
                try {
                    ConfigurationRecoveryUtils.Delete(recoveryWindow.RecoveryData);
                }
                catch (Exception ex) {
                    WindowManager.ShowErrorMessage(ex.Message);
                }
                recoveryWindow.RecoveryData = null;
            }

            recoveryWindow.Close();
        }

        /// <summary>
        /// Only Yes goes ahead. The entry is taken off the list even when deleting its files threw;
        /// the error is then shown.
        /// </summary>
        void recoveryWindow_Delete(object sender, ConfigurationRecoveryDataEventArgs e) {
            var res = MessageBox.Show(Program.Language["WarningDeleteRecoveryData"], Program.Language["MessageBoxCaption"],
                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (res != DialogResult.Yes) {
                return;
            }

            var recoveryWindow = (ConfigurationRecoveryWindow)sender;
            try {
                ConfigurationRecoveryUtils.Delete(e.RecoveryData);
            }
            catch (Exception ex) {
                WindowManager.ShowErrorMessage(ex.Message);
            }
            // Where is lazy, so every removal wraps the previous sequence in another filter. For
            // example, removing A and then B leaves data.Where(r => r != A).Where(r => r != B),
            // and the filters run whenever the window reads the list.
            recoveryWindow.RecoveryData = recoveryWindow.RecoveryData.Where(r => r != e.RecoveryData);
        }

        /// <summary>
        /// The recovered configuration is saved to the chosen .apc file first, and the recovery
        /// data is deleted only after that. Exceptions from Save or Delete are not caught here.
        /// Cancelling the dialog changes nothing.
        /// </summary>
        void recoveryWindow_Save(object sender, ConfigurationRecoveryDataEventArgs e) {
            var recoveryWindow = (ConfigurationRecoveryWindow)sender;
            var dialog = new SaveFileDialog {
                Filter = Program.Language["SaveOpenDialogFilter"] + " (*.apc)|*.apc",
                FileName = e.RecoveryData.Name
            };
            if (dialog.ShowDialog() == DialogResult.OK) {
                ConfigurationRecoveryUtils.Save(dialog.FileName, e.RecoveryData);
                ConfigurationRecoveryUtils.Delete(e.RecoveryData);
                recoveryWindow.RecoveryData = recoveryWindow.RecoveryData.Where(r => r != e.RecoveryData);
            }
        }

        void recoveryWindow_Open(object sender, ConfigurationRecoveryDataEventArgs e) {
            var recoveryWindow = (ConfigurationRecoveryWindow)sender;

            // Nothing happens unless the open configuration closes successfully.
            if (CloseConfiguration()) {
                bool shouldShowWarning = false;
                ConfigurationDocument doc = null;
                try {
                    // shouldShowWarning comes back from LoadFromDirectory when the main XML does
                    // not match its schema. A corrupt file throws XmlException and is reported in
                    // the information window.
                    doc = ConfigurationDocument.LoadFromDirectory(e.RecoveryData.Path, out shouldShowWarning, e.RecoveryData.ConfigurationFileName);
                } catch (XmlException) {
                    AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgRecoveryErrorConfigFileCorrupted"]);
                    return;
                } finally {
                    // The finally block removes the entry from the list whether loading succeeded,
                    // failed with XmlException, or threw some other exception that leaves this
                    // method.
                    recoveryWindow.RecoveryData = recoveryWindow.RecoveryData.Where(r => r != e.RecoveryData);
                }

                // A document loaded with a configuration path is marked as recovered; one with a
                // null or empty path is not.
                doc.IsRecovered = !string.IsNullOrEmpty(doc.PathConfiguration);
                SetConfigurationDocument(doc);

                if (shouldShowWarning) {
                    // The message type itself is stored as the row's clip object, in the grid
                    // row's Tag.
                    AddMessage(InfoWindowForm.MessageType.ConfigFileCorrupted, InfoWindowForm.MessageType.ConfigFileCorrupted, Program.Language["MainXmlDoesntMatchSchema"]);
                }

                // The window closes only after the document has been set, so a failed load leaves
                // the window open with the entry already removed.
                recoveryWindow.Close();

                // Updating the main dictionary is reported with the SRError icon.
                if (doc.UpdateMainDictionary()) {
                    AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MainDictionaryUpdated"]);
                }
            }
        }

        private void MainForm_Resize(object sender, EventArgs e) {
            // Size is stored only in Normal state, so a maximized size never replaces the restored
            // size. State is stored unless minimized, so the next start does not open minimized.
            if (WindowState == FormWindowState.Normal) {
                Settings.Current.MainFormSize = this.Size;
            }
            if (WindowState != FormWindowState.Minimized) {
                Settings.Current.MainFormState = this.WindowState;
            }
        }

        private void MainForm_LocationChanged(object sender, EventArgs e) {
            // Location is stored only in Normal state, so the positions of a maximized or
            // minimized window are never saved.
            if (WindowState == FormWindowState.Normal) {
                Settings.Current.MainFormLocation = this.Location;
            }
        }

        /// <summary>
        /// Finds the visible control under a point given in this form's client coordinates. When
        /// that control is the MdiClient, the point goes to screen and then to MdiClient
        /// coordinates so the MDI child under it is returned. The search goes down only one level,
        /// and the result is null when nothing is there.
        /// </summary>
        public Control GetChildControlAtPoint(Point point) {
            Control ret = GetChildAtPoint(point, GetChildAtPointSkip.Invisible);
            if (ret is MdiClient) {
                ret = ret.GetChildAtPoint((ret as MdiClient).PointToClient(PointToScreen(point)), GetChildAtPointSkip.Invisible);
            }
            return ret;
        }

        private void miCancelCompilation_Click(object sender, EventArgs e) {
            CancelCompilation();
        }

		/// <summary>
		/// Returns the path of the installer it built, or an empty string when the user cancels,
		/// compilation fails, creation fails or anything throws. With tmpFile the package goes into
		/// a new temporary file instead of the path chosen in the window.
		/// </summary>
		string InstallApkWithOptionsWindow(bool tmpFile = false) {
			string newApkPath = string.Empty;
			try {
				InstallerCreationForm InstallerCreationWindow = new InstallerCreationForm(tmpFile);
				// Centers the window on the main form. For example, Left 100, Width 1000 and a
				// window width of 400 give 100 + 500 - 200 = 400.
				InstallerCreationWindow.Left = this.Left + this.Width / 2 - InstallerCreationWindow.Width / 2;
				InstallerCreationWindow.Top = this.Top + this.Height / 2 - InstallerCreationWindow.Height / 2;

				/*Устанавливает предка окна, как текущее окно редактируемой конфигурации( this.Handle = MainForm )
				 * что не позволит пользователю переключиться в окно программы с помощью клавиатуры или мышки
				 * пока активным является текущее модальное окно*/
				WindowInteropHelper helper = new WindowInteropHelper(InstallerCreationWindow);
				helper.Owner = this.Handle;

				//Для модального окна CТRL+F9 будет передаваться главной программе и запускать конфигурацию
				ElementHost.EnableModelessKeyboardInterop(InstallerCreationWindow);

				// The window also keeps the main form's handle in its public field.
				InstallerCreationWindow.handle = this.Handle;

				InstallerCreationWindow.ShowDialog();

				// The emulator is made from the platform in the settings before the Result check,
				// so it reflects what the window has just saved.
				Configurator.Utils.EmulationSdk.Emulator emulator;

				if (Configurator.Utils.Settings.Current.ActivePlatform == Platform.Android) {
					emulator = new Configurator.Utils.EmulationSdk.AndroidEmulator();
				} else {
					emulator = new Configurator.Utils.EmulationSdk.WinmobileEmulator();
				}

				//Компилируем конфигурацию в случае OK в окне инсталлера
				if (!InstallerCreationWindow.Result) {
					// Result is true only after OK, which has already written the values to
					// Settings.Current.
					return string.Empty;
				}
				CompileConfiguration(false);
				// Waits for the compilation that CompileConfiguration starts by pumping window
				// messages until the static flag clears. The UI stays responsive while waiting,
				// and other commands can run during the wait.
				while (ConfigurationDocument.isCompilationState) {
					System.Windows.Forms.Application.DoEvents();
				}
				// The installer is built only when the last compilation ended with
				// CompilationResult.OK.
				if (ConfigurationDocument.lastCompilationResult == CompilationResult.OK) {
					if (!tmpFile) {
						newApkPath = InstallerCreationWindow.tbNewFilePath.Text;
					} else {
						// Path.GetTempFileName creates an empty file, so the File.Exists check
						// below passes for it; the success value from CreateInstaller is what
						// tells the two cases apart.
						newApkPath = Path.GetTempFileName();
					}
					string errorMessage = string.Empty;
					// Arguments are passed in this order: target path, initial installer,
					// database, the key path (given twice), alias and passphrase. The error text
					// is returned through errorMessage.
					bool isCreated = emulator.CreateInstaller(out errorMessage, newApkPath,
																	   InstallerCreationWindow.InitPath, InstallerCreationWindow.tbDBPath.Text, InstallerCreationWindow.tbKeyPath.Text,
																	   InstallerCreationWindow.tbKeyPath.Text, InstallerCreationWindow.tbKeyAlias.Text, InstallerCreationWindow.tbKeyPassphrase.Password);

					// The result counts as a success only when the creator reports true and the
					// file exists. Otherwise the path is cleared so callers see an empty string.
					if (!System.IO.File.Exists(newApkPath) || !isCreated) {
						newApkPath = string.Empty;
						AddMessage(InfoWindowForm.MessageType.SRError, null, string.Format("{0} : {1}.", Program.Language["MsgApkFileCreationError"], errorMessage));
					} else {
						AddMessage(InfoWindowForm.MessageType.Info, null, string.Format(Program.Language["MsgApkFileSaved"], InstallerCreationWindow.tbNewFilePath.Text));
					}
				} else {
					AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkFileCreationError"]);
				}

			} catch (Exception) {
				// Any exception, including one from opening the window, gives an empty path and a
				// generic error message.
				newApkPath = string.Empty;
				AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkFileCreationError"]);
			}

			return newApkPath;
		}


        /// <summary>
        /// The package goes into a temporary file. The compile button is turned off before
        /// reinstalling and turned back on here only when nothing was built.
        /// </summary>
        void InstallWithWnd() {
            string path = InstallApkWithOptionsWindow(true);
            EnableBtnCompileAll(false);
            if (!string.IsNullOrEmpty(path)) {
                ReinstallApk(path);
            } else {
                EnableBtnCompileAll(true);
            }
        }

        private void miCreateInstaller_Click(object sender, EventArgs e) {
            CreateInstallerWithCurrentOptions();
        }

        void miInstall_Click(object sender, EventArgs e) {
            InstallWithWnd();
        }

        private void tbtnCreateInstaller_Click(object sender, EventArgs e) {
            CreateInstallerWithCurrentOptions();
        }

        /// <summary>
        /// Builds the installer from the saved settings without showing the options window.
        /// WinMobile uses the cab paths, Android uses the apk paths and the signing values, and any
        /// other platform does nothing. CreateApk's result is not checked here.
        /// </summary>
        private void CreateInstallerWithCurrentOptions() {
            string newApkPath = string.Empty;
            Platform activePlatform = Settings.Current.ActivePlatform;
            // WinCE
            if (activePlatform == Platform.WinMobile) {
                CreateApk(Settings.Current.NewCabPath,
                                          Settings.Current.InitialCabPath);
            } else if (activePlatform == Platform.Android) {
                // Android
                CreateApk(Settings.Current.NewApkPath,
                                          Settings.Current.InitialApkPath,
                                          Settings.Current.AndroidDbPath,
                                          Settings.Current.AndroidSignFilePath,
                                          Settings.Current.AndroidKeyPass,
                                          Settings.Current.AndroidKeyAlias,
                                          Settings.Current.AndroidKeyPassphrase);
            }
        }

        private void tbtnInstall_Click(object sender, EventArgs e) {
            string newApkPath = string.Empty;
            // GetTempFileName has already created an empty .tmp file, and the installer is built
            // into that file and then reinstalled when creation succeeds.
            string path = Path.GetTempFileName();
            bool isCreated = false;
            Platform activePlatform = Settings.Current.ActivePlatform;
            // WinCE
            if (activePlatform == Platform.WinMobile) {
                isCreated = CreateApk(path,
                                          Settings.Current.InitialCabPath);
            } else if (activePlatform == Platform.Android) {
                // Android
                isCreated = CreateApk(path,
                                          Settings.Current.InitialApkPath,
                                          Settings.Current.AndroidDbPath,
                                          Settings.Current.AndroidSignFilePath,
                                          Settings.Current.AndroidKeyPass,
                                          Settings.Current.AndroidKeyAlias,
                                          Settings.Current.AndroidKeyPassphrase);
            }
            if (isCreated) {
                ReinstallApk(path);
            }
        }

        private void IstallInstallConfigWithCurrentOptions() {
            string newApkPath = string.Empty;
            // The .apk suffix is added to the temporary name, so the package is written to
            // "X.tmp.apk" next to the empty "X.tmp" that GetTempFileName created.
            string path = Path.GetTempFileName() + ".apk";
            bool isCreated = false;
            Log.LogMessage(Log.Level.Info, "Apk creation started");
            Platform activePlatform = Settings.Current.ActivePlatform;
            // WinCE
            if (activePlatform == Platform.WinMobile) {
                isCreated = CreateApk(path,
                                          Settings.Current.InitialCabPath);

            } else if (activePlatform == Platform.Android) {
                // Android
                isCreated = CreateApk(path,
                                          Settings.Current.InitialApkPath,
                                          Settings.Current.AndroidDbPath,
                                          Settings.Current.AndroidSignFilePath,
                                          Settings.Current.AndroidKeyPass,
                                          Settings.Current.AndroidKeyAlias,
                                          Settings.Current.AndroidKeyPassphrase);
            }
            // The log records whether creation succeeded, and only a created package is passed to
            // InstallApk.
            Log.LogMessage(Log.Level.Info, string.Format("Installer creation finished. Is apk file created? {0}", isCreated));
            if (isCreated) {
                InstallApk(path);
            }
        }

        private void MainForm_Activated(object sender, EventArgs e) {
            // Menus follow the active child on activation, but not once closing has been
            // confirmed.
            if (ActiveMdiChild != null && !_closingState) {
                UpdateMainMenuItems(ActiveMdiChild);
            }
        }

        /// <summary>
        /// Only edits the installer settings. Its OK button saves them and nothing is compiled or
        /// built. tmpFile is false, so the new file path can be edited.
        /// </summary>
        private void miOptions_Click(object sender, EventArgs e) {

            InstallerCreationForm InstallerCreationWindow = new InstallerCreationForm(false);
            InstallerCreationWindow.Left = this.Left + this.Width / 2 - InstallerCreationWindow.Width / 2;
            InstallerCreationWindow.Top = this.Top + this.Height / 2 - InstallerCreationWindow.Height / 2;

            /*Устанавливает предка окна, как текущее окно редактируемой конфигурации( this.Handle = MainForm )
			* что не позволит пользователю переключиться в окно программы с помощью клавиатуры или мышки
			* пока активным является текущее модальное окно*/
            WindowInteropHelper helper = new WindowInteropHelper(InstallerCreationWindow);
            helper.Owner = this.Handle;
            InstallerCreationWindow.handle = this.Handle;
            /*Для модального окна CТRL+F9 будет передаваться главной программе и запускать конфигурацию*/
            ElementHost.EnableModelessKeyboardInterop(InstallerCreationWindow);

            InstallerCreationWindow.ShowDialog();
        }
    }
}
