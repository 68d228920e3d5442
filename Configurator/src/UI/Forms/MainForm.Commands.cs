/*
 * Implements the main window's commands: saving, menu and toolbar clicks, keyboard shortcuts,
 * search, help and building an installer. Undo, redo and clipboard buttons track only the active
 * MDI child. On each activation, MdiParentForm_MdiChildActivate removes the capability-change
 * handlers from the previously active child, which is kept in m_LastActiveWindow, and attaches
 * them to the new one. Those handlers then refresh the menu and toolbar enabled states. CreateApk
 * checks its paths, starts a compilation, waits on the shared
 * ConfigurationDocument.isCompilationState flag while pumping UI events, and then hands off to a
 * platform emulator to produce the package.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Configurator.Configuration;
using Configurator.Configuration.Components;
using Configurator.Configuration.Components.PrintFormEditor;
using Configurator.UI.Utils.Editors;
using Configurator.UI.Utils;
using Configurator.Utils;
using NLog;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using Configurator.Utils.EmulationSdk;

namespace Configurator.UI.Forms
{
	public partial class MainForm : MdiParentBase, ISupportsContextHelp
	{
		#region ChildFormsManagement
		/// <summary>
		/// Returns false when there is no current document or the dialog is cancelled. The dialog
		/// is pre-filled with the existing file path, or with the document Id for a configuration
		/// that has never been saved. After Save runs, the chosen path is stored and the tree
		/// window is retitled with the bare file name. Save's own result is what the method
		/// returns.
		/// </summary>
		protected bool SaveAs()
		{
			if (ConfigurationDocument.Current == null)
			{
				return false;
			}
			SaveFileDialog dialog = new SaveFileDialog();
			if (ConfigurationDocument.Current.PathConfiguration == null)
			{
				dialog.FileName = ConfigurationDocument.Current.Id;
			}
			else
			{
				dialog.FileName = ConfigurationDocument.Current.PathConfiguration;
			}
			if (ShowOpenSaveFileDialog(dialog))
			{
				bool retval = this.Save(dialog.FileName);
				ConfigurationDocument.Current.PathConfiguration = dialog.FileName;
				ConfigurationDocument.Current.TreeForm.Text = Path.GetFileName(ConfigurationDocument.Current.PathConfiguration);
				UpdateTitle();
				return retval;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Only a user-initiated close is intercepted; other close reasons let the tree form close
		/// normally. Cancelling the close and removing the form from the MDI area keeps the same
		/// instance alive, so it can be shown again later.
		/// </summary>
		private void ConfigurationTreeForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				//Prevent form destroying
				e.Cancel = true;
				//Remove child form from client form area but prevent it from destroying.
				this.RemoveMdiChildForm(m_ConfigurationTreeForm);
				//Update Tools menu items
				this.toolStripButtonShowConfigurationTree.Checked = false;
			}
		}

		void MdiParentForm_MdiChildActivate(object sender, EventArgs e)
		{
			//Update last active child window
			if (m_LastActiveWindow != null)
			{
				// Handlers must be moved off the previous child first. Otherwise a background
				// window's CanUndo or CanCopy changes would keep overwriting the toolbar state for
				// the window that is now active.
				RemoveChildFormEventHandlers(m_LastActiveWindow);
			}
			// When the last child closes, ActiveMdiChild is null and nothing is refreshed here;
			// childForm_FormClosing disables the items in that case.
			if (ActiveMdiChild != null)
			{
				AddChildFormEventHandlers(ActiveMdiChild);
				UpdateMainMenuItems(this.ActiveMdiChild);
				UpdateToolBarItems(this.ActiveMdiChild);
			}
			// Remembered so that the next activation can detach exactly the handlers attached
			// here.
			m_LastActiveWindow = ActiveMdiChild;
			// Only the two designer forms report a cursor position, so the status field is blanked
			// for every other window, including none.
			if (!(this.ActiveMdiChild is DesignEditorForm) && !(this.ActiveMdiChild is PrintFormDesignerForm))
			{
				SetStatusCursorPositionText("");
			}
            
			initBtnCompileScriptEnabled();
			MdiChildBase mdiActiveChild = ActiveMdiChild as MdiChildBase;
			if (mdiActiveChild != null)
			{
				mdiActiveChild.UpdateStatusInfo();
			}
		}
		
		/// <summary>
		/// A form may implement neither, one or both interfaces; each set of events is subscribed
		/// independently. FormClosing is always hooked so that closing the last child can reset the
		/// UI.
		/// </summary>
		private void AddChildFormEventHandlers(Form childForm)
		{
			if (childForm is IUndoWindow)
			{
				IUndoWindow undoWindow = (IUndoWindow)childForm;
				undoWindow.CanUndoChanged += new EventHandler(CommonChildWindowChangedHandler);
				undoWindow.CanRedoChanged += new EventHandler(CommonChildWindowChangedHandler);
			}
			if (childForm is IClipboardWindow)
			{
				IClipboardWindow clipboardWindow = (IClipboardWindow)childForm;
				clipboardWindow.CanCopyChanged += new EventHandler(CommonChildWindowChangedHandler);
				clipboardWindow.CanCutChanged += new EventHandler(CommonChildWindowChangedHandler);
				clipboardWindow.CanPasteChanged += new EventHandler(CommonChildWindowChangedHandler);
			}
			childForm.FormClosing += new FormClosingEventHandler(childForm_FormClosing);
		}
		
		/// <summary>
		/// Must mirror AddChildFormEventHandlers event for event. Removal works with fresh delegate
		/// instances because delegates compare by target and method. Removing a handler that was
		/// never added does nothing.
		/// </summary>
		private void RemoveChildFormEventHandlers(Form childForm)
		{
			if (childForm is IUndoWindow)
			{
				IUndoWindow undoWindow = (IUndoWindow)childForm;
				undoWindow.CanUndoChanged -= new EventHandler(CommonChildWindowChangedHandler);
				undoWindow.CanRedoChanged -= new EventHandler(CommonChildWindowChangedHandler);
			}
			if (childForm is IClipboardWindow)
			{
				IClipboardWindow clipboardWindow = (IClipboardWindow)childForm;
				clipboardWindow.CanCopyChanged -= new EventHandler(CommonChildWindowChangedHandler);
				clipboardWindow.CanCutChanged -= new EventHandler(CommonChildWindowChangedHandler);
				clipboardWindow.CanPasteChanged -= new EventHandler(CommonChildWindowChangedHandler);
			}
			childForm.FormClosing -= new FormClosingEventHandler(childForm_FormClosing);
		}
		
		/// <summary>
		/// Accepts null: the is checks fail, and all undo and clipboard items are disabled.
		/// </summary>
		private void UpdateMainMenuItems(Form activeChildForm)
		{
			if (activeChildForm is IUndoWindow)
			{
				IUndoWindow undoWindow = (IUndoWindow)activeChildForm;
				tsmiUndo.Enabled = undoWindow.CanUndo;
				tsmiRedo.Enabled = undoWindow.CanRedo;
			}
			else
			{
				tsmiUndo.Enabled = false;
				tsmiRedo.Enabled = false;
			}
			if (activeChildForm is IClipboardWindow)
			{
				IClipboardWindow clipboardWindow = (IClipboardWindow)activeChildForm;
				tsmiPaste.Enabled = clipboardWindow.CanPaste;
				tsmiCopy.Enabled = clipboardWindow.CanCopy;
				tsmiCut.Enabled = clipboardWindow.CanCut;
			}
			else
			{
				tsmiPaste.Enabled = false;
				tsmiCopy.Enabled = false;
				tsmiCut.Enabled = false;
			}
			// Expand and collapse apply only to the configuration tree, so they are enabled only
			// while it is the active child.
			tsmiCollapseChildren.Enabled = tsmiExpandChildren.Enabled = (activeChildForm is ConfigurationTreeForm);
		}

		private void UpdateToolBarItems(Form activeChildForm)
		{
			if (activeChildForm is IUndoWindow)
			{
				IUndoWindow undoWindow = (IUndoWindow)activeChildForm;
				toolStripButtonUndo.Enabled = undoWindow.CanUndo;
				toolStripButtonRedo.Enabled = undoWindow.CanRedo;
			}
			else
			{
				toolStripButtonUndo.Enabled = false;
				toolStripButtonRedo.Enabled = false;
			}
			if (activeChildForm is IClipboardWindow)
			{
				IClipboardWindow clipboardWindow = (IClipboardWindow)activeChildForm;
				toolStripButtonPasteFromClipBoard.Enabled = clipboardWindow.CanPaste;
				toolStripButtonCopyToClipBoard.Enabled = clipboardWindow.CanCopy;
				toolStripButtonCutToClipBoard.Enabled = clipboardWindow.CanCut;
			}
			else
			{
				toolStripButtonPasteFromClipBoard.Enabled = false;
				toolStripButtonCopyToClipBoard.Enabled = false;
				toolStripButtonCutToClipBoard.Enabled = false;
			}

			// The code-editor and designer toolbars are shown when the window contains at least
			// one editor of that kind. A window can hold both, and then both toolbars are visible;
			// for null both are hidden.
			var editorContainerWindow = activeChildForm as IEditorContainerWindow;
			
			toolStripCodeEditor.Visible = editorContainerWindow != null && editorContainerWindow.GetAllEditors().Any(e => e is ICodeEditor);
			toolStripFormDesigner.Visible = editorContainerWindow != null && editorContainerWindow.GetAllEditors().Any(e => e is IDesignEditor);
			
			toolStripButtonCollapseChildren.Enabled = toolStripButtonExpandChildren.Enabled = (activeChildForm is ConfigurationTreeForm);
		}

		/// <summary>
		/// The sender must be the child Form itself; events raised by any other object are ignored.
		/// The form passed in is the active child, because handlers are attached only to the active
		/// one.
		/// </summary>
		private void CommonChildWindowChangedHandler(object sender, EventArgs e)
		{
			if (sender is Form)
			{
				var senderForm = (Form)sender;
				this.UpdateToolBarItems(senderForm);
				this.UpdateMainMenuItems(senderForm);
			}
		}

		private void childForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The form being closed is still counted in MdiChildren, so a count of 1 means it is
			// the last one. No activation event will refresh the UI afterwards, so everything is
			// disabled here.
			if (this.MdiChildren.Length == 1) //The last child window is closing
			{
				this.UpdateMainMenuItems(null);
				this.UpdateToolBarItems(null);
			}
		}

		/// <summary>
		/// While a compilation is running the button state is left untouched. The lock serializes
		/// this with any other code that locks on the same button.
		/// </summary>
		private void initBtnCompileScriptEnabled()
		{
			lock(this.tbtnCompileCurrentScript)
			{	
				if(!ConfigurationDocument.isCompilationState)
				{
					if (ActiveMdiChild is GlobalModuleEditorForm || ActiveMdiChild is GlobalMenuEditorForm)
					{
						EnableBtnCompileCurScript(true);
					}
					else if (ActiveMdiChild is DesignEditorForm)
					{
                    	// In the design editor, compiling the current script makes sense only when
                    	// the module code tab, named "tabPageModule", is selected rather than the
                    	// designer.
                    	EnableBtnCompileCurScript(((DesignEditorForm)ActiveMdiChild).tabControlDesignModule.SelectedTab.Name == "tabPageModule");
					}
					else
					{
						EnableBtnCompileCurScript(false);
					}
				}
			}
		}
		#endregion
		
		public void AddSearch(string search)
		{
			// Null or empty strings are not recorded as searches.
			if ((search == null) || (search == "")) return;
            
			Settings.Current.AddSearch(search);
            
			// The combo box is rebuilt from the stored history rather than edited in place, so it
			// always mirrors Settings.Current.LastSearches. Index 0 of that list is then selected.
			this.toolStripComboBoxFind.Items.Clear();
			foreach (string s in Settings.Current.LastSearches)
			{
				this.toolStripComboBoxFind.Items.Add(s);
			}
			if (this.toolStripComboBoxFind.Items.Count > 0)
			{
				this.toolStripComboBoxFind.SelectedIndex = 0;
			}
		}
        
		/// <summary>
		/// The information window is made visible whenever a message arrives, so errors from
		/// compilation or packaging are not missed.
		/// </summary>
		public void AddMessage(InfoWindowForm.MessageType msgType, object clip, string msg)
		{
			m_InformationWindow.AddMessage(msgType, clip, msg);

			if (!m_InformationWindow.Visible)
			{
				m_InformationWindow.Visible = true;
			}
		}
        
		public void ClearMessageList()
		{
			m_InformationWindow.Clear();
		}
		private void toolStripComboBoxFind_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the find box runs the same search as F3.
			if (e.KeyData == Keys.Return)
			{
				toolStripButtonFindForward_Click(null, null);
			}
		}
		/// <summary>
		/// Lets other windows route a key press through the main window's shortcut table.
		/// </summary>
		public bool ProcessKey(ref Message msg, Keys keyData)
		{
			return ProcessCmdKey(ref msg, keyData);
		}
        
		/// <summary>
		/// keyData combines the key with its modifier flags, and each case needs an exact match.
		/// For example, Ctrl+Shift+/ reaches only the uncomment case, not the Ctrl+/ case. Handled
		/// keys return true so that controls do not see them. Escape is always consumed and goes to
		/// CancelCompilation.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The active editor is captured once here; only the Ctrl+F3 case uses it.
			ITextEditor textEditor = EditorsManager.ActiveEditor as ITextEditor;
			switch (keyData)
			{
				case Keys.F3: //find next occurance
					toolStripButtonFindForward_Click(null, null);
					return true;
				case Keys.F3 | Keys.Shift:
					toolStripButtonFindBackward_Click(null, null);
					return true;
				case Keys.F3 | Keys.Control:
					FastSearch(textEditor);  
					return true;
				case Keys.F2 | Keys.Alt: // Alt+F2 bookmarks
					toolStripButtonToggleBookmark.PerformClick();
					return true;
				case Keys.N | Keys.Alt: // Alt+N next bookmark
					toolStripButtonNextBookmark.PerformClick();
					return true;
				case Keys.P | Keys.Alt: // Alt+P previous bookmark
					toolStripButtonPreviousBookmark.PerformClick();
					return true;
				case Keys.OemQuestion | Keys.Control: // Ctrl+/
					toolStripButtonComment.PerformClick();
					return true;
				case Keys.OemQuestion | Keys.Shift | Keys.Control: // Ctrl+Shift+/
					toolStripButtonUncomment.PerformClick();
					return true;
				case Keys.Escape:
					CancelCompilation();
					return true;
			}
            
			return base.ProcessCmdKey(ref msg, keyData);
		}
        
		/// <summary>
		/// Chooses what to search for. In a DesignEditorForm, the selected tree item's text wins.
		/// Otherwise the editor's current selection is used. If neither gives text, the search
		/// repeats with whatever the find box already holds.
		/// </summary>
		private void FastSearch(ITextEditor editor)
		{
            var container = EditorsManager.ActiveEditorContainer as DesignEditorForm;
			string selectedText = null;
            if(container != null)
            {
                selectedText = container.SelectedTreeItemText();
                if(!string.IsNullOrEmpty(selectedText))
    			{
    				AddSearch(selectedText);
    			}
            }
            
			if ((editor != null) && (editor.GetSelectionLength() > 0) && (string.IsNullOrEmpty(selectedText)))
			{
				AddSearch(editor.GetText(editor.GetSelectionStart(), editor.GetSelectionLength()));
			}
            
            
			toolStripButtonFindForward_Click(null, null);
		}

		public void EnableBtnCompileCurScript(bool enable)
		{
			this.tbtnCompileCurrentScript.Enabled = enable;
			this.miCompileCur.Enabled = enable;
		}

		/// <summary>
		/// All run, compile, rebuild, cancel and installer commands are switched together as one
		/// group.
		/// </summary>
		public void EnableBtnCompileAll(bool enable)
		{
			this.tbtnRun.Enabled = enable;
			this.miRunProject.Enabled = enable;

			this.miCompileAll.Enabled = enable;
			this.miRebuildAll.Enabled = enable;
			this.miCancelCompilation.Enabled = enable;
			this.miCreateInstaller.Enabled = enable;
			this.tbtnCreateInstaller.Enabled = enable;
		}

		/// <summary>
		/// Seeds the find window. SearchString is the default. A single-line selection replaces it,
		/// while a selection spanning lines keeps the default: selecting "a\nb" still searches
		/// SearchString. With nothing selected, the word at the caret is used.
		/// </summary>
		public void ShowFindReplaceWindow(SearchMode searchMode = SearchMode.Find, SearchOptions.SearchArea searchArea = SearchOptions.SearchArea.Current)
		{
			string search = this.SearchString;
			if (this.ActiveMdiChild != null && this.ActiveMdiChild is IEditorContainerWindow)
			{
			    var textEditor = ((IEditorContainerWindow)this.ActiveMdiChild).GetActiveEditor() as ITextEditor;
				if (textEditor != null)
				{
					string sel = textEditor.GetText(textEditor.GetSelectionStart(), textEditor.GetSelectionLength());
					if (sel.Length > 0)
					{
						if (!sel.Contains("\n")) //if selection has been done in the same row as new search string
						{
							search = sel;
						}
					}
					else
					{
                        search = textEditor.GetWordAtPosition(textEditor.GetSelectionStart());
					}
				}
			}
			UI.Utils.FindReplace.SearchManager.ShowFindReplaceWindow(search, searchMode, searchArea);
		}

		public void UpdatePlatform()
		{
		}

		/// <summary>
		/// Runs only when the document has unsaved edits. Both dictionaries are then saved whatever
		/// the setting says. The setting "Yes" saves without asking, "Request" asks first, and any
		/// other value skips saving the configuration. A document that has never had a path goes
		/// through SaveAs.
		/// </summary>
		private void SaveBeforeRun()
		{
			if (ConfigurationDocument.Current.Edited)
			{
				ConfigurationDocument.Current.MainDictionaryRU.Save();
				ConfigurationDocument.Current.MainDictionaryENG.Save();

				bool saveConfig = Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.Yes;
				if (Settings.Current.SaveBeforeRun == SaveBeforeRunSetting.Request)
				{
					DialogResult dialogResult = MessageBox.Show(Program.Language["MsgSaveConfigBeforeRunRequest"], Program.Language["MsgAttention"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (dialogResult != DialogResult.Cancel)
					{
						if (dialogResult == DialogResult.Yes)
						{
							saveConfig = true;
						}
					}
					else
					{
						// Cancel stops before the configuration is saved, but the dictionaries
						// have already been written above.
						return;
					}
				}
				if (saveConfig)
				{
					if (ConfigurationDocument.Current.PathConfiguration != null)
					{
						Save(ConfigurationDocument.Current.PathConfiguration);
					}
					else
					{
						SaveAs();
					}
				}
			}
		}

		/// <summary>
		/// Компиляция конфигурации в .apk.
		/// 1. Проверка введенных путей на корректность.
		/// 2. Выбор сервиса сборки по активной платформе.
		/// 3. Компиляция скриптов конфигурации без отладки.
		/// 4. Создание установочного файла.
		/// </summary>
		/// <param name="newFile">Путь для формирования .apk файла</param>
		/// <param name="initFile">Путь к файлу с настройками подключения к БД</param>
		/// <param name="dbFile">Путь к файлу БД</param>
		/// <returns>Успешно/безуспешно</returns>
		public bool CreateApk(string newFile = null, string initFile = null, string dbFile = null, string keyFile = null, string keyPassword = null, string keyAlias = null, string KeyPassphrase = null)
		{
			// Every failing path below reports to the information window and returns false. Only a
			// compiled configuration plus an existing output file returns true.
			Log.LogMessage(Log.Level.Info, string.Format("Apk file creation. New file path: {0}, initial file path: {1}, DB file path: {2}", newFile, initFile, dbFile));
			try
			{
                // Check if entered source/target paths tare correct
				if (string.IsNullOrEmpty(newFile) || !Directory.Exists(Path.GetDirectoryName(newFile)))
				{
					// The output file itself need not exist, but its directory must.
					AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgIncorrectNewFilePathError"]);
					return false;
				}
				// The init and DB files are optional; when given, they must already exist.
				if (!string.IsNullOrEmpty(initFile) && !File.Exists(initFile))
				{
					AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgIncorrectInitFilePathError"]);
					return false;
				}
				if (!string.IsNullOrEmpty(dbFile) && !File.Exists(dbFile))
				{
					AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgIncorrectDbPathError"]);
					return false;
				}

				//Select building service by active platform
				Emulator service;
				// Any platform other than Android is built with the Windows Mobile emulator.
				if (Settings.Current.ActivePlatform == Platform.Android)
				{
					service = new AndroidEmulator();
				}
				else
				{
					service = new WinmobileEmulator();
				}

				//Compile configuration scripts
				this.CompileConfiguration(false);
				// Compilation runs while this loop pumps UI messages. The caller therefore blocks,
				// but the window stays responsive until isCompilationState clears. Only then is
				// lastCompilationResult meaningful.
				while(ConfigurationDocument.isCompilationState)
				{
					System.Windows.Forms.Application.DoEvents();	
				}

				if (ConfigurationDocument.lastCompilationResult == Compilation.CompilationResult.OK)
				{
					Log.LogMessage(Log.Level.Info, "Configuration compiled.");
					string error;
					string apkFilePath = newFile;
					// A false return means the installer step failed, and its error text is shown
					// to the user.
					if (!service.CreateInstaller(out error, newFile, initFile, dbFile, keyFile, keyPassword, keyAlias, KeyPassphrase))
					{
						Log.LogMessage(Log.Level.Error, string.Format("Installation file hasn't been created. Error message: {0}", error));
						AddMessage(InfoWindowForm.MessageType.SRError, null, string.Format("{0} : {1}.", Program.Language["MsgApkFileCreationError"], error));
						return false;
					}
					else
					{
						Log.LogMessage(Log.Level.Info, "Installer creation process has finished successfully.");
						// A true return from CreateInstaller is not enough; the file must also
						// exist at the requested path.
						if (File.Exists(apkFilePath))
						{
							Log.LogMessage(Log.Level.Info, "Congratulations, apk file has been created!");
							AddMessage(InfoWindowForm.MessageType.Info, null, string.Format(Program.Language["MsgApkFileSaved"], apkFilePath));
							return true;
						}
						else
						{
							Log.LogMessage(Log.Level.Error, "No errors occured during .apk file creation process, but the file hasn't been created after all.");
							// Any error text that accompanied a reported success is shown first,
							// then the generic failure message, and the method falls through to
							// return false.
							if (error.Length > 0)
							{
								AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgInnerADBError"] + " " + error);
							}
							AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkFileCreationError"]);
						}
					}
				}
				else
				{
					Log.LogMessage(Log.Level.Error, "Can't compile current configuration.");
					AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkFileCreationErrorCouldNotCompileConfig"]);
				}
			}
			catch(Exception e)
			{
				Log.LogMessage(Log.Level.Error, string.Format("Exception occured. Type: {0}, Message: {1}", e.GetType(), e.Message));
				AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkFileCreationError"]);
			}
			return false;
		}

		/// <summary>
		/// Установка Android-приложения на подключенном устройстве.
		/// </summary>
		/// <param name="installerPath">Путь к .apk файлу для установки</param>
		private void InstallApk(string installerPath)
		{
			try
			{
				// If installation throws, the user sees an error and the project UI state is reset
				// so that commands are usable again.
				ConfigurationDocument.Current.Install(progBar, installerPath);
			}
			catch
			{
				AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkInstallError"]);
				ResetProjectElementsState();
			}
		}

		/// <summary>
		/// Переустановка Android-приложения.
		/// </summary>
		/// <param name="installerPath">Путь к .apk файлу для установки</param>
		private void ReinstallApk(string installerPath)
		{
			try
			{
				// Failure handling is the same as in InstallApk.
				ConfigurationDocument.Current.Reinstall(progBar, installerPath);
			}
			catch
			{
				AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["MsgApkInstallError"]);
				ResetProjectElementsState();
			}
		}
		
		#region Помощь по документации и по контекстно-зависимым командам
		/// <summary>
		/// When no help command is registered for the control, the help file opens at its table of
		/// contents.
		/// </summary>
		public static void ShowHelp (Control parent, Control context)
		{
			HelpCommand command = HelpCommand.FindCommand(context);
			ShowHelp(parent, command);
		}

		private static void ShowHelp(Control parent, HelpCommand command)
		{
			if (command != null)
			{
				Help.ShowHelp(parent, _documentationFile, command.Command, command.Parameter);
			}
			else
			{
				Help.ShowHelp(parent, _documentationFile, HelpNavigator.TableOfContents);
			}
		}
		
		/// <summary>
		/// Overload for WPF controls; it resolves a command the same way and shares the display
		/// logic.
		/// </summary>
		public static void ShowHelp(Control parent, System.Windows.Controls.Control context)
		{
			HelpCommand command = HelpCommand.FindCommand(context);
			ShowHelp(parent, command);
		}

		#endregion
        #region MenuManipulations
		private void miNew_Click(object sender, EventArgs e)
		{
			NewConfiguration();
		}

		private void miOpen_Click(object sender, EventArgs e)
		{
			Open();
		}

		private void miSave_Click(object sender, EventArgs e)
		{
			// A path that is null or empty means the configuration was never saved, so the user is
			// asked for a file name.
			if(!string.IsNullOrEmpty(ConfigurationDocument.Current.PathConfiguration))
			{
				Save(ConfigurationDocument.Current.PathConfiguration);
			}
			else
			{
				SaveAs();
			}
		}

		private void miSaveAs_Click(object sender, EventArgs e)
		{
			SaveAs();
		}

		private void miExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void miCascade_Click(object sender, EventArgs e)
		{
			LayoutMdi(MdiLayout.Cascade);
		}

		private void miTileHorizontal_Click(object sender, EventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void miTileVertical_Click(object sender, EventArgs e)
		{
			LayoutMdi(MdiLayout.TileVertical);
		}

		private void miInformationWindow_CheckedChanged(object sender, EventArgs e)
		{
			// The menu check mark drives the window's visibility; Activate brings a newly shown
			// window to the front.
			this.m_InformationWindow.Visible = this.miInformationWindow.Checked;
			if (this.m_InformationWindow.Visible)
			{
				this.m_InformationWindow.Activate();
			}
		}
        
		private void miSettings_Click(object sender, EventArgs e)
		{
			SettingsForm sf = new SettingsForm();
			
			// SettingsForm is a WPF window, so it is owned through its Win32 handle to keep the
			// modal dialog tied to this form.
			new System.Windows.Interop.WindowInteropHelper(sf).Owner = this.Handle;
			sf.ShowDialog();
		}
		
		private void miUserFormSizes_Click(object sender, System.EventArgs e)
		{
			EditFormSizesListWindow fsList = new EditFormSizesListWindow();
			new System.Windows.Interop.WindowInteropHelper(fsList).Owner = this.Handle;
			fsList.ShowDialog();
		}

		private void miAbout_Click(object sender, System.EventArgs e)
		{
			AboutWindow aboutWnd = new AboutWindow();
			System.Windows.Interop.WindowInteropHelper h = new System.Windows.Interop.WindowInteropHelper(aboutWnd);
			h.Owner = this.Handle;
			aboutWnd.ShowDialog();
		}

		private void miShowHelp_Click(object sender, System.EventArgs e)
		{
			// When focus is on a TabControl and a child is active, help is first requested for the
			// active child. Help for the focused control, or for this form when nothing has focus,
			// is requested in every case.
			if (this.ActiveControl != null && this.ActiveControl is TabControl && this.ActiveMdiChild != null)
			{
				ShowHelp(this, this.ActiveMdiChild);
			}
			ShowHelp(this, this.ActiveControl ?? this);
		}

		private void tsmiUndo_Click(object sender, EventArgs e)
		{
			if (this.ActiveMdiChild is IUndoWindow)
			{
				((IUndoWindow)this.ActiveMdiChild).Undo();
			}
		}

		private void tsmiRedo_Click(object sender, EventArgs e)
		{
			if (this.ActiveMdiChild is IUndoWindow)
			{
				((IUndoWindow)this.ActiveMdiChild).Redo();
			}
		}

		private void tsmiCut_Click(object sender, EventArgs e)
		{
			if (this.ActiveMdiChild is IClipboardWindow)
			{
				((IClipboardWindow)this.ActiveMdiChild).Cut();
			}
		}

		private void tsmiCopy_Click(object sender, EventArgs e)
		{
			if (this.ActiveMdiChild is IClipboardWindow)
			{
				((IClipboardWindow)this.ActiveMdiChild).Copy();
			}
		}

		private void tsmiPaste_Click(object sender, EventArgs e)
		{
			// Routed through Paste so that the find box gets clipboard text when it has focus.
			Paste();
		}

		private void tsmiFindGlobal_Click(object sender, System.EventArgs e)
		{
			ShowFindReplaceWindow(SearchMode.Find, SearchOptions.SearchArea.EntireConfiguration);
		}

		private void tsmiFind_Click(object sender, System.EventArgs e)
		{
			ShowFindReplaceWindow(SearchMode.Find);
		}

		private void tsmiReplace_Click(object sender, System.EventArgs e)
		{
			ShowFindReplaceWindow(SearchMode.Replace);
		}

		private void Paste()
		{
			// Nothing happens unless the clipboard holds text.
			if (ClipboardHelper.ContainsText())
			{
				if (this.toolStripComboBoxFind.Focused)
				{
					// Splices the clipboard text over the combo box's selection. For example, Text
					// "abcdef" with SelectionStart 2 and SelectionLength 2 becomes "ab" + clip +
					// "ef".
					this.toolStripComboBoxFind.Text = this.toolStripComboBoxFind.Text.Substring(0, this.toolStripComboBoxFind.SelectionStart) + ClipboardHelper.GetText() + this.toolStripComboBoxFind.Text.Substring(this.toolStripComboBoxFind.SelectionStart + this.toolStripComboBoxFind.SelectionLength);
					return;
				}
				if (this.ActiveMdiChild is IClipboardWindow)
				{
					((IClipboardWindow)this.ActiveMdiChild).Paste();
				}
			}
		}
		#endregion
		/// <summary>
		/// Static so that editors can call it; the dialog is owned by the current main window. It
		/// works only when the active editor is a code editor.
		/// </summary>
		public static void ShowGoToLineForm()
		{
			if (EditorsManager.ActiveEditor is ICodeEditor)
			{
				GoToLineForm goToLineForm = new GoToLineForm { Language = Program.Language, Owner = Current };
				if (goToLineForm.ShowDialog() == DialogResult.OK)
				{
					int lineNumber = goToLineForm.LineNumber;
					if (lineNumber > 0)
					{
						// The dialog is one-based and ScrollToLine is zero-based, so 10 becomes 9.
						// A value of 0 or less is passed on unchanged.
						lineNumber--; //Set zero-based index
					}
					((ICodeEditor)EditorsManager.ActiveEditor).ScrollToLine(lineNumber);
				}
			}
		}
		#region ToolBarItems
		#region Standard toolbar
		private void toolStripButtonNew_Click(object sender, EventArgs e)
		{
			NewConfiguration();
		}
		private void toolStripButtonOpen_Click(object sender, EventArgs e)
		{
			Open();
		}
		private void toolStripButtonSave_Click(object sender, EventArgs e)
		{
			// Same rule as the Save menu item: with no stored path the user is asked for one.
			if(!string.IsNullOrEmpty(ConfigurationDocument.Current.PathConfiguration))
			{
				Save(ConfigurationDocument.Current.PathConfiguration);
			}
			else
			{
				SaveAs();
			}
		}
		#endregion
        #region Configuration Tree
		/// <summary>
		/// The cast yields null for windows other than the tree, so these buttons act only when the
		/// active child is the ConfigurationTreeForm.
		/// </summary>
		private void toolStripButtonAddObject_Click(object sender, EventArgs e)
		{
			if(this.ActiveMdiChild is ConfigurationTreeForm)
			{
				((this.ActiveMdiChild as ConfigurationTreeForm)).Add();
			}
		}
		private void toolStripButtonAddAttribute_Click(object sender, EventArgs e)
		{
			if(this.ActiveMdiChild is ConfigurationTreeForm)
			{
				((this.ActiveMdiChild as ConfigurationTreeForm)).AddRequisite();
			}
		}
		private void toolStripButtonDelete_Click(object sender, EventArgs e)
		{
			if(this.ActiveMdiChild is ConfigurationTreeForm)
			{
				((this.ActiveMdiChild as ConfigurationTreeForm)).Delete();
			}
		}
        #endregion
		#region Form Designer ToolBar

		/// <summary>
		/// Mirrors the Undo menu item; the command goes to the active child only if it supports
		/// undo.
		/// </summary>
		private void toolStripButtonUndo_Click(object sender, EventArgs e)
		{
			if (this.ActiveMdiChild is IUndoWindow)
			{
				((IUndoWindow)this.ActiveMdiChild).Undo();
			}
		}

		private void toolStripButtonRedo_Click(object sender, EventArgs e)
		{
			if (this.ActiveMdiChild is IUndoWindow)
			{
				((IUndoWindow)this.ActiveMdiChild).Redo();
			}
		}
        #endregion
		#region Search
		private void toolStripButtonFindInConfig_Click(object sender, EventArgs e)
		{
			// Searches the whole configuration, as the global find menu item does.
			ShowFindReplaceWindow(SearchMode.Find, SearchOptions.SearchArea.EntireConfiguration);
		}
        #endregion
		#endregion
	}
}
