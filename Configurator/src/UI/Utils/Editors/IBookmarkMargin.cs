/*
 * A margin that holds a mutable list of bookmarks and repaints on request.
 */
using System.Collections.Generic;

namespace Configurator.UI.Utils.Editors
{
	public interface IBookmarkMargin
	{
		IList<IBookmark> Bookmarks { get; }
		void Redraw();
	}
}
