/*
 * Declares the search contracts for editor documents. A searchable document starts an ISearch for
 * given options over a DocumentArea. That search returns fragments one by one through FindNext, or
 * all at once through FindAll, and keeps the ones already found. It raises DocumentSideReached
 * when it reaches a document edge. ISearchReplace adds replacing the current match or all matches,
 * and restoring the selection.
 */
using System;
using System.Collections.Generic;
using Configurator.Utils;
using Configurator.UI.Utils.FindReplace;

namespace Configurator.UI.Utils.EditorDocuments
{
	internal interface ISearch
	{
		ISelectableDocumentFragment FindNext();
		/// <summary>
		/// The progress callback defaults to null, so callers may leave out progress reporting.
		/// </summary>
		List<ISelectableDocumentFragment> FindAll(bool endSearch, ProgressCallback progressCallback = null);
		IEnumerable<ISelectableDocumentFragment> AlreadyFound { get; }
		SearchOptions Options { get; }
		bool IsOver { get; }
		event EventHandler<DocumentSideReachedEventArgs> DocumentSideReached;
		int CalculateSearchLength();
	}

	internal interface ISearchReplace : ISearch
	{
		bool ReplaceCurrent(string replaceText);
		int ReplaceAll(string replaceText);
		void PrepareReplaceAll(string replaceText, ProgressCallback progressCallback = null);
		void RestoreSelection();
	}

	internal interface ISearchableEditorDocument : IEditorDocument
	{
		ISearch BeginSearch(SearchOptions options, DocumentArea searchArea);
	}
}
