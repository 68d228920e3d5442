/*
 * Defines the full code-editor contract on top of text editing. It covers commenting, folding,
 * indenting, bookmarks, case conversion, formatting and navigating the functions of the edited
 * L9Module.
 */
using System;
using System.Collections.Generic;
using Configurator.Configuration.Design;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Utils.Editors
{
	public interface ICodeEditor : ITextEditor, IEditor
	{
		bool CanComment { get; }
		bool CanUncomment { get; }
		bool HasBookmarks { get; }
		bool CanConvertToUpperCase { get; }
		bool CanConvertToLowerCase { get; }

		event EventHandler CanCommentChanged;
		event EventHandler CanUncommentChanged;
		event EventHandler HasBookmarksChanged;
		event EventHandler CurrentFunctionChanged;
		event EventHandler FunctionCollectionChanged;
		event EventHandler CanConvertToUpperCaseChanged;
		event EventHandler CanConvertToLowerCaseChanged;

		void Comment();
		void Uncomment();

		void CollapseAllCodeBlocks();
		void ExpandAllCodeBlocks();

		void DecreaseIndent();
		void IncreaseIndent();
		void ToggleBookmark();
		bool GoToNextBookmark();
		bool GoToPreviousBookmark();
		void ClearAllBookmarks();
		void ScrollToLine(int line);
		void ToUpperCase();
		void ToLowerCase();
		void Format();

		L9Module EditedModule { get; }

		L9MethodDefinition GetCurrentFunction();
		IEnumerable<L9MethodDefinition> GetAllFunctions();
		void GoToFunctionDefinition(L9MethodDefinition definition);
		void BeginEditEventHandler(EventProcedureTemplate handlerTemplate, string elementId);

		/// <summary>
		/// Holds the line numbers of the bookmarks as a list, next to the bool HasBookmarks.
		/// </summary>
		List<int> BookmarkedLineNumbers { get; }
	}
}
