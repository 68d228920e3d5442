/*
 * Searches a fixed snapshot of document fragments one after another. It uses a caller-supplied
 * function to get each fragment's text and SubstringMatch to test that text against the search
 * options. A cursor into the snapshot moves past each match, so results come in list order and the
 * search ends once the cursor reaches the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Configurator.UI.Utils.EditorDocuments
{
    internal class CollectionSearch : Search
    {
        public CollectionSearch(IEnumerable<ISelectableDocumentFragment> elements,
                                SearchOptions options,
                                Func<ISelectableDocumentFragment, string> getText)
            : base(options)
        {
            // Reversing before the snapshot is taken lets the same forward-moving cursor serve
            // backward searches.
            if ( options.Backward )
                elements = elements.Reverse();
            _elements = elements.ToList();
            _index = 0;
            _getText = getText;
        }

        protected override bool HasPlaceToSearch()
        {
            return _index < _elements.Count;
        }

        protected override ISelectableDocumentFragment GetNextResult()
        {
            // FindIndex returns -1 when nothing further matches; the index is then moved to the end
            // so HasPlaceToSearch reports that no place is left to search.
            _index = _elements.FindIndex(_index, sct => SubstringMatch.Search(_getText( sct ), Options, 0).Success);
            if ( _index >= 0 )
            {
                var res = _elements[_index];
                // Step past the match so the next call resumes after it instead of returning the
                // same element again.
                _index++;
                return res;
            }
            else
            {
                _index = _elements.Count;
                return null;
            }
        }

        /// <summary>
        /// Remaining work is the number of unvisited elements: with 10 elements and the cursor at
        /// 4, this reports 6.
        /// </summary>
        public override int CalculateSearchLength()
        {
            lock ( _syncObject )
            {
                if ( IsOver )
                    return 0;
                else
                    return _elements.Count - _index;
            }
        }

        private readonly Func<ISelectableDocumentFragment, string> _getText;
        private readonly List<ISelectableDocumentFragment> _elements;
        private int _index;
    }
}
