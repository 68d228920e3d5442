/*
 * Empty search used where there is nothing to search or replace: it reports itself finished at
 * once, finds nothing and replaces nothing. Its callback-taking methods still send a result, and
 * RestoreSelection keeps the same area check as ComplexSearch. It never raises
 * DocumentSideReached.
 */
using System.Collections.Generic;
using Configurator.UI.Utils.FindReplace;
using Configurator.Utils;

namespace Configurator.UI.Utils.EditorDocuments
{
    internal class FakeSearchReplace : ISearchReplace
    {
        public FakeSearchReplace(SearchOptions options)
        {
            Options = options;
        }

        #region ISearch Members

        public ISelectableDocumentFragment FindNext()
        {
            return null;
        }

        public List<ISelectableDocumentFragment> FindAll(bool endSearch, ProgressCallback progressCallback = null)
        {
            var result = new List<ISelectableDocumentFragment>();
            // The callback still receives an empty result, so a caller waiting for completion gets
            // one.
            if ( progressCallback != null )
                progressCallback.SendResult(result);
            return result;
        }

        public bool IsOver
        {
            get { return true; ; }
        }

        public SearchOptions Options { get;
            private set;
        }

        public event System.EventHandler<DocumentSideReachedEventArgs> DocumentSideReached;

        public IEnumerable<ISelectableDocumentFragment> AlreadyFound
        {
            get
            {
                return new List<ISelectableDocumentFragment>();
            }
        }

        public int CalculateSearchLength()
        {
            return 0;
        }

        #endregion

        #region ISearchReplace Members

        public bool ReplaceCurrent(string replaceText)
        {
            return false;
        }

        public int ReplaceAll(string replaceText)
        {
            return 0;
        }

        public void PrepareReplaceAll(string replaceText, ProgressCallback progressCallback = null)
        {
            if ( progressCallback != null )
                progressCallback.SendResult(null);
        }

        public void RestoreSelection()
        {
            // Even with nothing to restore, calling this outside a selection area throws, matching
            // ComplexSearch.
            if ( Options.Area != SearchOptions.SearchArea.Selection )
                throw new System.InvalidOperationException( "'RestoreSelection' could only be called if replace area is 'SearchOptions.SearchArea.Selection'" );
        }

        #endregion
    }
}
