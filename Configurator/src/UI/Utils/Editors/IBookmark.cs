/*
 * A marker drawn at a line that handles mouse clicks and can be dropped on another line.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace Configurator.UI.Utils.Editors
{
	public interface IBookmark
	{
		int LineNumber { get; }
		ImageSource Image { get; }
		/// <summary>
		/// ZOrder is an integer drawing order for bookmarks that share a line.
		/// </summary>
		int ZOrder { get; }

		void MouseDown(MouseButtonEventArgs e);
		void MouseUp(MouseButtonEventArgs e);
		bool CanDragDrop { get; }
		void Drop(int lineNumber);
	}
}
