/*
 * Runs find, find-previous, replace and replace-all across the editor's searchable documents,
 * keeping a single search session in static fields. The public entry points ask NeedNewSearch
 * whether the session is still usable and, if not, rebuild it with BeginSearch, which composes
 * per-document searches through GetSearch. An action method then asks the session for the next
 * result and selects it. Configuration-change events mark the session stale, except while a search
 * action is running. The class also hosts the modeless find/replace window, which is centered over
 * the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Interop;
using Configurator.Configuration;
using Configurator.UI.Components;
using Configurator.UI.Forms;
using Configurator.UI.Utils.EditorDocuments;
using Configurator.Utils;

namespace Configurator.UI.Utils.FindReplace
{
	static class SearchManager
	{
		/// <summary>
		/// Session state. FindNext(SearchOptions), Replace and ReplaceAll reuse the composed search
		/// and its last returned fragment for as long as NeedNewSearch returns false.
		/// </summary>
		private static ISearch _currentSearch;
		private static ISelectableDocumentFragment _lastSearchResult;

		private static ConfigurationDocument _configuration;
		/// <summary>
		/// Set to true for the duration of each search action, so that document changes caused by
		/// selecting or replacing results don't set _configurationChanged and throw the session
		/// away.
		/// </summary>
		private static bool _isInSearchAction;
		private static bool _configurationChanged;
		private static readonly EventHandler _configurationChangedHandler;

		/// <summary>
		/// Selection captured when a Selection-area session starts; EndSearch selects it again when
		/// the search itself cannot restore the selection.
		/// </summary>
		private static ISelectableDocumentFragment _beforeSearchSelectedContent;
		/// <summary>
		/// True after a replace, so the next replace first moves to a fresh result instead of
		/// replacing the same fragment twice; FindNextAction clears it.
		/// </summary>
		private static bool _isLastSearchResultReplaced;
		private static bool _isSearchInterrupted;

		private static FindReplaceControl findReplaceControl;
		private static FindWindow findReplaceContentForm;

		/// <summary>
		/// Configuration swaps and language changes both run OnCurrentConfigurationChanged. The
		/// Changed handler is kept in a field so that the same delegate instance can later be
		/// unsubscribed.
		/// </summary>
		static SearchManager()
		{
			_configurationChangedHandler = (s, e) => OnConfigurationChanged();
			ConfigurationDocument.CurrentConfigurationChanged += (s, e) => OnCurrentConfigurationChanged();
			OnCurrentConfigurationChanged();

			Program.LanguageChanged += (s, e) => OnCurrentConfigurationChanged();
		}

		/// <summary>
		/// Moves the Changed subscription from the previous configuration to the current one
		/// (either may be null), then marks the session stale.
		/// </summary>
		private static void OnCurrentConfigurationChanged()
		{
			if (_configuration != null)
				_configuration.Changed -= _configurationChangedHandler;
			_configuration = ConfigurationDocument.Current;
			if (_configuration != null)
				_configuration.Changed += _configurationChangedHandler;
			OnConfigurationChanged();
		}
		private static void OnConfigurationChanged()
		{
			if (!_isInSearchAction)
				_configurationChanged = true;
		}

		private static IEnumerable<ISearchableEditorDocument> GetDocuments()
		{
			return EditorDocumentsManager.AllDocuments.Where(d => d is ISearchableEditorDocument).Cast<ISearchableEditorDocument>();
		}

		private static ISelectableDocumentFragment GetSelectedContent()
		{
			var activeDocument = GetDocuments().FirstOrDefault(d => d.IsActive());
			return activeDocument == null ? null : activeDocument.SelectedContent;
		}

		/// <summary>
		/// Current area searches in two passes: from the selection onward, then wrapping around to
		/// before it. The selection belongs to the pass that starts at the cursor side. For
		/// example, a forward search gets AfterSelection first and BeforeSelection|Selection
		/// second.
		/// </summary>
		private static ISearch GetSearchFromDocument(ISearchableEditorDocument document, SearchOptions options)
		{
			if (options.Area == SearchOptions.SearchArea.Selection)
				return document.BeginSearch(options, DocumentArea.Selection);
			if (options.Area == SearchOptions.SearchArea.Current)
			{
				var firstArea = DocumentArea.AfterSelection;
				var secondArea = DocumentArea.BeforeSelection;
				if (options.Backward)
					firstArea |= DocumentArea.Selection;
				else
					secondArea |= DocumentArea.Selection;
				return new ComplexSearch(options, document.BeginSearch(options, firstArea), document.BeginSearch(options, secondArea));
			}
			
			return document.BeginSearch(options, DocumentArea.All);
		}
		/// <summary>
		/// Orders the documents in groups: the active document of the current window, the other
		/// documents of that window, opened documents of other windows, then closed module
		/// documents that have nodes or are one of the global module kinds. Selection area keeps
		/// only the first group, Current the first two, Opened the first three. Backward reverses
		/// the order of the groups, but not the order of documents within a group. No adapters
		/// gives FakeSearchReplace, one is returned as is, and more are wrapped in ComplexSearch.
		/// </summary>
		public static ISearch GetSearch(SearchOptions options)
		{
			var allDocuments = GetDocuments().ToList();
			var currentWindowDocuments = EditorDocumentsManager.GetCurrentWindowDocuments().Where(d => d is ISearchableEditorDocument).Cast<ISearchableEditorDocument>().ToList();
			// Falls back to the window's first document when none is active. The result is null
			// when the window has no searchable documents.
			var activeDocument = currentWindowDocuments.FirstOrDefault(d => d.IsActive()) ?? currentWindowDocuments.FirstOrDefault();
			currentWindowDocuments.Remove(activeDocument);
			// The active document was already removed from currentWindowDocuments, so Except
			// leaves it in place and it has to be removed separately on the next line.
			var otherWindowsDocuments = allDocuments.Except(currentWindowDocuments).ToList();
			otherWindowsDocuments.Remove(activeDocument);
			var otherWindowOpenDocuments = otherWindowsDocuments.Where(d => d.IsOpened()).ToList();
			var otherWindowClosedDocuments = otherWindowsDocuments.Except(otherWindowOpenDocuments).ToList();
			var searchLists = new List<List<ISearchableEditorDocument>>();
			if (activeDocument != null)
				searchLists.Add(new List<ISearchableEditorDocument> { activeDocument });
			if (options.Area != SearchOptions.SearchArea.Selection)
			{
				searchLists.Add(currentWindowDocuments);
				if (options.Area != SearchOptions.SearchArea.Current)
				{
					searchLists.Add(otherWindowOpenDocuments);
					if (options.Area != SearchOptions.SearchArea.Opened)
					{
						var marksEnabledDocuments = otherWindowClosedDocuments.Where(d => d is ModuleDocument && (((ModuleDocument)d).Module.Nodes.Count > 0 || ((ModuleDocument)d).Module is GlobalModule || ((ModuleDocument)d).Module is SecondaryGlobalModule || ((ModuleDocument)d).Module is GlobalMenuModule)).ToList();
						searchLists.Add(marksEnabledDocuments);
					}
				}
			}
			if (options.Backward)
				searchLists.Reverse();

			var searchAdapters = searchLists.SelectMany(list => list).Select(document => GetSearchFromDocument(document, options)).ToList();
			if (searchAdapters.Count == 0)
				return new FakeSearchReplace(options);
			return searchAdapters.Count == 1 ? searchAdapters.First() : new ComplexSearch(options, searchAdapters);
		}
		private static void BeginSearch(SearchOptions options)
		{
			_currentSearch = GetSearch(options);
			_lastSearchResult = null;

			_configurationChanged = false;
			_isSearchInterrupted = false;

			_beforeSearchSelectedContent = options.Area == SearchOptions.SearchArea.Selection ? GetSelectedContent() : null;
		}
		/// <summary>
		/// A new session is needed when there is none, when the options differ by !=, after
		/// EndSearch, when the user has moved the selection off the last result, or when the
		/// configuration changed outside a search action.
		/// </summary>
		private static bool NeedNewSearch(SearchOptions options)
		{
			if (_currentSearch == null)
				return true;
			if (_currentSearch.Options != options)
				return true;
			if (_isSearchInterrupted)
				return true;
			if (_lastSearchResult != null && !_lastSearchResult.IsSelected())
				return true;
			if (_configurationChanged)
				return true;

			return false;
		}
		/// <summary>
		/// Runs when results run out and after ReplaceAll. Setting _isSearchInterrupted makes the
		/// next call start a fresh session.
		/// </summary>
		private static void EndSearch()
		{
			if (_currentSearch.Options.Area == SearchOptions.SearchArea.Selection)
			{
				var searchReplace = _currentSearch as ISearchReplace;
				if (searchReplace != null)
					searchReplace.RestoreSelection();
				else if (_beforeSearchSelectedContent != null && _beforeSearchSelectedContent.IsValid())
					_beforeSearchSelectedContent.Select();
			}
			_beforeSearchSelectedContent = null;
			_isSearchInterrupted = true;
		}
		/// <summary>
		/// On a hit, the result is selected and the find window, if one was ever created, is
		/// activated again so that focus returns to its text box.
		/// </summary>
		private static void GoToNewSearchResult()
		{
			_lastSearchResult = _currentSearch.FindNext();
			if (_lastSearchResult != null)
			{
				_lastSearchResult.Select();
				if (findReplaceContentForm != null)
					ActivateWindow();
			}
			else
			{
				EndSearch();
			}
		}
		/// <summary>
		/// The side-reached handler is attached only for this one step, so the status text, which
		/// is cleared first, reports start or end only for this step.
		/// </summary>
		private static bool FindNextAction()
		{
			MainForm.Current.SetSearchStatusText(null);
			_currentSearch.DocumentSideReached += SearchProvider_DocumentSideReached;
			_isInSearchAction = true;
			GoToNewSearchResult();
			_isInSearchAction = false;
			_currentSearch.DocumentSideReached -= SearchProvider_DocumentSideReached;
			_isLastSearchResultReplaced = false;
			return _lastSearchResult != null;
		}
		private static void SearchProvider_DocumentSideReached(object sender, DocumentSideReachedEventArgs e)
		{
			MainForm.Current.SetSearchStatusText(e.DocumentSide == DocumendSide.Start ? Program.Language["MsgSearchStartDocumentReached"] : Program.Language["MsgSearchEndDocumentReached"]);
		}
		/// <summary>
		/// Throws when the session cannot replace. When no result is current, or the current one
		/// has already been replaced, it moves to the next result before replacing it and
		/// reselecting it.
		/// </summary>
		private static bool ReplaceAction(string replaceString)
		{
			if (!(_currentSearch is ISearchReplace))
				throw new InvalidOperationException("Current search does not support replace operation");

			_currentSearch.DocumentSideReached += SearchProvider_DocumentSideReached;
			_isInSearchAction = true;

			if (_lastSearchResult == null || _isLastSearchResultReplaced)
				GoToNewSearchResult();
			bool result = ((ISearchReplace) _currentSearch).ReplaceCurrent(replaceString);
			if (result)
				_lastSearchResult.Select();
			_isLastSearchResultReplaced = true;

			_isInSearchAction = false;
			_currentSearch.DocumentSideReached -= SearchProvider_DocumentSideReached;

			return result;
		}
		private static void PrepareToReplaceAll(string replaceString, ProgressCallback progressCallback)
		{
			((ISearchReplace)_currentSearch).PrepareReplaceAll(replaceString, progressCallback);
		}
		/// <summary>
		/// PrepareReplaceAll runs on a background thread while a modal progress dialog, owned by
		/// the main form, is shown. Callbacks are marshalled to the dialog's dispatcher, and any
		/// state other than InProcess closes the dialog, which lets ShowDialog return. Cancel sets
		/// the flag and calls Abort on the thread, and the method then returns -1. Otherwise
		/// ReplaceAll runs on this thread and its count is returned. EndSearch runs in both cases.
		/// </summary>
		private static int ReplaceAllAction(string replaceString)
		{
			if (!(_currentSearch is ISearchReplace))
				throw new InvalidOperationException("Current search does not support replace all operation");
			_isInSearchAction = true;

			var progress = new OperationProgressForm(Program.Language["ReplaceProgressTitle"], Program.Language["MsgReplacing"]);
			var progressHwnd = new WindowInteropHelper(progress);
			progressHwnd.Owner = MainForm.Current.Handle;
			var progressBarThread = new System.Threading.Thread(o => PrepareToReplaceAll(replaceString,
					new ProgressCallbackMethod(state => progress.Dispatcher.Invoke(new Action(() =>
						{
							if (state.StateType == OperationProgressState.State.InProcess)
								progress.SetProgress(state.ProgressValue);
							else
								progress.Close();
						})))));
			bool cancel = false;
			progress.CancelButtonVisible = true;
			progress.CancelButtonPressed += (s, e) =>
			{
				cancel = true;
				progressBarThread.Abort();
			};
			progressBarThread.Start();
			progress.ShowDialog();

			int result = cancel ? -1 : ((ISearchReplace)_currentSearch).ReplaceAll(replaceString);

			EndSearch();

			_isInSearchAction = false;

			return result;
		}

		/// <summary>
		/// Always starts a new Current-area session and adds the string to the main form's search
		/// history. FindPrevious differs only in the fifth boolean argument.
		/// </summary>
		public static bool FindNext(string findString)
		{
			MainForm.Current.AddSearch(findString);
			BeginSearch(new SearchOptions(SearchMode.Find, SearchOptions.SearchArea.Current, findString, false, false, false, false));
			return FindNextAction();
		}
		public static bool FindPrevious(string findString)
		{
			MainForm.Current.AddSearch(findString);
			BeginSearch(new SearchOptions(SearchMode.Find, SearchOptions.SearchArea.Current, findString, false, false, true, false));
			return FindNextAction();
		}

		/// <summary>
		/// Continues the existing session when NeedNewSearch allows it, so repeated calls step
		/// through the results.
		/// </summary>
		public static bool FindNext(SearchOptions options)
		{
			MainForm.Current.AddSearch(options.FindString);

			if (NeedNewSearch(options))
				BeginSearch(options);

			return FindNextAction();
		}
		public static bool Replace(SearchOptions options, string replaceString)
		{
			if (NeedNewSearch(options))
				BeginSearch(options);
			return ReplaceAction(replaceString);
		}
		public static int ReplaceAll(SearchOptions options, string replaceString)
		{
			if (NeedNewSearch(options))
				BeginSearch(options);
			return ReplaceAllAction(replaceString);
		}

		/// <summary>
		/// Counts results found so far in the current session; it reads _currentSearch, so a
		/// session must have begun.
		/// </summary>
		public static int CurrentSessionResultsCount()
		{
			return _currentSearch.AlreadyFound.Count();
		}

		private static void ActivateWindow()
		{
			findReplaceContentForm.Activate();
			findReplaceControl.GiveFocusToFindStringTextBox(true);
		}
		/// <summary>
		/// Clears the status text and hands focus back to the main form.
		/// </summary>
		private static void findReplaceContentForm_FormClosed(object sender, EventArgs e)
		{
			MainForm.Current.SetSearchStatusText(null);
			MainForm.Current.Activate();
		}
		/// <summary>
		/// A window that is already loaded is only activated, and the arguments are ignored.
		/// Otherwise a new window is made with the main form as its owner, keyboard interop is
		/// enabled for this WPF window inside the WinForms host, and Escape closes it. Centering
		/// example: main Left 100, Width 800, and window Width 400 give 100 + 400 - 200 = 300.
		/// </summary>
		public static void ShowFindReplaceWindow(string searchString = "", SearchMode searchMode = SearchMode.Find, SearchOptions.SearchArea searchArea = SearchOptions.SearchArea.Current)
		{
			if (findReplaceContentForm != null && findReplaceContentForm.IsLoaded)
			{
				ActivateWindow();
				return;
			}
			findReplaceContentForm = new FindWindow();
			findReplaceControl = new FindReplaceControl();
			SetSearchOptins(searchString, searchMode, searchArea);
			findReplaceContentForm.Content = findReplaceControl;
			var findFormHelper = new WindowInteropHelper(findReplaceContentForm);
			findFormHelper.Owner = MainForm.Current.Handle;
			ElementHost.EnableModelessKeyboardInterop(findReplaceContentForm);
			findReplaceContentForm.Closed += findReplaceContentForm_FormClosed;
			findReplaceContentForm.PreviewKeyDown += (o, e) =>
			{
				if (e.Key == Key.Escape)
					findReplaceContentForm.Close();
			};
			findReplaceContentForm.Left = MainForm.Current.Left + MainForm.Current.Width / 2 - findReplaceContentForm.Width / 2;
			findReplaceContentForm.Top = MainForm.Current.Top + MainForm.Current.Height / 2 - findReplaceContentForm.Height / 2;
			findReplaceContentForm.Show();
			ActivateWindow();
		}

		private static void SetSearchOptins(string searchString, SearchMode searchMode, SearchOptions.SearchArea searchArea)
		{
			findReplaceControl.SearchMode = searchMode;
			findReplaceControl.SearchArea = searchArea;
			findReplaceControl.FindString = searchString;
			findReplaceControl.GiveFocusToFindStringTextBox(true);
		}
	}
}
