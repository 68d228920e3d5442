/*
 * Chains several searches into one, running them in turn and exposing the combined result through
 * the same search-and-replace interface. FakeSearchReplace placeholders are dropped, Replace mode
 * keeps only components that can replace, and backward searches reverse the component order. A
 * single index points at the component being searched. FindNext moves that index forward as each
 * component runs dry, while FindAll and PrepareReplaceAll visit every component and report
 * progress weighted by each one's search length. Most public members run under one lock object.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Configurator.UI.Utils.FindReplace;
using System;
using Configurator.Utils;

namespace Configurator.UI.Utils.EditorDocuments
{
    internal sealed class ComplexSearch : ISearchReplace
    {
        public ComplexSearch( SearchOptions options, IEnumerable<ISearch> components )
        {
            if ( components == null )
                throw new ArgumentNullException( "components" );
            // Placeholders are removed so they never count as a component that could hold results
            // or take replacements.
            components = components.Where( s => !( s is FakeSearchReplace ) );
            if ( options.SearchMode == SearchMode.Replace )
                components = components.Where( c => c is ISearchReplace );
            if ( options.Backward )
                components = components.Reverse();
            // ToList fixes the filtered and ordered sequence once, so the lazy query is not
            // evaluated again later.
            _components = components.ToList();
            Options = options;
            _index = 0;
        }

        public ComplexSearch(SearchOptions options, params ISearch[] components)
		    : this( options, components.AsEnumerable() )
        {}

        /// <summary>
        /// Null once the index has run past the last component or been set to -1 by FindAll, which
        /// is exactly what IsOver tests.
        /// </summary>
        protected ISearch CurrentSearch
        {
            get
            {
                if ( _index < 0 || _index >= _components.Count )
                    return null;
                return _components[_index];
            }
        }

        #region ISearch Members

        public ISelectableDocumentFragment FindNext()
        {
            lock ( _syncObject )
            {
                ISelectableDocumentFragment res = null;
                bool sideReached = false;
                // Walk the components until one yields a fragment. An exhausted component makes
                // the index advance, and moving on to another existing component marks that a
                // document boundary was crossed.
                while ( !IsOver && res == null )
                {
                    res = CurrentSearch.FindNext();
                    if ( res == null )
                    {
                        _index++;
                        if ( CurrentSearch != null )
                            sideReached = true;
                    }
                }
                // The event fires after the search has moved into a later component, reporting
                // Start for backward and End for forward searches. It is not fired when the last
                // component runs out.
                if ( sideReached )
                    OnDocumentSideReached( Options.Backward ? DocumendSide.Start : DocumendSide.End );
                return res;
            }
        }

        public List<ISelectableDocumentFragment> FindAll( bool endSearch,
                                                          ProgressCallback progressCallback = null )
        {
            lock ( _syncObject )
            {
                if ( progressCallback == null )
                {
                    // With endSearch the index becomes -1, so IsOver turns true and later FindNext
                    // calls return nothing.
                    if ( endSearch )
                        _index = -1;
                    return _components.SelectMany( s => s.FindAll( endSearch ) ).ToList();
                }
                try
                {
                    // Each component's share of the progress is its search length divided by the
                    // total. Lengths 30 and 10 give weights 0.75 and 0.25, so the second component
                    // at half done reports 0.75 + 0.5 × 0.25 = 0.875. If the total is zero, the
                    // weights are left unscaled.
                    List<double> weights = _components.Select( c => ( double )c.CalculateSearchLength() ).ToList();
                    double length = weights.Sum();
                    if ( length > 0 )
                        weights = weights.Select( w => w / length ).ToList();
                    double progress = 0;
                    int componentIndex = 0;
                    // The lambda reads componentIndex when it is invoked, so it scales by the
                    // weight of whichever component the loop below is currently running.
                    var componentCallback = new ProgressCallbackMethod(
                        s => progressCallback.SendProgress( s.ProgressValue * weights[ componentIndex ] + progress ) );
                    List<ISelectableDocumentFragment> result = new List<ISelectableDocumentFragment>();
                    for ( componentIndex = 0; componentIndex < _components.Count; componentIndex++ )
                    {
                        result.AddRange( _components[ componentIndex ].FindAll( endSearch, componentCallback ) );
                        progress += weights[ componentIndex ];
                    }
                    if ( endSearch )
                        _index = -1;
                    progressCallback.SendResult( result );
                    return result;
                }
                catch ( Exception exc )
                {
                    // Errors are handed to the callback instead of propagating, and the caller
                    // gets null instead of a list.
                    progressCallback.SendError( exc );
                    return null;
                }
            }
        }

        private void OnDocumentSideReached( DocumendSide documentSide )
        {
            if ( DocumentSideReached != null )
                DocumentSideReached( this, new DocumentSideReachedEventArgs( documentSide ) );
        }

        public bool IsOver
        {
            get
            {
                lock ( _syncObject )
                    return CurrentSearch == null;
            }
        }

        public event EventHandler<DocumentSideReachedEventArgs> DocumentSideReached;

        public SearchOptions Options
        {
            get;
            private set;
        }

        /// <summary>
        /// Exception safety: strong guarantee
        /// </summary>
        /// <returns>IEnumerable because we can't guarantee that
        /// .Tolist works correct thread while finding is in progress</returns>
        public IEnumerable<ISelectableDocumentFragment> AlreadyFound
        {
            get
            {
                lock ( _syncObject )
                    return _components.SelectMany( s => s.AlreadyFound );
            }
        }

        public int CalculateSearchLength()
        {
            lock ( _syncObject )
                return _components.Sum( c => c.CalculateSearchLength() );
        }

        #endregion //ISearch

        #region ISearchReplace members

        /// <summary>
        /// Replaces in the component currently being searched; returns false when the search is
        /// over or that component cannot replace.
        /// </summary>
        public bool ReplaceCurrent( string replaceText )
        {
            lock ( _syncObject )
            {
                var component = CurrentSearch as ISearchReplace;
                if ( component == null )
                    return false;
                return component.ReplaceCurrent( replaceText );
            }
        }

        /// <summary>
        /// The cast needs every component to implement ISearchReplace. The constructor enforces
        /// that only in Replace mode; any other component makes Cast throw InvalidCastException.
        /// </summary>
        public int ReplaceAll( string replaceText )
        {
            lock ( _syncObject )
                return _components.Cast<ISearchReplace>().Sum( s => s.ReplaceAll( replaceText ) );
        }

        public void PrepareReplaceAll(string replaceText, ProgressCallback progressCallback = null)
        {
            lock ( _syncObject )
            {
                if ( progressCallback == null )
                {
                    _components.ForEach( s => ( ( ISearchReplace )s ).PrepareReplaceAll( replaceText ) );
                    return;
                }
                try
                {
                    List<double> weights = _components.Select( c => ( double )c.CalculateSearchLength() ).ToList();
                    double length = weights.Sum();
                    if ( length > 0 )
                        weights = weights.Select( w => w / length ).ToList();
                    double progress = 0;
                    int componentIndex = 0;
                    // Uses the same weighting as FindAll, with the reported value capped at 1.
                    var componentCallback = new ProgressCallbackMethod(
                        s =>
                        progressCallback.SendProgress( Math.Min( 1, s.ProgressValue * weights[ componentIndex ] + progress ) ) );
                    for ( componentIndex = 0; componentIndex < _components.Count; componentIndex++ )
                    {
                        ( ( ISearchReplace )_components[ componentIndex ] ).PrepareReplaceAll( replaceText,
                                                                                               componentCallback );
                        progress += weights[ componentIndex ];
                    }
                    // A null result signals completion, since preparing a replace produces no
                    // list.
                    progressCallback.SendResult( null );
                    return;
                }
                catch ( Exception exc )
                {
                    progressCallback.SendError( exc );
                    return;
                }
            }
        }

        public void RestoreSelection()
        {
            if ( Options.Area != SearchOptions.SearchArea.Selection )
                throw new InvalidOperationException(
                    "'RestoreSelection' could only be called if replace area is 'SearchOptions.SearchArea.Selection'" );
            // Only the first component is asked to restore the selection; with no components
            // nothing happens.
            if ( _components.Count > 0 )
                ( ( ISearchReplace )_components[ 0 ] ).RestoreSelection();
        }

        #endregion

        private readonly object _syncObject = new object();
        private readonly List<ISearch> _components;
        /// <summary>
        /// Index of current component.
        /// </summary>
        /// Invariants:
        /// -1 <= _index <= _components.Count
        private int _index;
    }
}
