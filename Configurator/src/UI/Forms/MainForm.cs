/*
 * Serves as the main window of the Configurator, an MDI parent that shows the status of project
 * operations and keeps the user's window layout. The constructor subscribes to static
 * ConfigurationDocument events. Compile, run, install and reinstall all share one start handler,
 * which clears messages and disables the compile buttons. Each operation has its own end handler,
 * which restores the buttons and posts the outcome to the information window. The recent-files
 * menu is kept in step with Settings.Current.RecentOpenedFiles between two separator items. The
 * information window's placement is restored in Load, and only after that are its later changes
 * written back to settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.ComponentModel;
using Compilation;
using Configurator.Configuration;
using Configurator.UI.Utils;
using WindowManager = Configurator.UI.Utils.WindowManager;
using Configurator.Utils;
using Configurator.UI.Utils.Editors;
using Message = System.Windows.Forms.Message;
using CheckBox = System.Windows.Controls.CheckBox;

namespace Configurator.UI.Forms {
	/// <summary>
	/// Provides the main form of the Configurator application.
	/// </summary>
	public partial class MainForm : MdiParentBase, ISupportsContextHelp {
		/// <summary>
		/// Returned unchanged by DocumentationFile, so it is a bare file name rather than a
		/// resolved path.
		/// </summary>
		private const string _documentationFile = "Documentation.chm";
		private const string _configurationsFolderName = "My Configurations";
		/// <summary>
		/// Pixel margin used by InitInformationWindowLocation. A saved docked height below it is
		/// ignored, and a floating window must overlap the main form by at least this much on every
		/// side.
		/// </summary>
		private const int _minimumVisiblePixels = 50;

		private System.Windows.Forms.Form m_LastActiveWindow;
		public bool m_FuncHistOpen;
		private bool _closingState;
		public StringCollection m_FuncHistory = new StringCollection();

		/// <summary>
		/// Container and controls created by InitializeComponent; the constructor and the handlers
		/// below read and toggle many of them, so InitializeComponent must run before any of that
		/// code.
		/// </summary>
		private IContainer components;
		private SolvoRia.Controls.ToolStripEx toolStripMain;
		private ToolStripButton toolStripButtonNew;
		private ToolStripButton toolStripButtonOpen;
		private ToolStripButton toolStripButtonSave;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripButtonCutToClipBoard;
		private ToolStripButton toolStripButtonCopyToClipBoard;
		private ToolStripButton toolStripButtonPasteFromClipBoard;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton toolStripButtonFind;
		private ToolStripButton toolStripButtonFindBackward;
		private ToolStripButton toolStripButtonFindForward;
		private ToolStripComboBox toolStripComboBoxFind;
		private ToolStrip toolStripFormDesigner;
		private ToolStripButton toolStripButtonAlignLeft;
		private ToolStripButton toolStripButtonAlignRight;
		private ToolStripButton toolStripButtonAlignTop;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton toolStripButtonCenterHor;
		private ToolStripButton toolStripButtonCenterVert;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton toolStripButtonSameWidth;
		private ToolStripButton toolStripButtonSameHeight;
		private ToolStripButton toolStripButtonSameSize;
		private ToolStripButton toolStripButtonAlignBottom;
		private ToolStripButton toolStripButtonUndo;
		private ToolStripButton toolStripButtonRedo;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripButton toolStripButtonShowConfigurationTree;
		private ToolStripSeparator toolStripSeparator8;
		private SolvoRia.Controls.MenuStripEx menuStripMain;
		private ToolStripMenuItem miFile;
		private ToolStripMenuItem miNew;
		private ToolStripMenuItem miOpen;
		private ToolStripMenuItem miSave;
		private ToolStripMenuItem miSaveAs;
		private ToolStripSeparator miRecentSeparatorEnd;
		private ToolStripMenuItem miExit;
		private ToolStripMenuItem miWindows;
		private ToolStripMenuItem miCascade;
		private ToolStripMenuItem miTileHorizontal;
		private ToolStripMenuItem miTileVertical;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem miInformationWindow;
		private ToolStripMenuItem miService;
		private ToolStripMenuItem miSettings;
		private ToolStripMenuItem miHelp;
		private ToolStripMenuItem miAbout;
		private ToolStripButton tbtnCompileCurrentScript;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStrip toolStrip1;
		private ToolStripLabel tsLbStatusInfoText;
		private ToolStripProgressBar progBar;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripLabel tsLbStatusCursorPosition;
		private ToolStripMenuItem miProject;
		private ToolStripMenuItem miCompileCur;
		private ToolStripMenuItem miCompileAll;
		private ToolStripMenuItem miRebuildAll;
		private ToolStripMenuItem miRunProject;
		private ToolStripButton tbtnRun;
		private ToolStripMenuItem tsmiEdit;
		private ToolStripMenuItem tsmiUndo;
		private ToolStripMenuItem tsmiRedo;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem tsmiCut;
		private ToolStripMenuItem tsmiCopy;
		private ToolStripMenuItem tsmiPaste;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripMenuItem tsmiFindGlobal;
		private ToolStripMenuItem tsmiFind;
		private ToolStripMenuItem tsmiReplace;
		private ToolStripSeparator toolStripSeparator15;
		private ToolStripMenuItem tsmiGoTo;
		private ToolStripMenuItem tsmiComment;
		private ToolStripMenuItem tsmiUncomment;
		private ToolStripMenuItem miShowHelp;
		private ToolStripLabel tsLbSearchStatus;
		private ToolStripSeparator miRecentSeparatorBegin;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem tsmiCollapseChildren;
		private ToolStripMenuItem tsmiExpandChildren;
		private ToolStripButton toolStripButtonCollapseChildren;
		private ToolStripButton toolStripButtonExpandChildren;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem tsmiSendBugReport;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem tsmiCheckForUpdates;
		private ToolStripMenuItem tsmiConfigurationRecovery;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripButton toolStripButtonSortChildNodesInAlphabeticalOrder;
		private ToolStripButton toolStripButtonSortChildNodesInReverseAlphabeticalOrder;
		private ToolStripMenuItem tsmiSortChildNodesInAlphabeticalOrder;
		private ToolStripMenuItem tsmiSortChildNodesInReverseAlphabeticalOrder;
		private ToolStripMenuItem tsmiCodeBlocks;
		private ToolStripMenuItem tsmiCollapseAllCodeBlocks;
		private ToolStripMenuItem tsmiExpandAllCodeBlocks;
		private ToolStripMenuItem tsmiToUpperCase;
		private ToolStripMenuItem tsmiToLowerCase;
		private ToolStrip toolStripCodeEditor;
		private Configurator.UI.Components.CodeEditor.FunctionSelectorControl functionSelectorControl;
		private ToolStripButton toolStripButtonDecreaseIndent;
		private ToolStripButton toolStripButtonIncreaseIndent;
		private ToolStripSeparator toolStripSeparator17;
		private ToolStripButton toolStripButtonComment;
		private ToolStripButton toolStripButtonUncomment;
		private ToolStripButton toolStripButtonCollapseAllCodeBlocks;
		private ToolStripButton toolStripButtonExpandAllCodeBlocks;
		private ToolStripSeparator toolStripSeparator18;
		private ToolStripButton toolStripButtonToggleBookmark;
		private ToolStripButton toolStripButtonPreviousBookmark;
		private ToolStripButton toolStripButtonNextBookmark;
		private ToolStripButton toolStripButtonClearBookmarks;
		private ToolStripSeparator toolStripSeparator19;
		private ToolStripLabel toolStripLabelCurrentMethod;
		private ToolStripLabel toolStripLabel;
		private ToolStripButton toolStripButtonGoToPrevLocalBookmark;
		private ToolStripButton toolStripButtonGoToNextLocalBookmark;
		private ToolStripMenuItem miUserFormSizes;
		private ToolStripSeparator toolStripSeparator20;
		private ToolStripButton toolStripButtonHorizontalSpacingEqual;
		private ToolStripButton toolStripButtonVerticalSpacingEqual;
		private ToolStripMenuItem miCancelCompilation;
		private Configurator.UI.Components.CodeEditor.FunctionHistoryControl functionHistoryControl;
		private ToolStripMenuItem miCreateInstaller;
		private ToolStripButton tbtnCreateInstaller;
		private ToolStripMenuItem tsmiFormat;
		private ToolStripMenuItem miOptions;

		/// <summary>
		/// Raised by the constructor once it has assigned m_Current; the sender is the new
		/// instance.
		/// </summary>
		public static event System.EventHandler FormCreated;

		/// <summary>
		/// Fires the <see cref="FormCreated"/>  event.
		/// </summary>
		private static void OnFormCreated() {
			// With no subscribers the event field is null, so it is checked before invoking.
			if (FormCreated != null)
				FormCreated(Current, EventArgs.Empty);
		}

		/// <summary>
		/// Assigned in the constructor, so it holds the most recently constructed form and is null
		/// before the first one exists.
		/// </summary>
		private static MainForm m_Current;
		/// <summary>
		/// Gets a reference to the current instance of the <see cref="MainForm"/> class.
		/// </summary>
		/// <remarks>
		/// This property is used to access the main form from objects that do not have a direct
		/// connection to it.
		/// </remarks>
		public static MainForm Current {
			get { return m_Current; }
		}

		/// <summary>
		/// Gets the path to the documentation file.
		/// </summary>
		public string DocumentationFile {
			get { return _documentationFile; }
		}

		/// <summary>
		/// Created by the field initializer before the constructor body runs, so the constructor
		/// can attach handlers to it; it is parented to this form only in MainFormForm_Load.
		/// </summary>
		private readonly InfoWindowForm m_InformationWindow = new InfoWindowForm();

		#region Search related members

		/// <summary>
		/// Reads the find combo's text each time it is called, so it returns whatever is typed
		/// there, including an empty string.
		/// </summary>
		public string SearchString {
			get { return toolStripComboBoxFind.Text; }
		}

		#endregion

		#region Constructors and related members

		/// <summary>
		/// Initializes a new instance of the <see cref="MainForm"/> class.
		/// </summary>
		public MainForm() {
			// Must come first, because every following line touches designer-created controls.
			InitializeComponent();

			SetComponentText();

			// Replaced a few lines later by the state saved in settings.
			WindowState = FormWindowState.Maximized;

			// Running, installation and reinstallation reuse Configuration_BeginCompilation as
			// their start handler, so all four operations get the same busy state; each has its
			// own end handler for reporting the result. These are static events, so the form stays
			// referenced by them.
			Program.LanguageChanged += Program_LanguageChanged;
			ConfigurationDocument.CurrentConfigurationChanged += Configuration_CurrentConfigurationChanged;
			ConfigurationDocument.BeforeCurrentConfigurationChanged += Configuration_BeforeCurrentConfigurationChanged;
			ConfigurationDocument.BeginCompilation += Configuration_BeginCompilation;
			ConfigurationDocument.EndCompilation += Configuration_EndCompilation;
			ConfigurationDocument.BeginRunning += Configuration_BeginCompilation;
			ConfigurationDocument.EndRunning += Configuration_EndRunning;
			ConfigurationDocument.BeginInstallation += Configuration_BeginCompilation;
			ConfigurationDocument.EndInstallation += Configuration_EndInstallation;
			ConfigurationDocument.BeginReinstallation += Configuration_BeginCompilation;
			ConfigurationDocument.EndReinstallation += Configuration_EndReinstallation;

			// Set before OnFormCreated so that subscribers reading Current, or the event's sender,
			// get this instance.
			m_Current = this;

			OnFormCreated();

			BindGlobalCommands();

			// The menu is filled before the CollectionChanged subscription, so incremental updates
			// start from a menu that already mirrors the list.
			ResetRecentOpenedFiles();
			Settings.Current.RecentOpenedFiles.CollectionChanged += RecentOpenedFiles_CollectionChanged;

			// The saved location, window state and size overwrite the defaults applied above.
			Location = Settings.Current.MainFormLocation;
			WindowState = Settings.Current.MainFormState;
			Size = Settings.Current.MainFormSize;

			// Every visible, size, location and shown change goes to InformationWindow_Changed;
			// that handler ignores them until InitInformationWindowLocation has finished.
			m_InformationWindow.VisibleChanged += InformationWindow_Changed;
			m_InformationWindow.SizeChanged += InformationWindow_Changed;
			m_InformationWindow.LocationChanged += InformationWindow_Changed;
			m_InformationWindow.Closing += InformationWindow_Closing;
			m_InformationWindow.Shown += InformationWindow_Changed;
			m_InformationWindow.InfoGrid.CellDoubleClick += InfoGrid_CellDoubleClick;
            //if platform isn't set
            if(Settings.Current.ActivePlatform == Platform.NONE)
            {
                // A configuration with no platform set defaults to Android.
                Settings.Current.ActivePlatform = Platform.Android;
            }
		}

		/// <summary>
		/// Set at the end of InitInformationWindowLocation. Until then, change events raised while
		/// the window is being placed are not written back over the saved settings.
		/// </summary>
		private bool _informationWindowInitialized;
		/// <summary>
		/// Restores the information window as docked or floating. A floating position is rejected
		/// when the window would not overlap the main form by _minimumVisiblePixels. For example,
		/// with the form spanning 0..1000 horizontally, a saved X of 980 exceeds 950; a window at X
		/// -400 with width 420 ends at 20, which is below 50. In either case the setting switches
		/// to docked and the method calls itself. The docked branch never recurses, so there is at
		/// most one extra call.
		/// </summary>
		private void InitInformationWindowLocation() {
			if (Settings.Current.InfoWindowDocked) {
				if (!m_InformationWindow.Docked)
					m_InformationWindow.DockWindow();
				// A saved height under the minimum is skipped, so the docked window keeps its
				// current height.
				if (Settings.Current.InfoWindowSize.Height >= _minimumVisiblePixels)
					m_InformationWindow.Height = Settings.Current.InfoWindowSize.Height;
			} 
            else {
				bool unacceptableInfoWindowLocation = Settings.Current.InfoWindowLocation.X > Right - _minimumVisiblePixels ||
													  Settings.Current.InfoWindowLocation.Y > Bottom - _minimumVisiblePixels ||
													  Settings.Current.InfoWindowLocation.X + Settings.Current.InfoWindowSize.Width < Left + _minimumVisiblePixels ||
													  Settings.Current.InfoWindowLocation.Y + Settings.Current.InfoWindowSize.Height < Top + _minimumVisiblePixels;
				if (unacceptableInfoWindowLocation)
				{
				    Settings.Current.InfoWindowDocked = true;
				    InitInformationWindowLocation();
				    // The recursive call has already set visibility and the initialized flag, so
				    // the rest is skipped.
				    return;
				}
				if (m_InformationWindow.Docked)
					m_InformationWindow.UndockWindow();
				m_InformationWindow.Location = Settings.Current.InfoWindowLocation;
				m_InformationWindow.Size = Settings.Current.InfoWindowSize;
			}
			// Visibility is applied only after position and size, so the window appears in its
			// restored place.
			m_InformationWindow.Visible = Settings.Current.InfoWindowVisible;
			_informationWindowInitialized = true;
		}

		/// <summary>
		/// Writes all four placement values whenever any one of them changes, and mirrors
		/// visibility in the Windows menu check mark.
		/// </summary>
		private void InformationWindow_Changed(object sender, EventArgs e) {
			if (!_informationWindowInitialized)
				return;
			miInformationWindow.Checked = m_InformationWindow.Visible;
			Settings.Current.InfoWindowVisible = m_InformationWindow.Visible;
			Settings.Current.InfoWindowDocked = m_InformationWindow.Docked;
			Settings.Current.InfoWindowSize = m_InformationWindow.Size;
			Settings.Current.InfoWindowLocation = m_InformationWindow.Location;
		}

		public DataGridView InfoGrid {
			get { return m_InformationWindow.InfoGrid; }
		}

		/// <summary>
		/// Opens the module of a compilation error at the error's line.
		/// </summary>
		private void InfoGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			// RowIndex is -1 for the header row. Rows whose Tag is not a CompilationError, such as
			// plain info messages, also yield null and are ignored.
			var error = e.RowIndex >= 0 ? InfoGrid.Rows[e.RowIndex].Tag as CompilationError : null;
			// A line below 1 gives no position to jump to.
			if (error == null || error.ErrorLine < 1 || ConfigurationDocument.Current == null)
				return;
			// The compiler names a module by the full path of its node, joined with "_".
			ConfigurationModule module = ConfigurationDocument.Current.GetNodes<ConfigurationModule>()
				.FirstOrDefault(m => m.GetFullPath("_") == error.ModuleId);
			// Global menus go to the menu editor. A form goes to its design editor only if it has
			// a FormDesign child. Any other module goes to the module editor. A form without a
			// design, or an id matching no module, does nothing.
			if (module is GlobalMenuModule)
				JumpToGlobalMenu(error.ErrorLine);
			else if (module is ConfigurationForm && module.Nodes.OfType<FormDesign>().Any())
				JumpToDesignEditor(module.Nodes.OfType<FormDesign>().First(), error.ErrorLine);
			else if (module != null && !(module is ConfigurationForm))
				JumpToGlobalModuleEditor(module, error.ErrorLine);
		}

		#endregion

		#region ConfigurationDocument handling

		/// <summary>
		/// Makes value the current document. For a non-null value it also builds a new tree form,
		/// moving the FormClosing handler from the old tree form to the new one so that only the
		/// live one reports. Passing null only clears the current document and leaves the tree form
		/// and button as they are.
		/// </summary>
		public void SetConfigurationDocument(ConfigurationDocument value) {
			ConfigurationDocument.Current = value;
			if (value != null) {
				if (m_ConfigurationTreeForm != null)
					m_ConfigurationTreeForm.FormClosing -= ConfigurationTreeForm_FormClosing;
				m_ConfigurationTreeForm = new ConfigurationTreeForm(ConfigurationDocument.Current) { Text = Program.Language["ConfiguartionTreeFormTitle"] };
				m_ConfigurationTreeForm.FormClosing += ConfigurationTreeForm_FormClosing;
				toolStripButtonShowConfigurationTree.Checked = true;
			}
		}

		private ConfigurationTreeForm m_ConfigurationTreeForm;
		/// <summary>
		/// Gets the instance of the ConfigurationTreeForm class
		/// </summary>
		public ConfigurationTreeForm ConfigurationTreeForm {
			get { return m_ConfigurationTreeForm; }
		}

		#endregion

		#region EventHandlers

		#region Get recent opened items

		/// <summary>
		/// The menu text is shortened by SystemUtils.TruncatePath with a limit of 40. The full path
		/// is kept in Tag, which RecentOpenedFile_Click passes to Open, and in the tooltip.
		/// </summary>
		private ToolStripMenuItem GetRecentOpenedItem(string filePath) {
			var recentItem = new ToolStripMenuItem(SystemUtils.TruncatePath(filePath, 40)) { Tag = filePath, ToolTipText = filePath };
			recentItem.Click += RecentOpenedFile_Click;
			return recentItem;
		}

		#endregion

		/// <summary>
		/// Rebuilds the recent files list from Settings.RecentOpenedFiles.
		/// </summary>
		private void ResetRecentOpenedFiles() {
			// Item i is inserted at position i, so the menu order matches the settings list order.
			ClearRecentItems();

			for (int i = 0; i < Settings.Current.RecentOpenedFiles.Count; i++)
				InsertRecentItem(Settings.Current.RecentOpenedFiles[i], i);
		}

		/// <summary>
		/// Handles the Click event of recent files list items.
		/// </summary>
		private void RecentOpenedFile_Click(object sender, EventArgs e) {
			Open((string)((ToolStripItem)sender).Tag);
		}

		/// <summary>
		/// Collection index i maps to the i-th menu item after miRecentSeparatorBegin. A Reset
		/// rebuilds the whole menu. Otherwise old items are removed before new ones are inserted,
		/// so a move from 3 to 0 removes menu item 3 and then inserts at 0.
		/// </summary>
		private void RecentOpenedFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if (e.Action == NotifyCollectionChangedAction.Reset) {
				ResetRecentOpenedFiles();
				return;
			}
			// A starting index of -1 means the change carries no old items.
			if (e.OldStartingIndex >= 0) {
				for (int i = e.OldStartingIndex; i < e.OldStartingIndex + e.OldItems.Count; i++)
					RemoveRecentItemAt(i);
			}
			if (e.NewStartingIndex >= 0) {
				// New items go to consecutive positions. For example, NewStartingIndex 2 with two
				// items places NewItems[0] at 2 and NewItems[1] at 3.
				for (int i = e.NewStartingIndex; i < e.NewStartingIndex + e.NewItems.Count; i++)
					InsertRecentItem((string)e.NewItems[i - e.NewStartingIndex], i);
			}
		}

		private void RemoveRecentItemAt(int index) {
			// Positions are counted from the item just after the begin separator.
			int startIndex = miFile.DropDownItems.IndexOf(miRecentSeparatorBegin) + 1;
			miFile.DropDownItems.RemoveAt(startIndex + index);
			UpdateRecentSeparatorVisibility();
		}

		private void InsertRecentItem(string fileName, int index) {
			// Any insertion means the block is non-empty, so the begin separator is shown.
			miRecentSeparatorBegin.Visible = true;
			int startIndex = miFile.DropDownItems.IndexOf(miRecentSeparatorBegin) + 1;
			miFile.DropDownItems.Insert(startIndex + index, GetRecentOpenedItem(fileName));

		}

		private void ClearRecentItems() {
			// The count is taken once before the loop. Each removal shifts the next item down to
			// startIndex, so startIndex is removed every time. For example, with separators at 5
			// and 9, items 6, 7 and 8 are removed by three removals at 6.
			int startIndex = miFile.DropDownItems.IndexOf(miRecentSeparatorBegin) + 1;
			int count = miFile.DropDownItems.IndexOf(miRecentSeparatorEnd) - startIndex;
			for (int i = startIndex; i < startIndex + count; i++)
				miFile.DropDownItems.RemoveAt(startIndex);
			miRecentSeparatorBegin.Visible = false;
		}

		private void UpdateRecentSeparatorVisibility() {
			// Adjacent separators, a difference of 1, mean no recent items lie between them.
			if (miFile.DropDownItems.IndexOf(miRecentSeparatorEnd) - miFile.DropDownItems.IndexOf(miRecentSeparatorBegin) <= 1)
				miRecentSeparatorBegin.Visible = false;
		}

		/// <summary>
		/// Shared start handler for compile, run, install and reinstall. When raised off the UI
		/// thread it is queued with BeginInvoke and does not block the caller.
		/// </summary>
		private void Configuration_BeginCompilation() {
			MethodInvoker majorPart = () =>
			{
			    ClearMessageList();
			    progBar.Value = 0;
			    progBar.Visible = true;
			    EnableBtnCompileAll(false);
			    EnableBtnCompileCurScript(false);
			    miCancelCompilation.Enabled = true;
			};
		    if (InvokeRequired)
				BeginInvoke(majorPart);
			else
				majorPart();
		}

		/// <summary>
		/// Runs on the UI thread through Invoke, so the raising thread waits for it. A
		/// CompilationError reports one module, and isEmpty means success. A CompilationErrorList
		/// reports the project, and an empty list means success. Null means an internal failure,
		/// and the cancel sentinel is matched by reference. Anything else throws inside the
		/// delegate, and Invoke passes that exception back to the raising thread.
		/// </summary>
		private void Configuration_EndCompilation(object compilationResult) {
			Invoke((MethodInvoker) delegate {
				progBar.Visible = false;
				miCancelCompilation.Enabled = false;
				EnableBtnCompileAll(true);
				initBtnCompileScriptEnabled();
				if (compilationResult is CompilationError) {
					var compilationError = compilationResult as CompilationError;
					if (compilationError.isEmpty)
						AddMessage(InfoWindowForm.MessageType.ScriptCompilationComplete, null, Program.Language["MsgModuleCheckSuccessful"]);
					else
						AddMessage(InfoWindowForm.MessageType.ScriptCompilationFailed, compilationError, compilationError.Message);
				}
				else if(compilationResult is CompilationErrorList) {
					#region compile all
					var compilationErrorList = compilationResult as CompilationErrorList;
					if (compilationErrorList.Count == 0) {
						// The project file path is both the message argument and the data attached
						// to the success row.
						string project = ConfigurationDocument.Current.ExecMachProjectFilePath;
						AddMessage(InfoWindowForm.MessageType.ProjectCompilationComplete, project, string.Format(Program.Language["MsgCompilationSuccessful"], project));
					}
					else 
						foreach (var compile_err in compilationErrorList)
							AddMessage(InfoWindowForm.MessageType.ScriptCompilationFailed, compile_err, compile_err.Message);
					#endregion
				}
				else if(compilationResult == null) {
					AddMessage(InfoWindowForm.MessageType.CompilatonInternalError, null, Program.Language["MsgConfigurationCompilationError"]);
				}
				else if(compilationResult == ConfigurationDocument.CancelledCompilationResult) {
					AddMessage(InfoWindowForm.MessageType.CompilatonInternalError, null, Program.Language["MsgCompilationCancelled"]);
				}
				else {
					throw new Exception("Unknown compilation result");
				}
			});
		}

		/// <summary>
		/// A null result means success; otherwise the result is a string error message. On success
		/// RunWithoutCopy is called after the Invoke, on the raising thread, so a successful
		/// install is followed by a run.
		/// </summary>
		private void Configuration_EndInstallation(object installResult) {
			Invoke((MethodInvoker)delegate {
				ResetProjectElementsState();
				if (installResult != null)
					AddMessage(InfoWindowForm.MessageType.SRError, null, (string)installResult);
				else
					AddMessage(InfoWindowForm.MessageType.Info, null, Program.Language["MsgApkInstallSuccessful"]);
			});
			if (installResult == null)
				RunWithoutCopy();
		}

		/// <summary>
		/// Only failures are reported; a successful reinstall posts no message.
		/// </summary>
		private void Configuration_EndReinstallation(object reinstallResult) {
			Invoke((MethodInvoker)delegate {
				ResetProjectElementsState();
				if (reinstallResult != null) {
					AddMessage(InfoWindowForm.MessageType.SRError, null, (string)reinstallResult);
				}
			});
		}

		private void ResetProjectElementsState() {
			progBar.Visible = false;
			EnableBtnCompileAll(true);
			initBtnCompileScriptEnabled();
		}

		/// <summary>
		/// A null result means the run started; the document is then marked with SetDbUploaded. Any
		/// other result is shown through its ToString.
		/// </summary>
		private void Configuration_EndRunning(object runningResult) {
			Invoke((MethodInvoker)delegate {
				progBar.Visible = false;
				EnableBtnCompileAll(true);
				initBtnCompileScriptEnabled();
				if (runningResult == null) {
					AddMessage(InfoWindowForm.MessageType.Info, null, Program.Language["MsgConfigurationSuccessfullyStarted"]);
					ConfigurationDocument.Current.SetDbUploaded();
				}
				else
					AddMessage(InfoWindowForm.MessageType.SRError, null, runningResult.ToString());
			});
		}

		/// <summary>
		/// Handles the CurrentConfigurationChanged event.
		/// </summary>
		private void Configuration_CurrentConfigurationChanged(object sender, EventArgs e) {
			// Old messages are cleared whenever the current document is replaced.
			if (m_InformationWindow != null)
				m_InformationWindow.Clear();
			bool opened = ConfigurationDocument.Current != null;
			toolStripButtonSave.Enabled = opened;
			toolStripComboBoxFind.Enabled = opened;
			toolStripButtonFindBackward.Enabled = opened;
			toolStripButtonFind.Enabled = opened;
			toolStripButtonFindForward.Enabled = opened;
			toolStripButtonShowConfigurationTree.Enabled = opened;
			tsmiFind.Enabled = opened;
			tsmiFindGlobal.Enabled = opened;
			tsmiReplace.Enabled = opened;
			miSave.Enabled = ConfigurationDocument.Current != null;
			miSaveAs.Enabled = ConfigurationDocument.Current != null;
			EnableBtnCompileAll(ConfigurationDocument.Current != null);
			// The setter only updates the title on change, so UpdateTitle is also called directly
			// to show the new document's name.
			IsEditedShown = ConfigurationDocument.Current != null && ConfigurationDocument.Current.Edited;
			UpdateTitle();
			// Paired with the unsubscribe in Configuration_BeforeCurrentConfigurationChanged, so
			// only the current document's changes mark the title.
			if (ConfigurationDocument.Current != null)
				ConfigurationDocument.Current.Changed += OnConfigurationChanged;
		}

		/// <summary>
		/// Produces the MainWindowText text, then " - " and the file name only (or the
		/// NewConfiguration text when the document has no path), then "*" if edited. For example,
		/// an edited Shop.cfg gives "&lt;MainWindowText&gt; - Shop.cfg*".
		/// </summary>
		private void UpdateTitle() {
			string title = Program.Language["MainWindowText"];
			if (ConfigurationDocument.Current != null) {
				title += " - ";
				if (!string.IsNullOrEmpty(ConfigurationDocument.Current.PathConfiguration))
					title += Path.GetFileName(ConfigurationDocument.Current.PathConfiguration);
				else
					title += Program.Language["NewConfiguration"];
				if (ConfigurationDocument.Current.Edited)
					title += "*";
			}
			Text = title;
		}

		private void OnConfigurationChanged(object sender, EventArgs e) {
			IsEditedShown = true;
		}

		/// <summary>
		/// Handles the BeforeCurrentConfigurationChanged event.
		/// </summary>
		private void Configuration_BeforeCurrentConfigurationChanged(object sender, EventArgs e) {
			if (ConfigurationDocument.Current != null)
				ConfigurationDocument.Current.Changed -= OnConfigurationChanged;
		}

		/// <summary>
		/// Closing is cancelled and the window is hidden instead, so the same instance can be shown
		/// again; the Visible change is persisted by InformationWindow_Changed.
		/// </summary>
		private void InformationWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			e.Cancel = true;
			m_InformationWindow.Visible = false;
			miInformationWindow.Checked = false;
		}

		public bool IsEditedShown
		{
		    get { return m_IsEditedShown; }
		    set
		    {
		        // The title is rebuilt only when the flag actually changes.
		        if (m_IsEditedShown != value) {
		            m_IsEditedShown = value;
		            UpdateTitle();
		        }
		    }
		}
	    private bool m_IsEditedShown;

	    private void MainFormForm_Load(object sender, EventArgs e) {
			// The information window is parented before its saved placement is restored.
			m_InformationWindow.SetParent(this);
			InitInformationWindowLocation();
			// Fills the find combo with the searches saved in settings.
			foreach (string str in Settings.Current.LastSearches)
				toolStripComboBoxFind.Items.Add(str);
			if (Settings.Current.CheckUpdatesAtStartup)
				UpdateWindow.CheckForUpdatesInBackground();
			EditorsManager.ActiveEditorChanged += EditorsManager_ActiveEditorChanged;
			// Warns the user when the settings file was found corrupted.
			if (Settings.CorruptedFile)
				AddMessage(InfoWindowForm.MessageType.Warning, null, Program.Language["CorruptedSettingsFile"]);
		}

		private void MainForm_Shown(object sender, EventArgs e) {
			// The checkbox state is saved whatever the answer, so ticking it stops the prompt even
			// when the user declines.
			if (Settings.Current.CheckForFileAssociations && !Program.IsAssociated()) {
				var checkbox = new CheckBox() { Content = Program.Language["DoNotShowAgain"] };
				if (MessageBoxEx.Show(Program.Language["NotAssociated"], Program.Language["AssociationCaption"], MessageBoxButton.YesNo, MessageBoxIcon.Question, checkbox, MessageBoxButtonUAC.Yes) == DialogResult.Yes) {
					if (Program.Associate())
						WindowManager.ShowInformationMessage(Program.Language["AssociationCompleted"],WindowManager.AdditionalInfoElementType.None);
					else
						WindowManager.ShowInformationMessage(Program.Language["AssociationFailed"], WindowManager.AdditionalInfoElementType.None);
				}
				Settings.Current.CheckForFileAssociations = !checkbox.IsChecked.Value;
			}

			// Runs after the association prompt; the recovery window opens only if the scan finds
			// anything.
			var recoveryData = ConfigurationRecoveryUtils.Scan(Settings.GetTempConfigurationsFolder(), Settings.MainFile, true);
			if(recoveryData.Any())
				ShowRecoveryWindow(recoveryData);
		}

		private void EditorsManager_ActiveEditorChanged(object sender, ActiveEditorChangedEventArgs e) {
			// A non-code editor gives null through the as casts, so both controls lose their
			// editor.
			IEditor editor = EditorsManager.ActiveEditor;
			functionSelectorControl.CodeEditor = editor as ICodeEditor;
			functionHistoryControl.CodeEditor = editor as ICodeEditor;
		}

		#endregion
	}
}
