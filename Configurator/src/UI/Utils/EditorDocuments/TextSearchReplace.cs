/*
 * Runs find-and-replace over editor text on top of TextSearch, and does the actual edits through
 * delegates that the editor supplies. Single replacements go through ReplaceCurrent and bulk ones
 * through PrepareReplaceAll or ReplaceAll, each under the base class's _syncObject lock. Every
 * replacement changes the text length, so _indexDelta keeps the net change and adds it to later
 * search indexes. _replaced stops ReplaceCurrent from replacing one fragment twice.
 */
using System.Collections.Generic;
using System.Linq;

using System;
using Configurator.Utils;

namespace Configurator.UI.Utils.EditorDocuments {
    class TextSearchReplace : TextSearch, ISearchReplace {
        private readonly Func<ISelectableDocumentFragment, string, string> _replaceFragment;
        private readonly Func<IEnumerable<ISelectableDocumentFragment>, string, IEnumerable<int>> _replaceFragments;
        private readonly Action<IEnumerable<ISelectableDocumentFragment>, string, ProgressCallback> _prepareReplaceFragments;
        /// <summary>
        /// Fragments already replaced through ReplaceCurrent. Replace refuses them, and
        /// GetReplaceCandidates drops them from the wrapped-around part of its list.
        /// </summary>
        private readonly HashSet<ISelectableDocumentFragment> _replaced;
        /// <summary>
        /// Net length change from the replacements so far. It shifts later search indexes and the
        /// selection length in RestoreSelection.
        /// </summary>
        private int _indexDelta;

        public TextSearchReplace(SearchOptions options, Func<string> getText, Func<int, string, ISelectableDocumentFragment> getTextContent,
                                 Func<ISelectableDocumentFragment, string, string> replaceFragment,
                                 Func<IEnumerable<ISelectableDocumentFragment>, string, IEnumerable<int>> replaceFragments,
                                 Action<IEnumerable<ISelectableDocumentFragment>, string, ProgressCallback> prepareReplaceFragments,
                                 int startIndex, int count)
            : base(options, getText, getTextContent, startIndex, count) {
            _replaceFragment = replaceFragment;
            _replaceFragments = replaceFragments;
            _prepareReplaceFragments = prepareReplaceFragments;
            _replaced = new HashSet<ISelectableDocumentFragment>();
            _indexDelta = 0;
        }
        public TextSearchReplace(SearchOptions options, Func<string> getText, Func<int, string, ISelectableDocumentFragment> getTextContent,
                                 Func<ISelectableDocumentFragment, string, string> replaceFragment,
                                 Func<IEnumerable<ISelectableDocumentFragment>, string, IEnumerable<int>> replaceFragments,
                                 Action<IEnumerable<ISelectableDocumentFragment>, string, ProgressCallback> prepareReplaceFragments,
                                 int startIndex = 0)
            : this(options, getText, getTextContent, replaceFragment, replaceFragments, prepareReplaceFragments, startIndex, -1) { }

        /// <summary>
        /// Returns true only when the fragment is still valid, has not been replaced before and the
        /// delegate returns non-null. The returned string is taken as the removed text, and its
        /// length sets the shift.
        /// </summary>
        private bool Replace(ISelectableDocumentFragment fragment, string replaceText) {
            if (!fragment.IsValid())
                return false;

            if (_replaced.Contains(fragment)) {
                return false;
            }
            string replaced = _replaceFragment(fragment, replaceText);
            if (replaced != null) {
                // A backward search moves toward the start, and positions there are not shifted by
                // an edit made after them, so the delta is only kept when searching forward.
                if (Options.Backward == false) {
                    // Example: replacing the 3-character "cat" with the 5-character "tiger" adds
                    // 2, so a result later reported at index 10 is looked up at 12.
                    _indexDelta += (replaceText.Length - replaced.Length);
                }
                _replaced.Add(fragment);
                return true;
            } else {
                return false;
            }
        }

        protected override ISelectableDocumentFragment GetDocumentFragmentFromSearchResult(int index, string value) {
            // Applies the accumulated shift before the base turns the index into a fragment, so
            // matches after edited spots still land on the right characters.
            return base.GetDocumentFragmentFromSearchResult(index + _indexDelta, value);
        }

        /// <summary>
        /// Orders candidates from the current search position onward and wraps around to the
        /// earlier results, then keeps only the fragments that are still valid.
        /// </summary>
        private IEnumerable<ISelectableDocumentFragment> GetReplaceCandidates(bool endSearch) {
            int resultsSeen = AlreadyFound.Count() - 1;
            var findResult = FindAll(endSearch);
            if (resultsSeen > 0) {
                // Example: with 4 entries in AlreadyFound, resultsSeen is 3, so results
                // [a,b,c,d,e] become [c,d,e] plus whichever of a and b were not replaced yet. With
                // 2 entries the order stays the same.
                findResult = findResult.Skip(resultsSeen - 1).Concat(findResult.Take(resultsSeen - 1).Where(f => !_replaced.Contains(f))).ToList();
            }
            return findResult.Where(f => f.IsValid());
        }

        public bool ReplaceCurrent(string replaceText) {
            lock(_syncObject) {
                if (CurrentSearchResult == null) {
                    return false;
                }
                return Replace(CurrentSearchResult, replaceText);
            }
        }
        public int ReplaceAll(string replaceText) {
            lock(_syncObject) {
                var replaced = _replaceFragments(GetReplaceCandidates(true), replaceText).ToArray();
                // The bulk delegate returns the removed length for each replaced fragment.
                // Example: three 5-character matches replaced by a 2-character text give 3*2 - 15
                // = -9.
                _indexDelta += replaced.Length * replaceText.Length - replaced.Sum();
                return replaced.Length;
            }
        }

        /// <summary>
        /// Finds all occurences and prepare for replacing them
        /// </summary>
        public void PrepareReplaceAll(string replaceText, ProgressCallback progressCallback = null) {
            lock (_syncObject) {
                if (progressCallback == null) {
                    _prepareReplaceFragments(GetReplaceCandidates(false), replaceText, null);
                } else {
                    try {
                        const double searchPart = 0.3;
                        FindAll(false, new ProgressCallbackMethod(state => progressCallback.SendProgress(state.ProgressValue * searchPart)));
                        // The search gets the first 30% of the progress range and the preparation
                        // gets the rest. Example: preparation progress 0.5 is reported as 0.7*0.5
                        // + 0.3 = 0.65.
                        ProgressCallback callback = new ProgressCallbackMethod(state => progressCallback.SendProgress((1 - searchPart) * state.ProgressValue + searchPart));
                        _prepareReplaceFragments(GetReplaceCandidates(false), replaceText, callback);
                        progressCallback.SendResult(null);
                    } catch (Exception e) {
                        progressCallback.SendError(e);
                    }
                }
            }
        }

        public void RestoreSelection() {
            if (Options.Area == SearchOptions.SearchArea.Selection) {
                // Reselects the area from _startIndex with its length corrected by the delta.
                // Example: a 100-character selection after a net change of -9 becomes 91
                // characters.
                _getTextContent(_startIndex, _getText().Substring(_startIndex, _count + _indexDelta)).Select();
            } else {
                throw new InvalidOperationException("'RestoreSelection' could only be called if replace area is 'SearchOptions.SearchArea.Selection'");
            }
        }
    }
}
