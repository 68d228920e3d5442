/*
 * Wires menu and toolbar items to global editor commands, refreshes control captions from the
 * current language table, and manages the configuration document's lifecycle: create, open, save
 * and close. The editor-opening methods scan Application.OpenForms for a matching editor, activate
 * it and return null, or else create one and add it as an MDI child. The jump methods then read
 * the editor back from ActiveMdiChild. Open and Save run the load or save on a thread-pool thread
 * while a modal progress window blocks the main form; progress comes back through that window's
 * Dispatcher, and the window closes on completion or error. CloseConfiguration must return true
 * before a new or loaded document replaces ConfigurationDocument.Current.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.Configuration.Components.PrintFormEditor;
using System.IO;
using System.Reflection;
using System.Media;
using Configurator.UI;
using Configurator.Utils;
using Configurator.UI.Utils;
using Configurator.UI.Utils.GlobalCommands;
using System.Threading;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Главная форма.
	/// </summary>
	public partial class MainForm : MdiParentBase, ISupportsContextHelp
	{
		#region Methods

		/// <summary>
		/// Привязка глобальных команд к каждому элементу управления
		/// </summary>
		private void BindGlobalCommands()
		{
			// TreeViewEditor
			GlobalCommandsBinding.Bind(GlobalCommands.TreeViewEditor.SortChildNodesInAlphabeticalOrder,
				new ToolStripItem[]
				{
					toolStripButtonSortChildNodesInAlphabeticalOrder,
					tsmiSortChildNodesInAlphabeticalOrder,
				});

			// Each tree command is bound to both its menu item and its toolbar button, so both
			// items are driven by the same command.
			GlobalCommandsBinding.Bind(GlobalCommands.TreeViewEditor.SortChildNodesInReverseAlphabeticalOrder,
				new ToolStripItem[]
				{
					toolStripButtonSortChildNodesInReverseAlphabeticalOrder,
					tsmiSortChildNodesInReverseAlphabeticalOrder,
				});

			GlobalCommandsBinding.Bind(GlobalCommands.TreeViewEditor.CollapseChildrenNodes,
				new ToolStripItem[]
				{
					tsmiCollapseChildren,
					toolStripButtonCollapseChildren,
				});

			GlobalCommandsBinding.Bind(GlobalCommands.TreeViewEditor.ExpandChildrenNodes,
				new ToolStripItem[]
				{
					tsmiExpandChildren,
					toolStripButtonExpandChildren,
				});


			// CodeEditor
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.DecreaseIndent, toolStripButtonDecreaseIndent);
			// Indent commands have only a toolbar button, so the single-item overload is used.
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.IncreaseIndent, toolStripButtonIncreaseIndent);

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.Comment,
				new ToolStripItem[]
				{
					tsmiComment,
					toolStripButtonComment,
				});


			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.Uncomment,
				new ToolStripItem[]
				{
					tsmiUncomment,
					toolStripButtonUncomment,
				});

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.GoToLine, tsmiGoTo);
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.Format, tsmiFormat);

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.CollapseAllCodeBlocks,
				new ToolStripItem[]
				{
					tsmiCollapseAllCodeBlocks,
					toolStripButtonCollapseAllCodeBlocks,
				});

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.ExpandAllCodeBlocks,
				new ToolStripItem[]
				{
					tsmiExpandAllCodeBlocks,
					toolStripButtonExpandAllCodeBlocks,
				});

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.ToUpperCase, tsmiToUpperCase);
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.ToLowerCase, tsmiToLowerCase);

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.ToggleBookmark, toolStripButtonToggleBookmark);

			// The bookmark navigation buttons are bound to the Global variants of the commands.
			// The local next and previous buttons below are bound the same way.
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.GoToNextBookmarkGlobal, toolStripButtonNextBookmark);
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.GoToPreviousBookmarkGlobal, toolStripButtonPreviousBookmark);

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.GoToNextLocalBookmarkGlobal, toolStripButtonGoToNextLocalBookmark);
			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.GoToPreviousLocalBookmarkGlobal, toolStripButtonGoToPrevLocalBookmark);

			GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.ClearBookmarksGlobal, toolStripButtonClearBookmarks);

			// DesignEditor
			GlobalCommandsBinding.BindEnabled(GlobalCommands.DesignEditor.AlignLeft, toolStripFormDesigner);
		}

		/// <summary>
		/// При изменении языка меняем text'ы компонентов
		/// </summary>
		private void Program_LanguageChanged(object sender, EventArgs e)
		{
			// SetComponentText resets this.Text to the bare translated caption, so the title is
			// redrawn only after it. Reversing the two calls would let that caption overwrite the
			// redrawn title.
			this.SetComponentText();

			// Перерисовываем тайтл из-за смен языка
			this.UpdateTitle();
		}

		/// <summary>
		/// Установка текста для всех компонентов
		/// </summary>
		protected void SetComponentText()
		{
			// With no language table loaded, every caption keeps its current text and nothing is
			// indexed.
			if (Program.Language == null)
				return;

			this.Text = Program.Language["MainWindowText"];

			this.miFile.Text = Program.Language["MainMenuFile"];
			this.miNew.Text = Program.Language["MainMenuNew"];

			this.miOpen.Text = Program.Language["MainMenuOpen"];
			this.miSave.Text = Program.Language["MainMenuSave"];
			this.miSaveAs.Text = Program.Language["MainMenuSaveAs"];
			this.miExit.Text = Program.Language["MainMenuExit"];

			this.miProject.Text = Program.Language["MainMenuAssembly"];
			this.miCompileCur.Text = Program.Language["MainMenuCompileCur"];
			this.miCompileAll.Text = Program.Language["MainMenuCompileAll"];
			this.miRebuildAll.Text = Program.Language["MainMenuRebuildAll"];
			this.miRunProject.Text = Program.Language["MainMenuRunProject"];
			this.miOptions.Text = Program.Language["MainMenuInstallationOptions"];
			this.miCancelCompilation.Text = Program.Language["MainMenuCancelCompilation"];
			// The shortcut hint is a fixed string and is not taken from the language table, so it
			// reads "Esc" in every language.
			this.miCancelCompilation.ShortcutKeyDisplayString = "Esc";
			this.miCreateInstaller.Text = Program.Language["MainMenuCreateInstaller"];

			this.miWindows.Text = Program.Language["MainMenuWindows"];
			this.miCascade.Text = Program.Language["MainMenuCascade"];
			this.miTileHorizontal.Text = Program.Language["MainMenuTileHorizontal"];
			this.miTileVertical.Text = Program.Language["MainMenuTileVertical"];
			this.miInformationWindow.Text = Program.Language["MainMenuInformationWindow"];

			this.miService.Text = Program.Language["MainMenuService"];
			this.miSettings.Text = Program.Language["MainMenuSettings"];

			this.miUserFormSizes.Text = Program.Language["MainMenuEditUserFormSizes"];

			this.tsmiConfigurationRecovery.Text = Program.Language["MainMenuConfigurationRecovery"];

			this.miHelp.Text = Program.Language["MainMenuHelp"];
			this.miAbout.Text = Program.Language["MainMenuAbout"];
			this.miShowHelp.Text = Program.Language["MainMenuShowHelp"];

			// Панель инструментов
			this.toolStripButtonNew.Text = Program.Language["MainToolbarNew"] + " (Ctrl+N)";
			// The shortcut hints are appended as fixed text to the translated caption, e.g. the
			// Open entry plus " (Ctrl+O)". They change only the visible text.
			this.toolStripButtonOpen.Text = Program.Language["MainToolbarOpen"] + " (Ctrl+O)";
			this.toolStripButtonSave.Text = Program.Language["MainToolbarSave"] + " (Ctrl+S)";

			this.toolStripButtonCutToClipBoard.Text = Program.Language["MainToolbarCut"] + " (Ctrl+X)";
			this.toolStripButtonCopyToClipBoard.Text = Program.Language["MainToolbarCopy"] + " (Ctrl+C)";
			this.toolStripButtonPasteFromClipBoard.Text = Program.Language["MainToolbarPaste"] + " (Ctrl+V)";

			this.toolStripButtonUndo.Text = Program.Language["MainToolbarUndo"] + " (Ctrl+Z)";
			this.toolStripButtonRedo.Text = Program.Language["MainToolbarRedo"] + " (Ctrl+Y)";

			this.toolStripButtonFind.Text = Program.Language["MainToolbarFind"] + " (Ctrl+F)";
			this.toolStripButtonFindForward.Text = Program.Language["MainToolbarFindForward"] + " (F3)";
			this.toolStripButtonFindBackward.Text = Program.Language["MainToolbarFindBackward"] + " (Shift+F3)";

			this.toolStripButtonAlignTop.Text = Program.Language["MainToolbarAlignTop"];
			this.toolStripButtonAlignBottom.Text = Program.Language["MainToolbarAlignBottom"];
			this.toolStripButtonAlignRight.Text = Program.Language["MainToolbarAlignRight"];
			this.toolStripButtonAlignLeft.Text = Program.Language["MainToolbarAlignLeft"];
			this.toolStripButtonCenterHor.Text = Program.Language["MainToolbarCenterHor"];
			this.toolStripButtonCenterVert.Text = Program.Language["MainToolbarCenterVert"];
			this.toolStripButtonSameWidth.Text = Program.Language["MainToolbarSameWidth"];
			this.toolStripButtonSameHeight.Text = Program.Language["MainToolbarSameHeight"];
			this.toolStripButtonSameSize.Text = Program.Language["MainToolbarSameSize"];
			this.toolStripButtonHorizontalSpacingEqual.Text = Program.Language["MainToolbarHorizontalSpacingEqual"];
			this.toolStripButtonVerticalSpacingEqual.Text = Program.Language["MainToolbarVerticalSpacingEqual"];

			// Дерево
			this.toolStripButtonShowConfigurationTree.Text = Program.Language["MainToolbarShowConfigurationTree"];
			// The tree toolbar buttons reuse the MainMenu keys with a shortcut suffix, while the
			// matching tsmi items further down use the same keys without one.
			this.toolStripButtonExpandChildren.Text = Program.Language["MainMenuExpandChildrenNodes"] + " (Ctrl+Alt++)";
			this.toolStripButtonCollapseChildren.Text = Program.Language["MainMenuCollapseChildrenNodes"] + " (Ctrl+Alt+-)";
			this.toolStripButtonSortChildNodesInAlphabeticalOrder.Text = Program.Language["MainMenuSortChildNodesInAlphabeticalOrder"];
			this.toolStripButtonSortChildNodesInReverseAlphabeticalOrder.Text = Program.Language["MainMenuSortChildNodesInReverseAlphabeticalOrder"];

			// Контестное меню ядра
			this.tsmiEdit.Text = Program.Language["MainMenuEdit"];
			this.tsmiUndo.Text = Program.Language["MainMenuUndo"];
			this.tsmiRedo.Text = Program.Language["MainMenuRedo"];
			this.tsmiCut.Text = Program.Language["MainMenuCut"];
			this.tsmiCopy.Text = Program.Language["MainMenuCopy"];
			this.tsmiPaste.Text = Program.Language["MainMenuPaste"];
			this.tsmiFindGlobal.Text = Program.Language["MainMenuFindGlobal"];
			this.tsmiFind.Text = Program.Language["MainMenuFind"];
			this.tsmiReplace.Text = Program.Language["MainMenuReplace"];
			this.tsmiGoTo.Text = Program.Language["MainMenuGoTo"];
			this.tsmiToUpperCase.Text = Program.Language["MainMenuToUpperCase"];
			this.tsmiToLowerCase.Text = Program.Language["MainMenuToLowerCase"];
			this.tsmiComment.Text = Program.Language["MainMenuComment"];
			this.tsmiUncomment.Text = Program.Language["MainMenuUncomment"];
			this.tsmiCodeBlocks.Text = Program.Language["MainMenuCodeBlocks"];
			this.tsmiCollapseAllCodeBlocks.Text = Program.Language["MainMenuCollapseAllCodeBlocks"];
			this.tsmiExpandAllCodeBlocks.Text = Program.Language["MainMenuExpandAllCodeBlocks"];
			this.tsmiSendBugReport.Text = Program.Language["MainMenuSendBugReport"];
			this.tsmiExpandChildren.Text = Program.Language["MainMenuExpandChildrenNodes"];
			this.tsmiCollapseChildren.Text = Program.Language["MainMenuCollapseChildrenNodes"];
			this.tsmiSortChildNodesInAlphabeticalOrder.Text = Program.Language["MainMenuSortChildNodesInAlphabeticalOrder"];
			this.tsmiSortChildNodesInReverseAlphabeticalOrder.Text = Program.Language["MainMenuSortChildNodesInReverseAlphabeticalOrder"];
			this.tsmiCheckForUpdates.Text = Program.Language["MainMenuCheckForUpdates"];
			this.tsmiFormat.Text = Program.Language["MainMenuFormat"];

			// Панель инструментов
			this.tbtnCompileCurrentScript.Text = Program.Language["MainMenuCompileCur"] + " (Ctrl+Shift+C)";
			this.tbtnRun.Text = Program.Language["MainMenuRunProject"] + " (F5)";
			// The installer button gets a tooltip rather than a caption, unlike the other two
			// buttons in this group.
			this.tbtnCreateInstaller.ToolTipText = Program.Language["MainMenuCreateInstaller"];

			// редактор кода (панель инструментов)
			this.toolStripButtonComment.ToolTipText = Program.Language["APET_CommentSelectedLines"] + " (Ctrl+/)";
			// Most code-editor buttons get ToolTipText, but the two code-block buttons below set
			// Text. Increase indent has no shortcut suffix.
			this.toolStripButtonUncomment.ToolTipText = Program.Language["APET_UncommentSelectedLines"] + " (Ctrl+Shift+/)";
			this.toolStripButtonCollapseAllCodeBlocks.Text = Program.Language["APET_CollapseAllCodeBlocks"] + " (Ctrl+Shift+-)";
			this.toolStripButtonExpandAllCodeBlocks.Text = Program.Language["APET_ExpandAllCodeBlocks"] + " (Ctrl+Shift++)";
			this.toolStripButtonDecreaseIndent.ToolTipText = Program.Language["APET_DecreaseIndent"] + " (Shift+Tab)";
			this.toolStripButtonIncreaseIndent.ToolTipText = Program.Language["APET_IncreaseIndent"];

			this.toolStripButtonToggleBookmark.ToolTipText = Program.Language["APET_ToggleBookMark"] + " (Alt+F2)";
			this.toolStripButtonPreviousBookmark.ToolTipText = Program.Language["APET_GoToPreviousBookMark"] + " (Alt+P)";
			this.toolStripButtonNextBookmark.ToolTipText = Program.Language["APET_GoToNextBookMark"] + " (Alt+N)";
			this.toolStripButtonGoToPrevLocalBookmark.ToolTipText = Program.Language["APET_GoToPreviousLocalBookMark"] + " (Shift+F2)";
			this.toolStripButtonGoToNextLocalBookmark.ToolTipText = Program.Language["APET_GoToNextLocalBookMark"] + " (F2)";
			this.toolStripButtonClearBookmarks.ToolTipText = Program.Language["APET_ClearBookMarks"];

			// The method selector starts with the "no current method" caption. Its tooltip key is
			// shared with the history control.
			this.toolStripLabelCurrentMethod.Text = Program.Language["APET_CurrentMethod"];
			this.functionSelectorControl.ToolTipText = Program.Language["APET_SelectMethod"];
			this.functionSelectorControl.Text = Program.Language["APET_NoCurrentMethod"];
			this.functionHistoryControl.ToolTipText = Program.Language["APET_SelectMethod"];
			this.functionHistoryControl.Text = Program.Language["APET_MethodHistory"];
		}

		/// <summary>
		/// Создание новой конфигурации
		/// </summary>
		public void NewConfiguration()
		{
			// The three busy flags are checked before anything is closed, so the user is never
			// asked to save while a compilation, a mobile app run or an installation is in
			// progress. The first flag that is set wins and shows its own message.
			if (ConfigurationDocument.isCompilationState)
			{
				WindowManager.ShowInformationMessage(Program.Language["MsgCompilationWaitAndTryAgain"], WindowManager.AdditionalInfoElementType.None);
				return;
			}
			if (ConfigurationDocument.isRunningMobileAppState)
			{
				WindowManager.ShowInformationMessage(Program.Language["MsgRunWaitAndTryAgain"], WindowManager.AdditionalInfoElementType.None);
				return;
			}
			if (ConfigurationDocument.isInstallationState)
			{
				WindowManager.ShowInformationMessage(Program.Language["MsgInstallWaitAndTryAgain"], WindowManager.AdditionalInfoElementType.None);
				return;
			}

			// CloseConfiguration returns false when the user cancels or a save fails, and the
			// current document then stays open.
			if (CloseConfiguration())
			{
				PropertiesForm form = new PropertiesForm();
				ConfigurationProperties config = new ConfigurationProperties();

				// The default Id is the translated "UN_Configuration" entry with "1" appended. If
				// that entry read "Config", the Id would be "Config1".
				config.Id = Program.Language["UN_Configuration"] + "1";
				// The main language name is fixed to "Русский" whatever the interface language is.
				// The user can change it in the dialog.
				config.NameMainLanguage = "Русский";

				// The dialog edits config in place, and its fields are passed to Create only on
				// OK. On any other result the old configuration is already closed, and Current
				// stays null.
				form.Source = config;
				form.Text = Program.Language["NewConfiguartionTitle"];

				if (form.ShowDialog() == DialogResult.OK)
				{
					SetConfigurationDocument(ConfigurationDocument.Create(config.Id, config.Description, config.DescriptionEN, config.Author, config.AuthorEN, config.Version, config.NameMainLanguage));
				}
			}
		}

		/// <summary>
		/// Создание редактора глобального модуля
		/// </summary>
		/// <param name="globalModule">глобальный модуль</param>
		/// <returns>редактор глобального модуля</returns>
		public GlobalModuleEditorForm NewGlobalModuleEditor(ConfigurationModule globalModule)
		{
			// Returns null when an editor for this module is already open, so callers must not
			// assume a new form. JumpToGlobalModuleEditor covers that case through ActiveMdiChild.
			if (ActivateGlobalModuleEditor(globalModule))
				return null;

			GlobalModuleEditorForm frm = new GlobalModuleEditorForm(globalModule);
			AddMdiChildForm(frm);

			return frm;
		}

		/// <summary>
		/// Создать новый редактор глобального меню
		/// </summary>
		/// <param name="menu">Узел</param>
		/// <returns>Редактор глобального меню</returns>
		public GlobalMenuEditorForm NewGlobalMenuEditor(ConfigurationNode menu)
		{
			// Only one global menu editor is kept: any open one is activated, whichever node is
			// passed, and null is returned.
			foreach (Form frm in Application.OpenForms)
			{
				if (frm is GlobalMenuEditorForm)
				{
					frm.Activate();
					return null;
				}
			}

			GlobalMenuEditorForm form = new GlobalMenuEditorForm(menu);
			AddMdiChildForm(form);
			return form;
		}

		/// <summary>
		/// Создать новый редактор дизайна
		/// </summary>
		/// <param name="design">Дизайн</param>
		/// <returns>Редактор дизайна</returns>
		public DesignEditorForm NewDesignEditor(FormDesign design)
		{
			// An open design editor is reused when its ConfigurationForm already contains this
			// design. It is switched to the requested design instead of a second editor being
			// opened.
			foreach (Form frm in Application.OpenForms)
			{
				if (frm is DesignEditorForm)
				{
					DesignEditorForm defrm = frm as DesignEditorForm;
					if (defrm.ConfigurationForm.Nodes.Contains(design))
					{
						defrm.SelectedDesign = design;
						defrm.Activate();
						return null;
					}
				}
			}

			DesignEditorForm form = new DesignEditorForm(design);
			AddMdiChildForm(form);
			return form;
		}

		/// <summary>
		/// Opens the print form designer, or activates the one already open for this print form.
		/// </summary>
		/// <param name="owner">The catalog or document that holds the print form.</param>
		/// <param name="printForm">The print form.</param>
		/// <returns>The new designer, or null when one was already open.</returns>
		public PrintFormDesignerForm NewPrintFormDesigner(ConfigurationNode owner, PrintForm printForm)
		{
			// Designers are matched by comparing their Module with the print form's File.
			foreach (Form frm in Application.OpenForms)
			{
				var designer = frm as PrintFormDesignerForm;
				if (designer != null && designer.Module == printForm.File)
				{
					designer.Activate();
					return null;
				}
			}

			var form = new PrintFormDesignerForm(printForm);
			AddMdiChildForm(form);
			return form;
		}

		/// <summary>
		/// Активация редактора глобального модуля
		/// </summary>
		/// <param name="module">глобальный модуль</param>
		/// <returns>если редактор для указанного модуля уже открыт, то возвращается true, иначе false</returns>
		bool ActivateGlobalModuleEditor(ConfigurationModule module)
		{
			// Application.OpenForms lists every open form, MDI child or not. The first editor
			// whose GlobalModule equals the module wins.
			foreach (Form f in Application.OpenForms)
			{
				GlobalModuleEditorForm frm = f as GlobalModuleEditorForm;
				if (frm != null && (frm.GlobalModule == module))
				{
					frm.Activate();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Перейти в глобальному модулю
		/// </summary>
		/// <param name="module">глобальный модуль</param>
		/// <param name="row">номер строки</param>
		public void JumpToGlobalModuleEditor(ConfigurationModule module, int row)
		{
			// When the editor is already open, it is read back from ActiveMdiChild, which relies
			// on Activate having made it the active child.
			GlobalModuleEditorForm frm = null;
			if (ActivateGlobalModuleEditor(module))
			{
				frm = ActiveMdiChild as GlobalModuleEditorForm;
			}
			else
			{
				frm = NewGlobalModuleEditor(module);
			}

			// Rows past the end are clamped to LineCount. With 120 lines, row 150 scrolls to 120
			// while row 30 scrolls to 30.
			if (row < frm.ModuleEditor.LineCount)
			{
				frm.ModuleEditor.ScroolToLineWithCompilationError(row);
			}
			else
			{
				frm.ModuleEditor.ScroolToLineWithCompilationError(frm.ModuleEditor.LineCount);
			}
		}


		/// <summary>
		/// Перейти в глобальному меню
		/// </summary>
		/// <param name="row">номер строки</param>
		public void JumpToGlobalMenu(int row)
		{
			// Every GlobalMenuModule found opens or activates the single menu editor and scrolls
			// it. The module object itself is handed to NewGlobalMenuEditor as the node.
			foreach (ConfigurationModule module in ConfigurationDocument.Current.GlobalModules.Nodes)
			{
				if (module is GlobalMenuModule)
				{
					NewGlobalMenuEditor(module);
					// NewGlobalMenuEditor returns null when the editor was already open, so the
					// form is taken from ActiveMdiChild in both cases.
					GlobalMenuEditorForm frm = ActiveMdiChild as GlobalMenuEditorForm;
					if (row < frm.ModuleEditor.LineCount)
					{
						frm.ModuleEditor.ScroolToLineWithCompilationError(row);
					}
					else
					{
						frm.ModuleEditor.ScroolToLineWithCompilationError(frm.ModuleEditor.LineCount);
					}
				}
			}

		}

		/// <summary>
		/// Перейти в дизайне (в модуле)
		/// </summary>
		/// <param name="design">дизайн</param>
		/// <param name="row">номер строки</param>
		public void JumpToDesignEditor(FormDesign design, int row)
		{
			// The return value is ignored because it is null for a reused editor. The editor is
			// read from ActiveMdiChild either way.
			NewDesignEditor(design);
			DesignEditorForm frm = ActiveMdiChild as DesignEditorForm;

			// The module tab is selected first, so the code editor is visible before it scrolls to
			// the row.
			frm.tabControlDesignModule.SelectedTab = frm.tabControlDesignModule.TabPages["tabPageModule"];

			if (row < frm.ModuleEdit.LineCount)
			{
				frm.ModuleEdit.ScroolToLineWithCompilationError(row);
			}
			else
			{
				frm.ModuleEdit.ScroolToLineWithCompilationError(frm.ModuleEdit.LineCount);
			}
		}

		/// <summary>
		/// Установка текста панели кнопок
		/// </summary>
		/// <param name="Text">Текст</param>
		public void SetStatusInfoText(string Text)
		{
			this.tsLbStatusInfoText.Text = Text;
		}

		/// <summary>
		/// Установка информации о поиске (статусбар)
		/// </summary>
		/// <param name="text">текст</param>
		public void SetSearchStatusText(string text)
		{
			// The label is hidden for null or empty text, and it reappears as soon as non-empty
			// text is set.
			this.tsLbSearchStatus.Visible = !string.IsNullOrEmpty(text);
			this.tsLbSearchStatus.Text = text;
		}

		/// <summary>
		/// Установка информации о курсоре на панели кнопок
		/// </summary>
		/// <param name="Text">Текст</param>
		public void SetStatusCursorPositionText(string Text)
		{
			this.tsLbStatusCursorPosition.Text = Text;
		}

		/// <summary>
		/// Установка текста ToolStripLabel
		/// </summary>
		/// <param name="text">Текст</param>
		public void SetStatusLabelText(string text)
		{
			this.toolStripLabel.Text = text;
		}

		/// <summary>
		/// Установка информации о загрузки прогресс баром
		/// </summary>
		/// <param name="value">Значение</param>
		public void SetStatusProgressBarValue(int value)
		{
			// The first value makes the bar visible, and it stays visible until
			// HideStatusProgressBar is called. The value must lie between the bar's Minimum and
			// Maximum, or the setter throws ArgumentOutOfRangeException.
			if (!this.progBar.Visible)
				this.progBar.Visible = true;

			this.progBar.Value = value;
		}

		/// <summary>
		/// Скрытие прогресс бара
		/// </summary>
		public void HideStatusProgressBar()
		{
			this.progBar.Visible = false;
		}

		/// <summary>
		/// Отображает диалог открытия/сохранения файла (Open/Save File Dialog)
		/// </summary>
		/// <returns>true - файл для сохранения/открытия выбран, false - файл не выбран (нажата клавиша Cancel)</returns>
		static private bool ShowOpenSaveFileDialog(FileDialog dialog)
		{
			// The dialog is configured and shown here, so a null argument is rejected up front.
			if (dialog == null)
				throw new ArgumentNullException("dialog");

			// устанавливаем фильтры по расширениям в диалоге
			dialog.Filter = Program.Language["SaveOpenDialogFilter"] + " (*.apc)|*.apc";

			// вычисляем путь по умолчанию
			string openFolder = Settings.Current.LastOpenSavePath;
			// The starting folder is the directory of a preset FileName if there is one, otherwise
			// the last remembered path.
			if (!string.IsNullOrEmpty(dialog.FileName))
				openFolder = Path.GetDirectoryName(dialog.FileName);


			// A missing or empty folder falls back to _configurationsFolderName under the user's
			// Personal folder, and that folder is created if needed.
			if (string.IsNullOrEmpty(openFolder) || !Directory.Exists(openFolder))
			{
				openFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), _configurationsFolderName);

				if (!Directory.Exists(openFolder))
					Directory.CreateDirectory(openFolder);
			}

			dialog.InitialDirectory = openFolder;
			bool result = dialog.ShowDialog() == DialogResult.OK;

			// The remembered path is updated only when the user confirms with OK. Cancel leaves it
			// unchanged.
			if (result)
				Settings.Current.LastOpenSavePath = Path.GetDirectoryName(dialog.FileName);

			return result;
		}

		/// <summary>
		/// Окрытие из меню
		/// </summary>
		public void Open()
		{
			// A fresh dialog has no FileName, so it starts in the last remembered folder or in the
			// default configurations folder.
			OpenFileDialog dlg = new OpenFileDialog();
			if (ShowOpenSaveFileDialog(dlg))
				Open(dlg.FileName);

		}

		/// <summary>
		/// Закрытие конфигурации
		/// </summary>
		/// <returns>Пользователь разрешил (true) или запретил (false) закрытие конфигурации. <c>true</c> - конфигурация закрыта, <c>false</c> - пользователь отказался закрывать конфигурацию.</returns>
		bool CloseConfiguration()
		{
			// The user is asked only when the document has unsaved edits. Choosing No skips saving
			// and still closes everything.
			if (ConfigurationDocument.Current != null && ConfigurationDocument.Current.Edited)
			{
				var answer = MessageBox.Show(Program.Language["MsgConfirmSaveConfig"], Program.Language["CaptionInfo"], MessageBoxButtons.YesNoCancel);
				if (answer == DialogResult.Cancel)
					return false;

				if (answer == DialogResult.Yes)
				{
					if (ConfigurationDocument.Current.PathConfiguration != null)
					{
						// A document that already has a path is saved there. Otherwise SaveAs asks
						// for one, and failure or cancel in either case aborts the close.
						if (!Save(ConfigurationDocument.Current.PathConfiguration))
							return false;
					}
					else
					{
						if (!SaveAs())
							return false;
					}
				}
			}

			// Only children derived from MdiChildBase are closed. They close while the document is
			// still current, before its folders are removed.
			foreach (Form form in MdiChildren)
			{
				if (form is MdiChildBase)
				{
					form.Close();
				}
			}

			// RemoveFolders runs before Current is cleared, because after that line the document
			// can no longer be reached through Current.
			if (ConfigurationDocument.Current != null)
				ConfigurationDocument.Current.RemoveFolders();

			ConfigurationDocument.Current = null;
			SetStatusInfoText(string.Empty);

			return true;
		}

		private void HandleOpenConfigurationError(Exception openException)
		{
			// The failure is always logged. The user is then asked whether to send a crash report
			// with the corrupted-configuration text.
			Log.LogError(Log.Level.Error, "Error while opening configuration", openException);

			if (DialogResult.Yes == MessageBox.Show(Program.Language["MsgCouldNotLoadConfiguration"], Program.Language["LoadingCaption"], MessageBoxButtons.YesNo, MessageBoxIcon.Error))
			{
				Program.SendCrushReport(Program.Language["MsgCorruptedConfiguration"]);
			}
		}

		/// <summary>
		/// Окрытие
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <returns>True - удачное окрытие, False - отмена</returns>
		public bool Open(string fileName)
		{
			if (File.Exists(fileName))
			{
				// Loading goes ahead if the file is the one already open, if IsConfigurationOpened
				// reports it as not open, or if the user confirms reopening it.
				try
				{
					// Уже открыто?
					if (((ConfigurationDocument.Current != null)
						&& (!string.IsNullOrEmpty(ConfigurationDocument.Current.PathConfiguration))
						&& (Path.GetFullPath(ConfigurationDocument.Current.PathConfiguration).Equals(Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase)))
						|| !ConfigurationFilesHelper.IsConfigurationOpened(fileName) || WindowManager.ShowConfirmationMessage(Program.Language["MsgReopenConfiguration"], WindowManager.AdditionalInfoElementType.None))
					{
						// The current configuration is closed, possibly with a save prompt, before
						// loading starts. Cancelling leaves it open and Open returns false.
						if (CloseConfiguration())
						{
							var progress = new OperationProgressForm(Program.Language["LoadProgressTitle"], Program.Language["MsgLoadingConfiguration"]);
							// Setting Owner to this form's handle makes the progress window owned
							// by the main form.
							var helper = new System.Windows.Interop.WindowInteropHelper(progress);
							helper.Owner = this.Handle;

							// These locals are written by the progress callback on the dispatcher
							// thread and read after ShowDialog returns.
							ConfigurationDocument opened = null;
							Exception error = null;
							var hasValidationErrors = false;

							// The load runs on a pool thread. Each progress report is marshalled
							// to the progress window's thread with Dispatcher.Invoke before it
							// touches the window or the locals.
							ThreadPool.QueueUserWorkItem(o =>
							{
								ConfigurationDocument.Load(fileName, out hasValidationErrors, new ProgressCallback(new ProgressCallbackMethod(state =>
								{
									progress.Dispatcher.Invoke(() =>
									{
										switch (state.StateType)
										{
											case OperationProgressState.State.Initialized:
												break;
											case OperationProgressState.State.InProcess:
												progress.SetProgress(state.ProgressValue);
												break;
											// Error keeps the exception and Completed keeps the
											// loaded document. Both close the window, which ends
											// ShowDialog.
											case OperationProgressState.State.Error:
												error = state.ErrorException;
												progress.Close();
												break;
											case OperationProgressState.State.Completed:
												opened = state.Result as ConfigurationDocument;
												progress.Close();
												break;
										}
									});
								})));
							});

							// ShowDialog blocks here until the callback closes the window on Error
							// or Completed.
							progress.ShowDialog();

							// A null document means the load did not complete. The stored
							// exception, possibly null, goes to the error handler.
							if (opened != null)
							{
								SetConfigurationDocument(opened);
								Settings.Save();

								if (hasValidationErrors)
								{
									string configuratorVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
									this.AddMessage(InfoWindowForm.MessageType.ConfigFileCorrupted, InfoWindowForm.MessageType.ConfigFileCorrupted,
										Program.Language[string.IsNullOrEmpty(opened.ConfiguratorVersion) ? "MainXmlDoesntMatchSchemaUnknownVersion" :
										(opened.ConfiguratorVersion != configuratorVersion ? "MainXmlDoesntMatchSchemaDueToVersion" : "MainXmlDoesntMatchSchema")]);
								}
								else if (new Version(opened.ConfiguratorVersion) > System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)
								{
									// This message appears only when the file has no validation
									// errors. new Version throws on an empty or malformed string,
									// and the exception reaches the outer catch.
									this.AddMessage(InfoWindowForm.MessageType.Info, null, String.Format(Program.Language["ConfigurationBuiltInNewerVersion"], opened.ConfiguratorVersion));
								}

								// UpdateMainDictionary returning true produces an info message.
								if (opened.UpdateMainDictionary())
								{
									this.AddMessage(InfoWindowForm.MessageType.Info, null, Program.Language["MainDictionaryUpdated"]);
								}

								return true;
							}
							else
							{
								HandleOpenConfigurationError(error);
							}
						}
					}
				}
				catch (Exception e)
				{
					// This catch sees exceptions raised on the UI thread. Exceptions inside the
					// worker lambda do not come here; the loader reports failures through the
					// Error state.
					HandleOpenConfigurationError(e);
				}
			}
			else
			{
				// A missing file is reported with its name, and nothing is closed.
				WindowManager.ShowErrorMessage(String.Format(Program.Language["ConfigurationFileNotFound"], fileName), WindowManager.AdditionalInfoElementType.None);
			}
			// False covers a missing file, a cancelled close or reopen, and a failed load.
			return false;
		}

		/// <summary>
		/// Сохранение в файл
		/// </summary>
		/// <param name="FilePath">Путь</param>
		/// <returns>True - удачно, False - отмена</returns>
		public bool Save(string FilePath)
		{
			if (ConfigurationDocument.Current != null)
			{
				// A recovered configuration needs explicit confirmation before saving. Declining
				// returns false, which CloseConfiguration treats as an aborted close.
				if (ConfigurationDocument.Current.IsRecovered && !WindowManager.ShowConfirmationMessage(Program.Language["MsgSaveRecoveredConfiguration"], WindowManager.AdditionalInfoElementType.None))
				{
					return false;
				}
				else
				{
					// Autosave is stopped for the duration of the save and reapplied afterwards,
					// whether or not the save succeeded.
					AutoSaveManager.Stop();

					var progress = new OperationProgressForm(Program.Language["SaveProgressTitle"], Program.Language["MsgSavingConfiguration"]);
					var helper = new System.Windows.Interop.WindowInteropHelper(progress);
					helper.Owner = this.Handle;

					// Only the Completed state sets this flag, so an Error result leaves it false.
					bool isSave = false;

					ThreadPool.QueueUserWorkItem(o =>
					{
						// Current is read when the worker starts, which happens while the modal
						// progress window is showing.
						ConfigurationDocument.SaveConfiguration(FilePath, ConfigurationDocument.Current, (ProgressCallback)new ProgressCallbackMethod(state =>
						{
							progress.Dispatcher.Invoke(() =>
							{
								switch (state.StateType)
								{
									case OperationProgressState.State.Initialized:
										break;
									case OperationProgressState.State.InProcess:
										progress.SetProgress(state.ProgressValue);
										break;
									case OperationProgressState.State.Error:
										progress.Close();
										break;
									case OperationProgressState.State.Completed:
										isSave = true;
										progress.Close();
										break;
								}
							});
						}));
					});

					// Blocks until the callback closes the window.
					progress.ShowDialog();

					// обновляем признак изменения конфигурации (показывается звездочка после имени файла)
					IsEditedShown = ConfigurationDocument.Current.Edited;
					// The edited marker is refreshed from the document's Edited flag, and
					// IsRecovered is cleared on both success and failure.
					ConfigurationDocument.Current.IsRecovered = false;

					AutoSaveManager.ApplySettings();

					// The result reflects only whether the Completed state was reached.
					return isSave;
				}
			}

			// With no current document there is nothing to save, and the method reports success.
			return true;
		}

		#endregion
	}
}
