/*
 * Plain text editing by character position, covering selection, reading, replacing and scrolling.
 * ReplaceSubstring calls can be bracketed by BeginReplace and EndReplace.
 */
namespace Configurator.UI.Utils.Editors
{
	public interface ITextEditor : IEditor
	{
		int GetSelectionStart();
		int GetSelectionLength();
		int GetTextLength();
		bool SelectSubstring(int start, int length);
		void ReplaceSubstring(int start, int length, string replaceString);
		void BeginReplace();
		void EndReplace();
		void ScrollToPosition(int position);
		string GetText(int startPosition, int length);
		string GetWordAtPosition(int position);
	}
}
