/*
 * Runs a search one result at a time and remembers every result found so far. Subclasses supply
 * each next result through GetNextResult, and report how much text is left through
 * HasPlaceToSearch and CalculateSearchLength. This base keeps the results in a list with a cursor
 * into it. FindNext moves the cursor and fetches a new result only when the cursor passes the
 * cached ones. FindAll drains whatever remains. Every public entry locks _syncObject, which
 * subclasses can also lock.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Configurator.UI.Utils.FindReplace;
using Configurator.Utils;

namespace Configurator.UI.Utils.EditorDocuments
{
	[SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
	internal abstract class Search: ISearch
	{
		private readonly List<ISelectableDocumentFragment> _found = new List<ISelectableDocumentFragment>();
		/// <summary>
		/// Cursor into _found: -1 means nothing has been returned yet, and a value at or past Count
		/// means the cursor sits beyond the cached results.
		/// </summary>
		private int _resultIndex = -1;
		protected readonly object _syncObject = new object();
		protected abstract ISelectableDocumentFragment GetNextResult();
		protected abstract bool HasPlaceToSearch();
		public abstract int CalculateSearchLength();

		protected Search(SearchOptions options)
		{
			Options = options;
		}

		protected ISelectableDocumentFragment CurrentSearchResult
		{
			get
			{
				if(_resultIndex < 0 || _resultIndex >= _found.Count)
					return null;
				return _found[_resultIndex];
			}
		}

		/// <summary>
		/// Asks the subclass for one more result and caches it; returns false, adding nothing, when
		/// the subclass has none left.
		/// </summary>
		protected bool IncreaseResultsCount()
		{
			ISelectableDocumentFragment result = GetNextResult();
			if(result != null)
				_found.Add(result);
			return result != null;
		}

		public ISelectableDocumentFragment FindNext()
		{
			lock(_syncObject)
			{
				// Moving the cursor first lets an already cached result be reused; only when the
				// cursor lands past the list is a new result fetched, and null comes back when
				// none remains.
				_resultIndex++;
				if(CurrentSearchResult == null)
					IncreaseResultsCount();
				return CurrentSearchResult;
			}
		}
		public List<ISelectableDocumentFragment> FindAll(bool endSearch, ProgressCallback progressCallback = null)
		{
			lock(_syncObject)
			{
				try
				{
					// Progress is the share of the search length used up: starting at 1000 with
					// 250 left reports 0.75. A start length of zero skips progress so nothing is
					// divided by zero.
					int initialLength = CalculateSearchLength();
					while(IncreaseResultsCount())
					{
						if(progressCallback != null && initialLength > 0)
							progressCallback.SendProgress((double)(initialLength - CalculateSearchLength()) / initialLength);
					}

					// Parking the cursor at Count makes CurrentSearchResult null, so IsOver then
					// depends only on HasPlaceToSearch.
					if(endSearch)
						_resultIndex = _found.Count;

					var result = new List<ISelectableDocumentFragment>(_found);
					if(progressCallback != null)
						progressCallback.SendResult(result);
					return result;
				}
				catch(System.Exception exception)
				{
					// Without a callback the caller gets the exception; with one, the exception
					// goes to the callback and null is returned.
					if(progressCallback == null)
						throw;
					progressCallback.SendError(exception);
					return null;
				}
			}
		}
		public IEnumerable<ISelectableDocumentFragment> AlreadyFound
		{
			get
			{
				lock(_syncObject)
				{
					// Results up to and including the current one, copied while the lock is held.
					return _found.Take(_resultIndex + 1).ToList();
				}
			}
		}
		public SearchOptions Options
		{
			get; private set;
		}

		public event System.EventHandler<DocumentSideReachedEventArgs> DocumentSideReached;

		public bool IsOver
		{
			get
			{
				lock(_syncObject)
				{
					return CurrentSearchResult == null && ! HasPlaceToSearch();
				}
			}
		}
	}
}
