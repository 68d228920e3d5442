/*
 * Code-behind for a two-tab find/replace panel that turns the state of the selected tab into
 * SearchOptions and hands them to SearchManager. Each option property reads the Find-tab or
 * Replace-tab control depending on tbcFindReplace.SelectedItem, so the same getter returns a
 * different widget's value after the user switches tabs. Both search boxes share
 * Settings.Current.LastSearches as their drop-down list, and their text-changed handlers enable or
 * disable the action buttons. The button handlers run a search, report the outcome through
 * WindowManager, catch regex and range failures, and then rebind the drop-down lists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Configurator.UI.Utils;
using Configurator.UI.Utils.FindReplace;
using Configurator.Utils;
using Configurator.UI.Utils.EditorDocuments;

namespace Configurator.UI.Components
{
    /// <summary>
    /// Interaction logic for FindReplaceControl.xaml
    /// </summary>
    public partial class FindReplaceControl : UserControl
    {
        #region Public Methods

        /// <summary>
        /// Handlers are attached before the two update calls, and those calls run once here so the
        /// buttons start disabled when the boxes start empty.
        /// </summary>
        public FindReplaceControl()
        {
            InitializeComponent();

            // Привязка коллекций к словам
            tbFindStringFind.ItemsSource = Settings.Current.LastSearches;
            tbFindStringReplace.ItemsSource = Settings.Current.LastSearches;
            tbFindStringFind.InnerTextBoxTextChanged += tbFindStringFind_InnerTextBoxTextChanged;
            tbFindStringReplace.InnerTextBoxTextChanged += tbFindStringReplace_InnerTextBoxTextChanged;

            // Обновление интерфейса
            FindStringReplaceUpdate();
            FindStringFindUpdate();
        }

        void tbFindStringReplace_InnerTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            FindStringReplaceUpdate();
        }

        void tbFindStringFind_InnerTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            FindStringFindUpdate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The Find tab has a single action button, enabled exactly when its search text is
        /// non-empty: typing the first character enables it, and clearing the box disables it.
        /// </summary>
        private void FindStringFindUpdate()
        {
            btnFindNext.IsEnabled = tbFindStringFind.Text.Length > 0;
        }

        /// <summary>
        /// All three Replace-tab actions depend only on the search text, not on tbReplaceString, so
        /// an empty replacement still allows replacing.
        /// </summary>
        private void FindStringReplaceUpdate()
        {
            btnFindNextForReplace.IsEnabled = tbFindStringReplace.Text.Length > 0;
            btnReplace.IsEnabled = tbFindStringReplace.Text.Length > 0;
            btnReplaceAll.IsEnabled = tbFindStringReplace.Text.Length > 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Maps the active tab's area combo box to the enum by comparing its selected item against
        /// that tab's four items.
        /// </summary>
        public SearchOptions.SearchArea SearchArea
        {
            get
            {
                if (tbcFindReplace.SelectedItem == tabFind)
                {
                    if (cmbFindSearchArea.SelectedItem == cbiFindSearchAreaCurrent) return SearchOptions.SearchArea.Current;
                    if (cmbFindSearchArea.SelectedItem == cbiFindSearchAreaSelection) return SearchOptions.SearchArea.Selection;
                    if (cmbFindSearchArea.SelectedItem == cbiFindSearchAreaOpened) return SearchOptions.SearchArea.Opened;
                    if (cmbFindSearchArea.SelectedItem == cbiFindSearchAreaEntireConfiguration) return SearchOptions.SearchArea.EntireConfiguration;
                }
                else if (tbcFindReplace.SelectedItem == tabReplace)
                {
                    if (cmbReplaceSearchArea.SelectedItem == cbiReplaceSearchAreaCurrent) return SearchOptions.SearchArea.Current;
                    if (cmbReplaceSearchArea.SelectedItem == cbiReplaceSearchAreaSelection) return SearchOptions.SearchArea.Selection;
                    if (cmbReplaceSearchArea.SelectedItem == cbiReplaceSearchAreaOpened) return SearchOptions.SearchArea.Opened;
                    if (cmbReplaceSearchArea.SelectedItem == cbiReplaceSearchAreaEntireConfiguration) return SearchOptions.SearchArea.EntireConfiguration;
                }

                // Reached when neither tab is selected or the combo box holds none of the four
                // items; Current is the fallback.
                return SearchOptions.SearchArea.Current;
            }
            set
            {
                // Only the visible tab's combo box is changed; the other tab keeps its own area,
                // so setting Selection while Find is shown leaves the Replace tab untouched.
                if (tbcFindReplace.SelectedItem == tabFind)
                {
                    if (value == SearchOptions.SearchArea.Current) cmbFindSearchArea.SelectedItem = cbiFindSearchAreaCurrent;
                    if (value == SearchOptions.SearchArea.Selection) cmbFindSearchArea.SelectedItem = cbiFindSearchAreaSelection;
                    if (value == SearchOptions.SearchArea.Opened) cmbFindSearchArea.SelectedItem = cbiFindSearchAreaOpened;
                    if (value == SearchOptions.SearchArea.EntireConfiguration) cmbFindSearchArea.SelectedItem = cbiFindSearchAreaEntireConfiguration;
                }
                else if (tbcFindReplace.SelectedItem == tabReplace)
                {
                    if (value == SearchOptions.SearchArea.Current) cmbReplaceSearchArea.SelectedItem = cbiReplaceSearchAreaCurrent;
                    if (value == SearchOptions.SearchArea.Selection) cmbReplaceSearchArea.SelectedItem = cbiReplaceSearchAreaSelection;
                    if (value == SearchOptions.SearchArea.Opened) cmbReplaceSearchArea.SelectedItem = cbiReplaceSearchAreaOpened;
                    if (value == SearchOptions.SearchArea.EntireConfiguration) cmbReplaceSearchArea.SelectedItem = cbiReplaceSearchAreaEntireConfiguration;
                }
            }
        }

        public SearchOptions SelectedOptions
        {
            get
            {
                // Builds a fresh snapshot on each read, and every argument comes from the
                // currently selected tab.
                return new SearchOptions(
                    SearchMode,
                    SearchArea,
                    FindString,
                    MatchCase,
                    WholeWords,
                    Backward,
                    UseRegularExpressions);
            }
        }

        public string FindString
        {
            get
            {
                if (tbcFindReplace.SelectedItem == tabFind) return tbFindStringFind.Text;
                if (tbcFindReplace.SelectedItem == tabReplace) return tbFindStringReplace.Text;
                // With no tab selected there is no search box to read, so an empty string is
                // returned.
                return String.Empty;
            }
            set
            {
                // The text is selected after it is set, so the user's next keystroke replaces it.
                if (tbcFindReplace.SelectedItem == tabFind)
                {
                    tbFindStringFind.Text = value;
                    tbFindStringFind.SelectAll();
                }
                else if (tbcFindReplace.SelectedItem == tabReplace)
                {
                    tbFindStringReplace.Text = value;
                    tbFindStringReplace.SelectAll();
                }
            }
        }

        public string ReplaceString
        {
            get
            {
                // Outside the Replace tab the replacement is always empty, even if tbReplaceString
                // holds text.
                if (tbcFindReplace.SelectedItem == tabReplace) return tbReplaceString.Text;
                return String.Empty;
            }
        }

        /// <summary>
        /// Like the other flags, this reads IsChecked.Value, so it relies on the check box holding
        /// true or false rather than null.
        /// </summary>
        private bool MatchCase
        {
            get
            {
                if (tbcFindReplace.SelectedItem == tabFind) return cbFindMatchCase.IsChecked.Value;
                if (tbcFindReplace.SelectedItem == tabReplace) return cbReplaceMatchCase.IsChecked.Value;
                return false;
            }
        }

        private bool WholeWords
        {
            get
            {
                if (tbcFindReplace.SelectedItem == tabFind) return cbFindWholeWords.IsChecked.Value;
                if (tbcFindReplace.SelectedItem == tabReplace) return cbReplaceWholeWords.IsChecked.Value;
                return false;
            }
        }

        private bool Backward
        {
            get
            {
                if (tbcFindReplace.SelectedItem == tabFind) return cbFindBackward.IsChecked.Value;
                if (tbcFindReplace.SelectedItem == tabReplace) return cbReplaceBackward.IsChecked.Value;
                return false;
            }
        }

        private bool UseRegularExpressions
        {
            get
            {
                if (tbcFindReplace.SelectedItem == tabFind) return cbFindRegularExpressions.IsChecked.Value;
                if (tbcFindReplace.SelectedItem == tabReplace) return cbReplaceRegularExpressions.IsChecked.Value;
                return false;
            }
        }

        public SearchMode SearchMode
        {
            get
            {
                // Any selection other than the Replace tab, including none, counts as Find.
                if (tbcFindReplace.SelectedItem == tabReplace) return SearchMode.Replace;
                return SearchMode.Find;
            }
            set
            {
                // Values other than Find and Replace leave the selected tab unchanged.
                if (value == SearchMode.Find) tbcFindReplace.SelectedItem = tabFind;
                if (value == SearchMode.Replace) tbcFindReplace.SelectedItem = tabReplace;
                tbFindStringReplace.Focus();
            }
        }

        #endregion

        public void GiveFocusToFindStringTextBox()
        {
            GiveFocusToFindStringTextBox(false);
        }

        /// <summary>
        /// UpdateLayout forces a layout pass first, so a tab that was just selected has its text
        /// box arranged before Focus is called.
        /// </summary>
        public void GiveFocusToFindStringTextBox(bool selectText)
        {
            UpdateLayout();
            if (tbcFindReplace.SelectedItem == tabFind)
            {
                tbFindStringFind.Focus();
                if (selectText) tbFindStringFind.SelectAll();
            }
            else if (tbcFindReplace.SelectedItem == tabReplace)
            {
                tbFindStringReplace.Focus();
                if (selectText) tbFindStringReplace.SelectAll();
            }
        }

        /// <summary>
        /// Runs one step of the search with the current options; a false result means nothing
        /// further was found.
        /// </summary>
        private void btnFindNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!SearchManager.FindNext(SelectedOptions))
                {
                    // If the current session has already produced results, the end-of-search
                    // message is used, otherwise the not-found one; FindString is substituted into
                    // the chosen text as its first argument.
                    WindowManager.ShowInformationMessage(
                        String.Format(SearchManager.CurrentSessionResultsCount() > 0 ? Program.Language["MsgEndFind"] : Program.Language["MsgNotFound"],
                        FindString),
                        WindowManager.AdditionalInfoElementType.None);

                    // Возвращаем фокус элементу, из которого был вызван поиск
                    UIElement source = e.Source as UIElement;
                    if (source != null) source.Focus();
                }

                // Rebinding runs after every completed search, whether or not a match was found,
                // but is skipped when an exception is caught.
                UpdateSources();
            }
            catch (RegularExpressionException ex)
            {
                // An invalid regular expression is logged as a warning, while the
                // ArgumentOutOfRangeException below is logged as an error with a different
                // message.
                Log.LogError(Log.Level.Warn, "Incorrect search parameters", ex);
                WindowManager.ShowErrorMessage(Program.Language["MsgInvalidRegularExpression"], WindowManager.AdditionalInfoElementType.Log);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Log.LogError(Log.Level.Error, "Searchable text length is inconsistent", ex);
                WindowManager.ShowErrorMessage(Program.Language["MsgInternalSearchError"], WindowManager.AdditionalInfoElementType.Log);
            }
        }

        /// <summary>
        /// Re-reads Settings.Current.LastSearches into both drop-down lists while keeping each
        /// box's selected text.
        /// </summary>
        private void UpdateSources()
        {
            // Сохраняем SelectedText
            string selectedTextFind = tbFindStringFind.SelectedText;
            string selectedTextReplace = tbFindStringReplace.SelectedText;

            // Сбрасываем коллекции
            tbFindStringFind.ItemsSource = null;
            tbFindStringReplace.ItemsSource = null;

            // Привязка коллекций к словам
            tbFindStringFind.ItemsSource = Settings.Current.LastSearches;
            tbFindStringReplace.ItemsSource = Settings.Current.LastSearches;

            // Возвращаем SelectedText
            tbFindStringFind.SelectedText = selectedTextFind;
            tbFindStringReplace.SelectedText = selectedTextReplace;
        }

        private void btnReplace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike FindNext, focus is not returned to the source here, and only regex errors
                // are caught; other exceptions propagate to the caller.
                if (!SearchManager.Replace(SelectedOptions, ReplaceString))
                {
                    WindowManager.ShowInformationMessage(
                        String.Format(SearchManager.CurrentSessionResultsCount() > 0 ? Program.Language["MsgEndReplace"] : Program.Language["MsgNotFound"],
                        FindString),
                        WindowManager.AdditionalInfoElementType.None);
                }

                UpdateSources();
            }
            catch (RegularExpressionException ex)
            {
                Log.LogError(Log.Level.Warn, "Incorrect search parameters", ex);
                WindowManager.ShowErrorMessage(Program.Language["MsgInvalidRegularExpression"], WindowManager.AdditionalInfoElementType.Log);
            }
        }

        private void btnReplaceAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The count is passed to the message as the second argument after FindString, so 3
                // replacements appear as "3".
                int count = SearchManager.ReplaceAll(SelectedOptions, ReplaceString);
                // A negative count suppresses the message entirely; zero still shows one, which
                // becomes the not-found text when the session has no results.
                if (count >= 0)
                {
                    WindowManager.ShowInformationMessage(
                        String.Format(SearchManager.CurrentSessionResultsCount() > 0 ? Program.Language["MsgEndReplaceAll"] : Program.Language["MsgNotFound"],
                            FindString, count.ToString()),
                        WindowManager.AdditionalInfoElementType.None);
                }

                UpdateSources();
            }
            catch (RegularExpressionException ex)
            {
                Log.LogError(Log.Level.Warn, "Incorrect search parameters", ex);
                WindowManager.ShowErrorMessage(Program.Language["MsgInvalidRegularExpression"], WindowManager.AdditionalInfoElementType.Log);
            }
        }
    }
}
